/*
 * Keeps an object strongly held while it is being read and lets the garbage collector take it once
 * it has gone unread past a time-out. Each instance registers with a lazily created manager that
 * observes the application's Clock15. On each tick the manager runs checkReference on every
 * tracked instance, which first drops the strong reference after the time-out and, on a later
 * tick, drops a dead weak reference. Reading Referent resets the access time and revives the
 * strong reference while the weak target lives. Expiration callbacks run on separate threads,
 * except in selfDestruct, which runs them directly.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.utils{
	/// <summary>
	/// A reference that holds its referent strongly until it has not been accessed
	/// for the time-out, and weakly after that. Optional functions are notified when
	/// the strong and the weak reference expire.
	/// </summary>
	public sealed class DecayingReference{
		private volatile object strongReference;
		private WeakReference weakReference;
		/// <summary>
		/// Milliseconds since the Unix epoch, derived from DateTime ticks; Referent and update use
		/// the same formula, so the values compare directly with timeOut.
		/// </summary>
		private long  lastAccessTime = (DateTime.Now.Ticks-621355968000000000L)/TimeSpan.TicksPerMillisecond; 
		private readonly long timeOut;

		/// <summary>
		/// Wraps the strong-expiration callback so checkReference can hand it to another thread;
		/// the callback receives this DecayingReference, not the referent.
		/// </summary>
		private class NotifyStrongExpirationRunnable : IThreadRunnable{
			private DecayingReference enclosingInstance;
			public DecayingReference Enclosing_Instance{
				get{
					return enclosingInstance;
				}	
			}
			public NotifyStrongExpirationRunnable(DecayingReference enclosingInstance){
				this.enclosingInstance = enclosingInstance;
			}
         public void Run()
         {
             Enclosing_Instance.notifyStrongExpiration.execute(Enclosing_Instance);
         }
		}
		private class NotifyWeakExpirationRunnable : IThreadRunnable{
			private DecayingReference enclosingInstance;
			public DecayingReference Enclosing_Instance{
				get{
					return enclosingInstance;
				}	
		
			}
			public NotifyWeakExpirationRunnable(DecayingReference enclosingInstance){
				this.enclosingInstance = enclosingInstance;
			}
         public void Run()
         {
             Enclosing_Instance.notifyWeakExpiration.execute(Enclosing_Instance);
         }
		}

		private readonly UnaryFunction notifyStrongExpiration;
		private readonly UnaryFunction notifyWeakExpiration;
		private readonly string className;

		#region DecayingReferenceManager
        private class DecayingReferenceManager : IAutoSingleton, IExtendedObserver{     
            private static DecayingReferenceManager singleton;     
            /// <summary>
            /// Static and not reset here, so after selfDestruct addReference stops tracking new
            /// references, even through a newly created singleton.
            /// </summary>
            private static bool isDestructed;

            private readonly SList references = new SList();    
           internal static DecayingReferenceManager Singleton{      
                get      {  
                    // Locking on the type means concurrent first calls create one manager, and
                    // selfDestruct clears the field under the same lock.
                    lock (typeof(DecayingReferenceManager)){    
                        if (singleton == null){         
                            singleton = new DecayingReferenceManager();
                        }        
                        return singleton;     
                    }   
                }  
           }   
            /// <summary>
            /// Registering as an observer of Clock15 is what drives update on each tick.
            /// </summary>
            internal DecayingReferenceManager(){      
                ApplicationContext.Singleton.registerAutoSingleton(this);      
                ApplicationContext.Singleton.Clock15.addObserver(this);  
            }    
            public void selfDestruct(){     
                isDestructed = true;     
                ApplicationContext.Singleton.Clock15.deleteObserver(this);      
                // Remaining references are notified on this thread, and a failing callback is
                // swallowed so the rest still run.
                lock (this){     
                    while (!references.isEmpty()){    
                        DecayingReference item = (DecayingReference) references.popFront();    
                        try{       
                            if (item.strongReference != null && item.notifyStrongExpiration != null){         
                                item.notifyStrongExpiration.execute(item);       
                            }    
                            if (item.weakReference != null && item.notifyWeakExpiration != null){         
                                item.notifyWeakExpiration.execute(item);      
                            }    
                        }catch (System.Exception){
                            //ignore
                        }     
                    }    
                }     
                lock (typeof(DecayingReferenceManager)){   
                    singleton = null;    
                }  
            }    
            public void update(ExtendedObservable observable, object argument){     
                global::SupportClass.ThreadClass.Current().Priority = System.Threading.ThreadPriority.Lowest;      
                SList list;     
                lock (this){     
                    if (references.isEmpty()){    
                        return;     
                    }     
                    // Works on a copy so checkReference, which takes each item's own lock and may
                    // start threads, runs without the manager lock held; removals go back to the
                    // real list under the lock.
                    list = (SList) references.Clone();    
                }     
                long currentTime = (DateTime.Now.Ticks-621355968000000000L)/TimeSpan.TicksPerMillisecond;       
                System.Collections.IEnumerator it = list.elements();      
                while (it.MoveNext()){
                    DecayingReference item = (DecayingReference) it.Current;     
                    // A false result means both strong and weak references are gone, so the item
                    // needs no more checks.
                    if (!item.checkReference(currentTime)){    
                        lock (this){    
                            references.remove(item);   
                        }   
                    }   
                }  
            }    
            public bool wantUpdate(ExtendedObservable observable, object argument) {   
                return (observable is Clock);  
            }    
            internal void addReference(DecayingReference reference){     
                lock (this){      
                    if (!isDestructed){       
                        references.add(reference);     
                    }   
                }  
            }  
        }
        #endregion
		/// <summary>
		/// The weak reference is made alongside the strong one so the referent can be recovered
		/// after the strong reference decays.
		/// </summary>
		public DecayingReference(object referent, long timeOut, UnaryFunction notifyStrongExpiration, UnaryFunction notifyWeakExpiration) {
			this.strongReference = referent;
			this.timeOut = timeOut;
			this.notifyStrongExpiration = notifyStrongExpiration;
			this.notifyWeakExpiration = notifyWeakExpiration;
			this.weakReference = new WeakReference(referent);

			DecayingReferenceManager.Singleton.addReference(this);
			this.className = referent.GetType().FullName;
		}
		public DecayingReference(object referent, long timeOut) :  this(referent, timeOut, null, null){}

        public object Referent{
            get{
                lock (this){
                    this.lastAccessTime = (DateTime.Now.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond;
                    // Once the weak reference has been cleared or its target collected,
                    // strongReference stays null, so callers must handle a null result.
                    if (this.strongReference == null && this.weakReference != null && this.weakReference.IsAlive){
                        this.strongReference = this.weakReference.Target;
                    }
                    return this.strongReference;
                }
            }
        }

        /// <summary>
        /// Drops at most one reference per call: the strong one once idle time exceeds timeOut, or
        /// else the weak one after its target is collected. With timeOut 5000 and last access at
        /// 1000, the tick at 6001 clears strongReference, and a later tick after collection clears
        /// weakReference.
        /// </summary>
        private bool checkReference(long currentTime)
        {
            lock (this){
                bool strongExpiration = false;
                bool weakExpiration = false;
                if (this.strongReference != null){
                    if ((currentTime - this.lastAccessTime) > this.timeOut){
                        this.strongReference = null;
                        strongExpiration = true;
                    }
                }
                else if (this.weakReference != null && !this.weakReference.IsAlive){
                    this.weakReference = null;
                    weakExpiration = true;
                }

                // The callbacks are started on other threads while this lock is held, so they may
                // run after checkReference returns.
                if (strongExpiration && this.notifyStrongExpiration != null){
                    ApplicationContext contextSingleton = ApplicationContext.Singleton;
					ApplicationContext.assignThreadTo(new NotifyStrongExpirationRunnable(this), "DecayingReference.checkReference (1)");
                }
                if (weakExpiration && this.notifyWeakExpiration != null){
                    ApplicationContext contextSingleton = ApplicationContext.Singleton;
                    ApplicationContext.assignThreadTo(new NotifyWeakExpirationRunnable(this), "DecayingReference.checkReference (2)");
                }
                return this.strongReference != null || this.weakReference != null;
            }
        }
	}
}
