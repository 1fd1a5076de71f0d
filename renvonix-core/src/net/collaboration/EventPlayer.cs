/*
 * Declares the state of a player for recorded collaboration events: recorded events, an
 * initialized-marker index, update counters, a data map and an agent. The constructor, every
 * property and both methods throw ObsoleteException, so no player can be created. Only the nested
 * ReplayEvent can be created.
 */
using System;

using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.net.collaboration
{
	public sealed class EventPlayer : ExtendedObservable
	{
		private EventRecorder.Identification identification;
		private readonly com.objectspace.jgl.Array events = new com.objectspace.jgl.Array();
		/// <summary>
		/// Starts at -1, which is outside every valid index of the events list.
		/// </summary>
		private int initializedMarkerIndex = - 1;
		private int updateCount;
		private int eventIndex;
		private int updateIndex;
		private CollaborationSessionAgent agent;
		
		public Sequence ReplayEvents
		{
			get
			{
				throw new ObsoleteException();
			}
			
		}
		private com.objectspace.jgl.Array replayEvents = new com.objectspace.jgl.Array();
		private HashMap dataMap = new HashMap();

		public int NextUpdateIndex
		{
			get
			{
				throw new ObsoleteException();
			}
			
		}
		
		public int TargetObjectType
		{
			get
			{
				throw new ObsoleteException();
			}
		}
		public int UpdateCount
		{
			get
			{
				throw new ObsoleteException();
			}
		}
		public IReplicatingSession Session
		{
			set
			{
				throw new ObsoleteException();
			}
			
		}
		
		public EventPlayer(System.String fileName)
		{
			throw new ObsoleteException();
		}
		
		public int executeNextUpdate()
		{
			throw new ObsoleteException();
		}
		
		public System.Object getRecordedData(System.Object key1, System.Object key2)
		{
			throw new ObsoleteException();
		}
		/// <summary>
		/// Has only an empty public constructor and holds no state. Unlike the enclosing class, it
		/// can be created.
		/// </summary>
		public sealed class ReplayEvent
		{
			public ReplayEvent()
			{
			}
		}
	}
}
