/*
 * Keeps a process-wide table that maps context objects to progress-indicator items, and forwards
 * progress calls for a context to its item. Every forwarding method finds the item through get
 * with the fallback turned on, so a context that was never registered acts on the item given to
 * DefaultProgress. When there is no registered item and no fallback, get returns null and each
 * forwarder does nothing. In that case the queries return neutral values: 100 for the percentage,
 * false for cancellation and null for progress text. All state is static and shared by every
 * caller, and the class cannot be instantiated.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
  //==========================================================================================
  /// <summary> A class that maintains the busy body lookup table. It also maintains
  /// a default BusyBodyItem to be returned if there is no match to a given Context. This
  /// allows the BusyBody framework to function if there is an error in setting the
  /// BusyBodyContextItem for a panel.
  /// </summary>
  public class BusyBodyManager
  { 
    /// <summary>
    /// Keys are context objects compared by their own Equals and GetHashCode. The Synchronized
    /// wrapper runs each single read, write or removal under the table's lock.
    /// </summary>
    static private System.Collections.Hashtable busyBodyLookup =
      System.Collections.Hashtable.Synchronized (new System.Collections.Hashtable ());

    /// <summary>
    /// Fallback that get returns when a context has no entry. It stays null until DefaultProgress
    /// is assigned, and after that every unregistered context shares this one item.
    /// </summary>
    static private BusyBodyItem defaultBusyBodyItem;

    /// <summary>
    /// Private constructor, because everything is reached through static members.
    /// </summary>
    private BusyBodyManager () { }

    /// <summary>
    /// Registers an item for a context and replaces any earlier registration. The lookup passes
    /// false so the fallback item is not mistaken for an existing entry, and only a real entry is
    /// removed before the new one is stored.
    /// </summary>
    public static void add (IBusyBodyContextObject busyBodyContextObject, BusyBodyItem busyBodyitem)
    {
      try
      {
        if (get (busyBodyContextObject, false) != null)
        {
          remove (busyBodyContextObject);
        }
        busyBodyLookup [busyBodyContextObject] = busyBodyitem;
      }
      catch (System.NullReferenceException error)
      {
        throw error;
      }
    }

    /// <summary>
    /// Like the other forwarding methods, this one forwards through get, so an unregistered
    /// context acts on the fallback item.
    /// </summary>
    public static void showAnimation (IBusyBodyContextObject busyBodyContextObject, bool value)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.ShowAnimation = value;
      }
    }

    /// <summary>
    /// Write-only: the fallback can be set or replaced, including back to null, but not read back
    /// directly. Calling get with an unregistered context is the way to see it.
    /// </summary>
    public static BusyBodyItem DefaultProgress
    {
      set { defaultBusyBodyItem = value; }
    }
    
    /// <summary>
    /// The lookup every forwarder uses; it is the same as get(context, true).
    /// </summary>
    public static BusyBodyItem get (IBusyBodyContextObject busyBodyContextObject)
    {
      return get (busyBodyContextObject, true);
    }

    /// <summary>
    /// Resolves in two steps. A null context skips the table and leaves the result null; then, if
    /// nothing was found and UseDefault is true, the fallback is returned. Example: with a fallback
    /// set, get(null) returns the fallback while get(null, false) returns null.
    /// </summary>
    public static BusyBodyItem get (IBusyBodyContextObject busyBodyContextObject, bool UseDefault)
    {
      BusyBodyItem busyBodyItem = null;

      if (busyBodyContextObject != null)
      {
        busyBodyItem = (BusyBodyItem)busyBodyLookup [busyBodyContextObject];
      }
      if ((busyBodyItem == null) && UseDefault)
      {
         busyBodyItem = defaultBusyBodyItem;
      }

      return busyBodyItem;
    }

    /// <summary>
    /// Removes and returns the registered item, or returns null if there is none, and never returns
    /// the fallback. The context must be non-null, because Hashtable throws ArgumentNullException
    /// for a null key.
    /// </summary>
    public static BusyBodyItem remove (IBusyBodyContextObject busyBodyContextObject)
    {
      BusyBodyItem busyBodyItem = (BusyBodyItem)busyBodyLookup [busyBodyContextObject];
      busyBodyLookup.Remove (busyBodyContextObject);
      return busyBodyItem;
    }

    /// <summary>
    /// The callback goes to whichever item get finds. For an unregistered context that is the
    /// shared fallback, which every other unregistered context also reaches.
    /// </summary>
    public static void addOnCancelCallbackStatic (IBusyBodyContextObject busyBodyContextObject, BinaryFunction function)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.addOnCancelCallback (function);
      }
    }
    //------------------------------------------------------------------------
    /// <summary>For background processes, the UI can show time remaining estimates.
    /// To operate otherwise, comment out the call to this method.</summary> 
    public static void calculateTimeLeft (IBusyBodyContextObject busyBodyContextObject,
                                          long workDone,
                                          long totalWork,
                                          long elapsedTime,
                                          string postfixText)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.calculateTimeLeft (workDone, totalWork, elapsedTime, postfixText);
      }
    }

    //------------------------------------------------------------------------
    public static void consume (IBusyBodyContextObject busyBodyContextObject)
    {
      // Single-unit step; it passes 1 to the item's consume.
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.consume (1);
      }
    }
    //------------------------------------------------------------------------
    public static void consume (IBusyBodyContextObject busyBodyContextObject, int units)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.consume (units);
      }
    }
    //------------------------------------------------------------------------
    public static void consume (IBusyBodyContextObject busyBodyContextObject, long units)
    {
      // Long overload for unit counts beyond the int range, matching start(context, long
      // maxUnits).
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.consume (units);
      }
    }
    //------------------------------------------------------------------------
    public static void disable (IBusyBodyContextObject busyBodyContextObject)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.disable ();
      }
    }
    //------------------------------------------------------------------------
    public static void enable (IBusyBodyContextObject busyBodyContextObject)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.enable ();
      }
    }
    //------------------------------------------------------------------------
    public static int getPercentConsumed (IBusyBodyContextObject busyBodyContextObject)
    {
      // Returns 100 when no item is found (no entry and no fallback), so a caller polling for
      // completion treats a missing indicator as finished.
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem == null)
      {
        return 100;
      }
      return busyBodyItem.PercentConsumed;
    }
    //------------------------------------------------------------------------
    public static void removeOnCancelCallbackStatic (IBusyBodyContextObject busyBodyContextObject, BinaryFunction function)
    {
      // Removes from whatever item get finds now. If the fallback was replaced after the callback
      // was added, the removal goes to the new fallback instead.
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.removeOnCancelCallback (function);
      }
    }
    //------------------------------------------------------------------------
    public static void reset (IBusyBodyContextObject busyBodyContextObject)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.reset ();
      }
    }
    //------------------------------------------------------------------------
    public static void setProgressText (IBusyBodyContextObject busyBodyContextObject, string text)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.ProgressText = text;
      }
    }
    //------------------------------------------------------------------------
    public static string getProgressText(IBusyBodyContextObject busyBodyContextObject)
    {
      BusyBodyItem busyBodyItem = get(busyBodyContextObject);
      if (busyBodyItem != null)
      {
        return busyBodyItem.ProgressText;
      }
      return null;
    }
    //------------------------------------------------------------------------
    public static void setSecondaryText (IBusyBodyContextObject busyBodyContextObject, string text)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.SecondaryText = text;
      }
    }
    //------------------------------------------------------------------------
    public static void setAllowCancel (IBusyBodyContextObject busyBodyContextObject, bool allowCancel)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.setAllowCancel (allowCancel);
      }
    }
    //------------------------------------------------------------------------
    public static void setCanceled (IBusyBodyContextObject busyBodyContextObject)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.setCanceled ();
      }
    }
    //------------------------------------------------------------------------
    public static bool getCanceled (IBusyBodyContextObject busyBodyContextObject)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      // The short-circuit keeps a missing item from being dereferenced and reports it as not
      // canceled.
      return busyBodyItem != null && busyBodyItem.getCanceled ();
    }
    //------------------------------------------------------------------------
    public static void start (IBusyBodyContextObject busyBodyContextObject, long maxUnits)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.start (maxUnits);
      }
    }
    //------------------------------------------------------------------------
    public static void start (IBusyBodyContextObject busyBodyContextObject, int[] percentIncrements)
    {
      // Foreground default: the flag passed on is false.
      start (busyBodyContextObject, percentIncrements, false);
    }
    //------------------------------------------------------------------------
    public static void start (IBusyBodyContextObject busyBodyContextObject,
                              int[] percentIncrements, bool backgroundProcess)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        // The background flag is applied before start(percentIncrements), so start runs with the
        // new flag value already set on the item.
        busyBodyItem.setIsBackgroundProcess (backgroundProcess);
        busyBodyItem.start (percentIncrements);
      }
    }
    //------------------------------------------------------------------------
    public static void delayedStart (IBusyBodyContextObject context, long maxUnits)
    {
      // Forwards like start, but no overload sets the background flag, so the item keeps whatever
      // flag it already had.
      BusyBodyItem busyBodyItem = get (context);
      if (busyBodyItem != null)
      {
        busyBodyItem.delayedStart (maxUnits);
      }
    }
    //------------------------------------------------------------------------
    public static void delayedStart (IBusyBodyContextObject context, int[] percentIncrements)
    {
      BusyBodyItem busyBodyItem = get (context);
      if (busyBodyItem != null)
      {
        busyBodyItem.delayedStart (percentIncrements);
      }
    }
    //------------------------------------------------------------------------
    public static void stop (IBusyBodyContextObject busyBodyContextObject)
    {
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.stop ();
      }
    }
    //------------------------------------------------------------------------
    public static void terminate (IBusyBodyContextObject busyBodyContextObject)
    {
      // Neither stop nor terminate removes the registration, so remove must be called to drop the
      // entry from the table.
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem != null)
      {
        busyBodyItem.terminate ();
      }
    }
    //------------------------------------------------------------------------
    /// <summary> A debug method for debugging only </summary>
    public static void debugDump (string prefix, IBusyBodyContextObject busyBodyContextObject)
    {
      System.Console.WriteLine ("BusyBodyManager.debugDump ( "
        + ApplicationContext.getShortClassNameAndHash (busyBodyContextObject) + ")");
      // A null prefix becomes empty, then three spaces are added so the item's own dump is
      // indented under the header line. Example: a null prefix becomes "   ".
      if (prefix == null) { prefix = ""; }
      prefix = prefix + "   ";
      // Uses the fallback too, so the dump may show the shared default item rather than one
      // registered for this context.
      BusyBodyItem busyBodyItem = get (busyBodyContextObject);
      if (busyBodyItem == null)
      {
        System.Console.WriteLine (prefix + " BusyBodyItem NOT FOUNT");
        return;
      }
      busyBodyItem.debugDump (prefix);
    }
  }
}
