/*
 * A lazily created singleton that hands out IThreadNegotiator objects through a replaceable
 * IProducer. The default producer creates a DefaultThreadNegotiator. That class passes lock,
 * unlock and handoff calls to a Synchronizer, and queues client notifications until
 * flushClientNotifications passes each one to its RunnableQueue base as a runnable. On creation
 * the factory registers with ApplicationContext as an auto singleton. selfDestruct clears the
 * static reference, so the next Singleton read builds and registers a new factory.
 */
using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.net.collaboration
{
	public sealed class ThreadNegotiatorFactory:IAutoSingleton
	{
		public interface IProducer
		{
			IThreadNegotiator newNegotiator();
		}
		
		private class DefaultProducer:IProducer
		{
			private ThreadNegotiatorFactory enclosingInstance;

			public IThreadNegotiator newNegotiator()
			{
				return new DefaultThreadNegotiator();
			}
		}
		
		private class DefaultThreadNegotiator: RunnableQueue, IThreadNegotiator
		{
			private class NotificationUpdateRunnable: IThreadRunnable
			{
                private readonly ClientNotification finalNotification;
				
				internal NotificationUpdateRunnable(ClientNotification finalNotification)
				{
					this.finalNotification = finalNotification;
				}

				public void Run()
				{
					// Delivers the stored notification by calling observer.update with the saved
					// observable and argument.
					finalNotification.update();
				}
			}
			
			private readonly Synchronizer synchronizer = new Synchronizer();
            private readonly Queue notificationQueue = new Queue();

			public void  flushClientNotifications()
			{
				ApplicationContext.logReplication("flush pending notifications");
				while (true)
				{
					ClientNotification notification = null;
					// One notification is popped per pass under the lock, and queued after the
					// lock is released, so queueClientNotification is never blocked while
					// runnables are queued. Items pushed during a flush are picked up too, and the
					// loop ends only when the queue is empty.
					lock (this)
					{
						if (notificationQueue.isEmpty())
							break;
						notification = (ClientNotification) notificationQueue.pop();
					}
					ClientNotification finalNotification = notification;
					ApplicationContext.logReplication("sending queued non-intra-session notification: " + notification);
					queue(new NotificationUpdateRunnable(finalNotification));
				}
			}
			
			public void  Lock()
			{
				synchronizer.lockWrite();
			}
			
			public void  lockAcceptHandoff(int handoffID)
			{
				synchronizer.lockWriteAcceptHandoff(handoffID);
			}
			public void  queueClientNotification(IRemoteObserver observer, IRemoteObservable observable, object argument)
			{
				// Notifications are only stored here, and nothing is delivered until
				// flushClientNotifications runs.
				lock (this)
				{
					notificationQueue.push(new ClientNotification(observer, observable, argument));
				}
			}
			
			public int setupHandoff()
			{
				return synchronizer.setupHandoff();
			}
			
			public void  unlock()
			{
				synchronizer.unlock();
			}
		}
		
		private class ClientNotification
		{
            internal ClientNotification(IRemoteObserver observer, IRemoteObservable observable, object argument)
			{
				this.observer = observer;
				this.observable = observable;
				this.argument = argument;
			}

			public override string ToString()
			{
				// Null fields are concatenated as empty strings, giving for example
				// "argument=,observable=...".
				return "argument=" + (argument != null?argument.ToString():null) + ",observable=" + (observable != null?observable.ToString():null) + ",observer=" + (observer != null?observer.ToString():null);
			}
			
			internal void  update()
			{
				// A null observer throws NullReferenceException here.
				observer.update(observable, argument);
			}

            internal readonly IRemoteObserver observer;
            internal readonly IRemoteObservable observable;
            internal readonly object argument;
        }
		
		public static ThreadNegotiatorFactory Singleton
		{
			get
			{
				// Locks the Type object. The class is sealed, so selfDestruct's lock on GetType()
				// is the same object, and creation and clearing never overlap.
				lock (typeof(ThreadNegotiatorFactory))
				{
					if (singleton == null)
						singleton = new ThreadNegotiatorFactory();
					return singleton;
				}
			}
		}

		public IProducer Producer
		{
			set
			{
				// Takes the same lock as newNegotiator, so changing the producer and creating a
				// negotiator run one at a time.
				lock (this)
				{
					producer = value;
				}
			}

		}

        private static ThreadNegotiatorFactory singleton;

		private IProducer producer;
		
		/// <summary>
		/// Reachable only through Singleton. Every new instance, including one made after
		/// selfDestruct, registers itself again.
		/// </summary>
		private ThreadNegotiatorFactory()
		{
			producer = new DefaultProducer();
			com.renvonix.utils.ApplicationContext.Singleton.registerAutoSingleton(this);
		}
		
		public void  selfDestruct()
		{
			lock (GetType())
			{
				singleton = null;
			}
		}
		
		public IThreadNegotiator newNegotiator()
		{
			lock (this)
			{
				// The lock is held during the producer call, so concurrent requests are served one
				// at a time.
				return producer.newNegotiator();
			}
		}
	}
}
