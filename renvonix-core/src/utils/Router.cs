/*
 * Routes an object to a connector chosen by the object's runtime type. Registered types are kept
 * in a tree rooted at System.Object, where each child's type is assignable to its parent's type.
 * Registration walks down to the most specific existing node and either replaces that node's
 * connector or adds a new child under it. Dispatch walks the tree the same way for the instance's
 * type and calls the connector it finds. A null instance skips the tree and goes to a separate
 * null connector; mutators hold the synchronizer's write lock, execute holds the read lock, and
 * each releases it in finally.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public class Router
	{
		public virtual IRouteConnector NullConnector
		{
			set
			{
				synchronizer.lockWrite();
				try
				{
					nullConnector = value;
				}
				finally
				{
					synchronizer.unlock();
				}
			}
		}
		
		public virtual IRouteConnector DefaultConnector
		{
			set
			{
				synchronizer.lockWrite();
				try
				{
					routerRoot.Connector = value;
				}
				finally
				{
					synchronizer.unlock();
				}
			}
		}
		
		/// <summary>
		/// Tree node holding one type, an optional connector, and child nodes for more derived
		/// registered types.
		/// </summary>
		private class RouterTreeNode
		{
			internal virtual void  addConnector(System.Type connectionClass, IRouteConnector connector)
			{
				
				Router.RouterTreeNode bestNode = findBestNodeFor(connectionClass);
				// An exact type match only swaps the connector; otherwise the new node becomes a
				// child of the deepest matching node, so registering Exception and then
				// IOException puts IOException under Exception.
				if (bestNode.connectionClass.Equals(connectionClass))
				{
					bestNode.Connector = connector;
					return ;
				}
				// The child list is created on first use, so null means the node has no children,
				// which findBestNodeFor and debugDump both check.
				if (bestNode.superClassNodes == null)
				{
					bestNode.superClassNodes = new SList();
				}
				bestNode.superClassNodes.add(new Router.RouterTreeNode(connectionClass, connector));
            }

            internal virtual IRouteConnector Connector
			{
				set
				{
					this.connector = value;
				}
			}
			
			internal RouterTreeNode(System.Type connectionClass, IRouteConnector connector)
			{
				this.connectionClass = connectionClass;
				this.connector = connector;
			}

			internal virtual bool execute(object instance, object argument)
			{
				Router.RouterTreeNode bestNode = findBestNodeFor(instance.GetType());
				// The deepest matching node is used even when its connector is null, so the result
				// is false rather than a fallback to an ancestor's connector.
				if (bestNode == null || bestNode.connector == null)
                {
                    return false;
                }
                bestNode.connector.execute(instance, argument);
				return true;
			}

            internal virtual bool isRouteConnectorAvailable(object instance)
            {
                Router.RouterTreeNode bestNode = findBestNodeFor(instance.GetType());
                return bestNode != null && bestNode.connector != null;
            }
            
            internal virtual void  removeConnector(System.Type connectionClass)
			{
				Router.RouterTreeNode bestNode = findBestNodeFor(connectionClass);
				if (bestNode.connectionClass.Equals(connectionClass))
				{
					bestNode.Connector = null;
					return ;
				}
				else if (bestNode.superClassNodes != null)
				{
					bestNode.superClassNodes.remove(bestNode);
				}

            }
			
			/// <summary>
			/// Depth-first search: with Exception and IOException registered, a
			/// FileNotFoundException passes Object, then Exception, then IOException, and the
			/// IOException node is returned.
			/// </summary>
			private Router.RouterTreeNode findBestNodeFor(System.Type targetClass)
			{
                // Returning null lets the parent skip this subtree and try its next child.
                if (!connectionClass.IsAssignableFrom(targetClass))
                {
                    return null;
                }
                if (superClassNodes != null)
				{
					System.Collections.IEnumerator superClassNodesEnumeration = superClassNodes.elements();
					// Children are tried in insertion order, and the first one that accepts the
					// type wins.
					while (superClassNodesEnumeration.MoveNext())
					{
						Router.RouterTreeNode childNode = (Router.RouterTreeNode) superClassNodesEnumeration.Current;
						Router.RouterTreeNode candidateNode = childNode.findBestNodeFor(targetClass);
						if (candidateNode != null)
						{
							return candidateNode;
						}
					}
				}
				return this;
			}
			
			public virtual void debugDump(string offsetPrefix)
			{
				// A null prefix becomes a single space; each nesting level adds three spaces.
				if (offsetPrefix == null)
				{
					offsetPrefix = " ";
				}
				System.Console.WriteLine(offsetPrefix + ApplicationContext.getShortClassNameAndHash(this));
				System.Console.WriteLine(offsetPrefix + "connectionClass        = " + connectionClass.FullName);
				System.Console.WriteLine(offsetPrefix + "connector              = " + ApplicationContext.getShortClassNameAndHash(connector));
				if (superClassNodes == null)
				{
					System.Console.WriteLine(offsetPrefix + "superClassNodes        = null");
					return ;
				}
				System.Console.WriteLine(offsetPrefix + "superClassNodes.size() = " + superClassNodes.size().ToString());
				int nodeCount = 0;
                ForwardIterator superClassNodesEnumeration = superClassNodes.start();
                while (superClassNodesEnumeration.hasMoreElements())
				{
					System.Console.WriteLine(offsetPrefix + "superClassNode[" + nodeCount.ToString() + "]:");
					((Router.RouterTreeNode) superClassNodesEnumeration.get()).debugDump(offsetPrefix + "   ");
					nodeCount++;
					superClassNodesEnumeration.advance();
				}
			}

            private System.Type connectionClass;
			private IRouteConnector connector;
			private SList superClassNodes;
		}

		private readonly RouterTreeNode routerRoot;
		private IRouteConnector nullConnector;
		/// <summary>
		/// One lock guards both the tree and nullConnector.
		/// </summary>
		private readonly Synchronizer synchronizer = new Synchronizer();

        public Router()
		{
			// The root covers every object type. Its connector acts as the default, is set through
			// DefaultConnector, and starts as null.
			routerRoot = new RouterTreeNode(typeof(System.Object), null);
        }

		public virtual bool execute(object instance)
		{
			return execute(instance, null);
		}
		
		public virtual bool execute(object instance, object argument)
		{
			synchronizer.lockRead();
			try
			{
				// A null instance has no GetType to dispatch on, so it is handled here by
				// nullConnector alone.
				if (instance == null)
				{
					if (nullConnector == null)
					{
						return false;
					}
					nullConnector.execute(instance, argument);
					return true;
				}
				return routerRoot.execute(instance, argument);
			}
			finally
			{
				synchronizer.unlock();
			}
		}

        public virtual bool isRouteConnectorAvailable(object instance)
        {
            if (instance == null)
            {
                return nullConnector != null;
            }
            return routerRoot != null && routerRoot.isRouteConnectorAvailable(instance);
        }

        public virtual void  registerConnector(System.Type connectionClass, IRouteConnector connector)
		{
			synchronizer.lockWrite();
			try
			{
				// A null type stands for null instances, so registering with a null type sets the
				// null connector instead of touching the tree.
				if (connectionClass == null)
				{
					NullConnector = connector;
					return ;
				}
				routerRoot.addConnector(connectionClass, connector);
			}
			finally
			{
				synchronizer.unlock();
			}
		}

        public virtual void  removeConnector(System.Type connectionClass)
		{
			synchronizer.lockWrite();
			try
			{
				routerRoot.removeConnector(connectionClass);
			}
			finally
			{
				synchronizer.unlock();
			}
		}

        public virtual void debugDump(string offsetPrefix)
		{
			if (offsetPrefix == null)
			{
				offsetPrefix = " ";
			}
			System.Console.WriteLine(offsetPrefix + ApplicationContext.getShortClassNameAndHash(this));
			System.Console.WriteLine(offsetPrefix + "routerRoot : ");
			routerRoot.debugDump(offsetPrefix + "   ");
		}
	}
}
