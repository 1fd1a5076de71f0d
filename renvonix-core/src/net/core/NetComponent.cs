using System;

using com.renvonix.utils;

namespace com.renvonix.net.core
{
	/// <summary>Encapsulates reusable behavior for all the various major components of a Java/Jini system.
	/// 
	/// <p>Each net component has two attributes active and terminated. A component starts out
	/// active and becomes terminated when the terminate method is invoked.
	/// When a component is terminated, it invokes an onTerminated method in order to give the
	/// derived class a chance to cleanup behind itself.
	/// </summary>
	public abstract class NetComponent : ExtendedObservable, IExtendedObserver
	{
		/// <summary>
		/// State would move alive, terminating, terminated and never back; all state queries throw.
		/// </summary>
		public virtual bool Alive
		{
			get
			{
                throw new ObsoleteException();
            }
		}
		protected internal virtual bool Terminated
		{
			get
			{
                throw new ObsoleteException();
            }
		}
		protected internal virtual bool Terminating
		{
			get
			{
                throw new ObsoleteException();
            }
		}


		/// <summary>
		/// Values 1 to 3 in lifecycle order; state starts at STATE_ALIVE.
		/// </summary>
		private const int STATE_ALIVE = 1;
		private const int STATE_TERMINATING = 2;
		private const int STATE_TERMINATED = 3;

		/// <summary>
		/// Lock object for state changes, kept apart from this so outside code cannot contend on
		/// it.
		/// </summary>
		private Object stateSynchronizer = new Object();
		/// <summary>
		/// Initialized before the throwing constructor runs, but no instance survives construction.
		/// </summary>
		private int state = STATE_ALIVE;

		/// <summary>
		/// Event router; registerEventConnector would add routes to it.
		/// </summary>
		private Router eventRouter;


		/// <summary>
		/// Both constructors throw after the base has run, so every component type derived from
		/// this cannot be constructed.
		/// </summary>
		protected internal NetComponent(ThreadPool threadPool, int observableExtensions):base(threadPool, observableExtensions)
		{
            throw new ObsoleteException();
        }

		protected internal NetComponent(ThreadPool threadPool):base(threadPool)
        {
            throw new ObsoleteException();
        }


		/// <summary>Retrieves all the objects from a container.
		/// 
		/// <p>(The array returned is intended to be passed as the second
		/// parameter to the antiquated java.util.Vector.copyInto()
		/// method invocations that occur
		/// in various modules in the system.)
		/// </summary>
		public static Object[] copyElements(com.objectspace.jgl.Container container)
		{
            // Static helpers throw as well, so even logging calls from old callers raise
            // ObsoleteException.
            throw new ObsoleteException();
        }


		/// <summary>Returns the short class name of a given class object. The short name "class name" of
		/// a class is the final segment of the class's fully qualified Java name. </summary>
		/// <param name="targetClass">a target class object
		/// 
		/// </param>
		/// <returns> the short name of the target class
		/// </returns>
		public static String getShortClassName(System.Type targetClass)
		{
            throw new ObsoleteException();
        }


		/// <summary>Records an advisory for debugging. </summary>
		/// <param name="className">the name of a class making a log call
		/// 
		/// </param>
		/// <param name="methodName">the name of a method making a log call
		/// 
		/// </param>
		/// <param name="message">a text message
		/// 
		/// </param>
		public static void logAdvisory(String className, String methodName, String message)
		{
            // Overloads take a message or an exception; all throw.
            throw new ObsoleteException();
        }

		/// <summary>Records an advisory for debugging. </summary>
		/// <param name="className">the name of a class making a log call
		/// 
		/// </param>
		/// <param name="methodName">the name of a method making a log call
		/// 
		/// </param>
		/// <param name="exception">an exception
		/// 
		/// </param>
		public static void logAdvisory(String className, String methodName, System.Exception exception)
		{
            throw new ObsoleteException();
        }


		/// <summary>Records an advisory for debugging. The advisory is written to a debugging device
		/// only if debugging is enabled for lifecycle messages.
		/// </summary>
		/// <param name="className">the name of a class making a log call
		/// 
		/// </param>
		/// <param name="methodName">the name of a method making a log call
		/// 
		/// </param>
		/// <param name="message">a text message
		/// 
		/// </param>
		public static void logDebug(String className, String methodName, String message)
		{
            // logDebug and logTrace behave the same as logAdvisory here: every overload throws.
            throw new ObsoleteException();
        }

		/// <summary>Records an advisory for debugging. The advisory is written to a debugging device
		/// only if debugging is enabled for lifecycle messages.
		/// </summary>
		/// <param name="className">the name of a class making a log call
		/// 
		/// </param>
		/// <param name="methodName">the name of a method making a log call
		/// 
		/// </param>
		/// <param name="exception">an exception
		/// 
		/// </param>
		public static void logDebug(String className, String methodName, System.Exception exception)
		{
            throw new ObsoleteException();
        }


		/// <summary>Records an advisory for debugging. The advisory is written to a debugging device
		/// only if debugging is enabled for lifecycle messages.
		/// </summary>
		/// <param name="className">the name of a class making a log call
		/// 
		/// </param>
		/// <param name="methodName">the name of a method making a log call
		/// 
		/// </param>
		/// <param name="message">a text message
		/// 
		/// </param>
		public static void logTrace(String className, String methodName, String message)
		{
            throw new ObsoleteException();
        }

		/// <summary>Records an advisory for debugging. The advisory is written to a debugging device
		/// only if debugging is enabled for lifecycle messages.
		/// </summary>
		/// <param name="className">the name of a class making a log call
		/// 
		/// </param>
		/// <param name="methodName">the name of a method making a log call
		/// 
		/// </param>
		/// <param name="exception">an exception
		/// 
		/// </param>
		public static void logTrace(String className, String methodName, System.Exception exception)
		{
            throw new ObsoleteException();
        }


		/// <summary>Obtains a possibly standard exception from a given argument.
		/// 
		/// <p>This method deciphers distributed or non-distributed exceptions.
		/// Non-distributed exceptions are merely wrapped in a NetException,
		/// whereas distributed exceptions are left alone. If the given argument
		/// is not an exception, null is returned.
		/// 
		/// </summary>
		/// <param name="exception">an unknown object that may be an exception
		/// 
		/// </param>
		/// <returns> a possin
		/// </returns>
		public static NetException standardException(System.Exception exception)
		{
            // Intended to leave distributed exceptions unchanged, wrap others in NetException and
            // return null for non-exceptions; throws instead.
            throw new ObsoleteException();
        }


		/// <summary>Provides standard interpretation of an exception.
		/// </summary>
		/// <throws>  NetException if the argument is an instance of Exception </throws>
		/// <throws>  Error if the argument is an instance of Error or Throwable </throws>
		public static void standardExceptionHandling(System.Exception exception)
		{
            // Throws ObsoleteException rather than the documented NetException or Error.
            throw new ObsoleteException();
        }

		/// <summary>
		/// IExtendedObserver callback; throws, so any observable notifying a component fails there.
		/// </summary>
		public void update(ExtendedObservable observable, Object argument)
		{
            throw new ObsoleteException();
        }

		public virtual bool wantUpdate(ExtendedObservable observable, Object argument)
		{
            throw new ObsoleteException();
        }


		public virtual void addObserver(NetComponent component)
		{
            throw new ObsoleteException();
        }

		public virtual void getProperties(PropertyTree propertyTree)
		{
            throw new ObsoleteException();
        }


		/// <summary>
		/// All terminate overloads throw; none reaches onTerminating or onTerminated.
		/// </summary>
		public virtual void terminate()
		{
            throw new ObsoleteException();
        }

		public virtual void terminate(NetException exception)
		{
            throw new ObsoleteException();
        }

		public virtual void terminate(int reason, NetException exception)
		{
            throw new ObsoleteException();
        }

		/// <summary>
		/// Non-virtual overload taking a ready event; subclasses cannot override it.
		/// </summary>
		public void terminate(TerminatedEvent terminatedEvent)
		{
            throw new ObsoleteException();
        }


		/// <summary>
		/// Cleanup hooks for derived classes; the base versions throw too, so overrides must not
		/// call base.
		/// </summary>
		protected internal virtual void onTerminated(TerminatedEvent event_Renamed)
		{
            throw new ObsoleteException();
        }

		protected internal virtual void onTerminating(TerminatingEvent event_Renamed)
		{
            throw new ObsoleteException();
        }


		/// <summary>Describes a connection for routing events of a given class. </summary>
		/// <param name="eventClass">a class that inherits from Event
		/// 
		/// </param>
		/// <param name="connector">a connector
		/// 
		/// </param>
		/// <seealso cref="Router">
		/// </seealso>
		protected internal void registerEventConnector(System.Type eventClass, IRouteConnector connector)
		{
            // eventClass is expected to inherit from Event.
            throw new ObsoleteException();
        }
	}
}
