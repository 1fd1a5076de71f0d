/*
 * Carries one record of a model change, fixed at creation: an integer kind taken from the
 * constants below, the changed object, its parent and an ObservationAdjective qualifier. Notes can
 * only be made through the static factory methods. Each factory fixes the kind, and the overloads
 * without a qualifier use the shared NO_ADJECTIVE sentinel. Select notes always have a null
 * parent. NoteTypeString turns the kind back into a label, which ToString and debugDumpString use
 * for logging.
 */
namespace com.renvonix.utils
{

	using System;

	/// <summary>
	/// Description of Observation Note
	/// 
	/// This class is used as a container of information passed to Views by Models describing 
	/// the specific changes that have occurred within the model. These can be individual changes
	/// or "notes" passed in a sequence from the model to the view. It contains various information 
	/// about changes to the model including the type of change(add, modify, remove, select, ect) 
	/// and the object that the change is related to. 
	/// </summary>
	/// <param name="type"> The type of change that has occurred. </param>
	/// <param name="obj"> The obj signifies the object which has changed within the system. </param>
	
	[Serializable]
	public class ObservationNote
	{
		/// <summary>
		/// Kind codes stored in type. They run from 0 to 11 with no gaps, and NoteTypeString needs
		/// a matching case for each one, or the label falls back to "[Undefined]".
		/// </summary>
		public const int ADD = 0;
		public const int MODIFY = 1;
		public const int REMOVE = 2;
		public const int SELECT = 3;
		public const int START_CHANGE = 4;
		public const int STOP_CHANGE = 5;
		public const int LOADING_COMPLETE = 6;
		public const int INSERT_SURFACE_OR_SCAN_START_UPDATE = 7;
		public const int INSERT_SURFACE_OR_SCAN_STOP_UPDATE = 8;
		public const int INFO = 9;
		public const int PART_LOADED = 10;
		public const int SAVE = 11;

		/// <summary>
		/// Shared sentinel passed by every factory overload that takes no adjective, so callers can
		/// compare against this one instance to tell that no qualifier was given.
		/// </summary>
		public static readonly ObservationAdjective NO_ADJECTIVE = new ObservationAdjective("NO_ADJECTIVE");

		/// <summary>
		/// The adjective is exposed both as this public field and through the Adjective property,
		/// and both return the same value.
		/// </summary>
		public readonly int type;
		public readonly ObservationAdjective adjective;

		/// <summary>
		/// Object and parent are private and have no setters, so they stay as the factory passed
		/// them. Select notes leave parent null.
		/// </summary>
		private object obj;
		private object parent;
		
		/// <summary>
		/// Private, so the kind-specific factories below are the only way to create a note, and
		/// type is always one of the defined codes.
		/// </summary>
		private ObservationNote(int type, object obj, object parent, ObservationAdjective adjective)
		{
			this.type = type;
			this.obj = obj;
			this.parent = parent;
			this.adjective = adjective;
		}
		
		public virtual object Object
		{
			get
			{
				return obj;
			}
		}


		public virtual object Parent
		{
			get
			{
				return parent;
			}
		}

		public ObservationAdjective Adjective
		{
			get
			{
				return adjective;
			}
		}

		// Static getters
		public static ObservationNote newAddNote(object obj, object parent)
		{
			return new ObservationNote(ADD, obj, parent, NO_ADJECTIVE);
		}
		public static ObservationNote newAddNote(object obj, object parent, ObservationAdjective adjective)
		{
			return new ObservationNote(ADD, obj, parent, adjective);
		}
		public static ObservationNote newModifyNote(object obj, object parent)
		{
			return new ObservationNote(MODIFY, obj, parent, NO_ADJECTIVE);
		}
		public static ObservationNote newModifyNote(object obj, object parent, ObservationAdjective adjective)
		{
			return new ObservationNote(MODIFY, obj, parent, adjective);
		}
		public static ObservationNote newRemoveNote(object obj, object parent)
		{
			return new ObservationNote(REMOVE, obj, parent, NO_ADJECTIVE);
		}
		public static ObservationNote newRemoveNote(object obj, object parent, ObservationAdjective adjective)
		{
			return new ObservationNote(REMOVE, obj, parent, adjective);
		}
		/// <summary>
		/// Selection notes take no parent, so the constructor receives null for it.
		/// </summary>
		public static ObservationNote newSelectNote(object obj)
		{
			return new ObservationNote(SELECT, obj, null, NO_ADJECTIVE);
		}
		public static ObservationNote newSelectNote(object obj, ObservationAdjective adjective)
		{
			return new ObservationNote(SELECT, obj, null, adjective);
		}
		/// <summary>
		/// The start/stop change pair and the insert surface or scan pair exist only without an
		/// adjective, so their adjective is always NO_ADJECTIVE.
		/// </summary>
		public static ObservationNote startChangeNote(object obj, object parent)
		{
			return new ObservationNote(START_CHANGE, obj, parent, NO_ADJECTIVE);
		}
		public static ObservationNote stopChangeNote(object obj, object parent)
		{
			return new ObservationNote(STOP_CHANGE, obj, parent, NO_ADJECTIVE);
		}
		/// <summary>
		/// Loading-complete, part-loaded, info and save notes exist only in the form that takes an
		/// adjective, so the caller always chooses the qualifier.
		/// </summary>
		public static ObservationNote loadingCompleteNote(object obj, object parent, ObservationAdjective adjective)
		{
			return new ObservationNote(LOADING_COMPLETE, obj, parent, adjective);
		}
		public static ObservationNote partLoadedNote(object obj, object parent, ObservationAdjective adjective)
		{
			return new ObservationNote(PART_LOADED, obj, parent, adjective);
		}
		public static ObservationNote startInsertSurfaceOrScanUpdateNote(object obj, object parent)
		{
			return new ObservationNote(INSERT_SURFACE_OR_SCAN_START_UPDATE, obj, parent, NO_ADJECTIVE);
		}
		public static ObservationNote stopInsertSurfaceOrScanUpdateNote(object obj, object parent)
		{
			return new ObservationNote(INSERT_SURFACE_OR_SCAN_STOP_UPDATE, obj, parent, NO_ADJECTIVE);
		}
		public static ObservationNote newInfoNote(object obj, object parent, ObservationAdjective adjective)
		{
			return new ObservationNote(INFO, obj, parent, adjective);
		}
		public static ObservationNote newSaveNote(object obj, object parent, ObservationAdjective adjective)
		{
			return new ObservationNote(SAVE, obj, parent, adjective);
		}


		/// <summary>
		/// Maps type to a label. Most labels use spaces, such as "START CHANGE" for 4, while the
		/// two insert surface codes keep their underscores. Any value outside the constants yields
		/// "[Undefined]".
		/// </summary>
		public string NoteTypeString
		{
			get
			{
				string str = "[Undefined]";
				switch (type)
				{
					case ADD:
						str = "ADD";
						break;
					case MODIFY:
						str = "MODIFY";
						break;
					case REMOVE:
						str = "REMOVE";
						break;
					case SELECT:
						str = "SELECT";
						break;
					case START_CHANGE:
						str = "START CHANGE";
						break;
					case STOP_CHANGE:
						str = "STOP CHANGE";
						break;
					case LOADING_COMPLETE:
						str = "LOADING COMPLETE";
						break;
					case INSERT_SURFACE_OR_SCAN_START_UPDATE:
						str = "INSERT_SURFACE_OR_SCAN_START_UPDATE";
						break;
					case INSERT_SURFACE_OR_SCAN_STOP_UPDATE:
						str = "INSERT_SURFACE_OR_SCAN_STOP_UPDATE";
						break;
					case INFO:
						str = "INFO";
						break;
					case PART_LOADED:
						str = "PART LOADED";
						break;
					case SAVE:
						str = "SAVE";
						break;
				}
				return str;
			}
		}



		/// <summary>
		/// Leaves out the adjective, which only debugDumpString includes.
		/// </summary>
		public override string ToString()
		{
			return "Observation Note: Type: " + NoteTypeString + " Object: " + obj + " Parent: " + parent;
		}

		/// <summary>
		/// Same row as the prefixed overload, with an empty prefix.
		/// </summary>
		public string debugDumpString()
		{
			return debugDumpString("");
		}
		public string debugDumpString(string prefix)
		{
			// Builds one fixed-width row by passing widths 20, 40, 20 and 35 to
			// ApplicationContext.padString, so that successive notes line up in a dump. It reads
			// adjective.DebugName directly, so it expects a non-null adjective.
			return prefix + "Type: " + ApplicationContext.padString(NoteTypeString, 20) +
				" | obj = " + ApplicationContext.padString(ApplicationContext.getShortClassName(obj), 40) +
				" | parent = " + ApplicationContext.padString(ApplicationContext.getShortClassName(parent), 20) +
				" | adjective = " + ApplicationContext.padString(adjective.DebugName, 35);
		}
	}
}
