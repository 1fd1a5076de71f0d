using System;
using System.Runtime.Serialization;
using com.renvonix.xml;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.utils
{
	
	/// <summary>
	/// Key/value list searched linearly with a pluggable key predicate. find() caches the index of
	/// each key it has matched.
	/// </summary>
	[Serializable()]
	public class LinearMap:IXmlSerializable, ISerializable
	{
		virtual public PairXmlWrapper[] Pairs
		{
			get
			{
				PairXmlWrapper[] retVal = new PairXmlWrapper[pairs.size()];
				for (int i = 0; i < retVal.Length; i++)
				{
					retVal[i] = new PairXmlWrapper((Pair) pairs.at(i));
				}
				return retVal;
			}
			
			set
			{
				// The cache is cleared along with the pairs, because cached indices point into the
				// old list.
				pairs.clear();
				predicatedCache.clear();
				for (int i = 0; i < value.Length; i++)
				{
					pairs.add(value[i].toWrappedObject());
				}
			}
			
		}
		/// <summary> Returns a Sequence of keys associated with this Map.
		/// If the map is empty this method will return null.
		/// </summary>
		virtual public Sequence Keys
		{
			get
			{
                Sequence keys = new Array(); ;
				ForwardIterator p = pairs.start();
				while (!p.atEnd())
				{
                    keys.add(((Pair)p.get()).first);
					p.advance();
				}
				// An empty map gives null rather than an empty sequence. Values does not do this.
				if (keys.size() == 0)
					return null;
				return keys;
			}
			
		}
		/// <summary> Returns a Sequence of values associated with this map.
		/// </summary>
		virtual public Sequence Values
		{
			get
			{
                Sequence values = new Array(); ;
				ForwardIterator p = pairs.start();
				while (!p.atEnd())
				{
					Pair node = (Pair) p.get();
					values.add(node.second);
					p.advance();
				}
				return values;
			}
			
		}
		internal const long serialVersionUID = - 775001249186568148L;
		
		private const System.String SERIALIZATION_ID_PAIRS = "Pairs";
		private const System.String SERIALIZATION_ID_PREDICATE = "Predicate";
		private const System.String SERIALIZATION_ID_PREDICATE_TYPE = "PredicateType";
		
		/// <summary> A List over the pairs</summary>
		private Array pairs = new Array();
		
		/// <summary>The predicate used to compare keys.</summary>
		private BinaryPredicate predicate;
		
		/// <summary> A cache for predicated executions</summary>
		[NonSerialized()]
		private HashMap predicatedCache = new HashMap();
		
		/// <summary> Create a new LinearMap that compares keys using the equals method.</summary>
		public LinearMap():this(new LinearMapBinaryPredicate())
		{
		}
		
		/// <summary> Create a new LinearMap that compares keys using the given comparator.</summary>
		public LinearMap(BinaryPredicate predicate)
		{
			this.predicate = predicate;
		}
		
		protected internal LinearMap(SerializationInfo serializationInfo, StreamingContext context)
		{
			// Accepts an Array or a Deque for the pairs, to read both stored forms.
			this.convertObject(serializationInfo.GetValue(SERIALIZATION_ID_PAIRS, typeof(System.Object)));
			System.String predicateTypeStr = serializationInfo.GetString(SERIALIZATION_ID_PREDICATE_TYPE);
			if (predicateTypeStr != null && predicateTypeStr.Length > 0)
			{
				// The predicate is restored only when a type name was written, which it is only
				// for a non-null predicate.
				this.convertObject(serializationInfo.GetValue(SERIALIZATION_ID_PREDICATE, System.Type.GetType(predicateTypeStr)));
			}
			ErrorHandling.assert(pairs != null && predicatedCache != null && predicate != null);
		}
		
		public virtual void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			serializationInfo.AddValue(SERIALIZATION_ID_PAIRS, pairs);
			System.String predicateTypeStr = (predicate != null) ? predicate.GetType().AssemblyQualifiedName : "";
			serializationInfo.AddValue(SERIALIZATION_ID_PREDICATE_TYPE, predicateTypeStr);
			serializationInfo.AddValue(SERIALIZATION_ID_PREDICATE, predicate);
		}
		
		public virtual void  onXmlSerializedClassRegistration()
		{
		}

        /// <summary>This function is used to add a pair to this linearmap.
        /// Existing keys are not checked, so duplicate keys may be added.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
		public virtual void  add(System.Object key, System.Object value)
		{
			// Null keys or values are silently dropped, so put and get never see null.
			if (key != null && value != null)
			{
                    pairs.add(new Pair(key, value));
			}
		}
		
		public virtual void  add(Pair newPair)
		{
			if (newPair.first != null && newPair.second != null)
			{
				pairs.add(newPair);
			}
		}
		
		public virtual void  clear()
		{
			pairs.clear();
			predicatedCache.clear();
		}
		
		public virtual System.Object get(System.Object key)
		{
			Pair p = this.find(key);

            if (p == null)
            {
                // Returns null when the key is missing, the same as a lookup on a null key.
                return p;
            }
			return p.second;
		}
		
		public virtual Sequence keys(System.Object value)
		{
            Sequence keys = new Array(); ;
			
			ForwardIterator p = pairs.start();
			while (!p.atEnd())
			{
				Pair node = (Pair) p.get();
				// Throws on a null value. Matching uses Equals, not the key predicate.
				if (value.Equals(node.second))
				{
					keys.add(node.first);
				}
				p.advance();
			}
			
			return keys;
		}
		
		public virtual System.Object put(System.Object key, System.Object value)
		{
            System.Object oldvalue = null;
            if (key != null && value != null)
            {
                Pair node = this.find(key);
                if (node == null)
                {
                    // Appending does not invalidate the cache, because existing indices stay
                    // valid.
                    add(key, value);
                }
                else
                {
                    oldvalue = node.second;
                    // Replaces the value in place, so the cached index stays correct.
                    node.second = value;
                }
            }
            return oldvalue;
		}

		public virtual void  remove(System.Object key)
		{
			int index = - 1;
			for (int i = 0; i < pairs.size(); i++)
			{
				if (predicate.execute((((Pair) pairs.at(i)).first), key))
				{
					index = i;
					break;
				}
			}
			
			if (index != - 1)
			{
				pairs.remove(index);
				// Removal shifts later indices, so every cached index is dropped.
				predicatedCache.clear();
			}
		}
		
		public virtual int size()
		{
			return pairs.size();
		}
		
		public virtual ForwardIterator start()
		{
			return pairs.start();
		}
		
		/// <summary> Find the matching Pair object.
		/// This method, and only this method, is allowed to perform predicates agains the
		/// given key and the map's existing keys.  We use a cache to speed up this process.
		/// Do not generate new copies of objects here, such as exceptions, string concatenations, etc.
		/// </summary>
		/// <param name="target">The object we are trying to match to.
		/// </param>
		private Pair find(System.Object target)
		{
			
			if (target == null)
				return null;
			
			// The cache is keyed by the target's own equality and hash. A predicate looser than
			// Equals can therefore still miss in the cache and fall back to the scan.
			int? cachedIndex = (int?) predicatedCache.get(target);
			if (cachedIndex.HasValue)
			{
				return (Pair) pairs.at(cachedIndex.Value);
			}
			else
			{
			    for (int index = 0, sz = pairs.size(); index < sz; index++)
				{
					Pair node = (Pair) pairs.at(index);
					
					// Perform the predicate
					if (predicate.execute((node.first), target))
					{
						// Only hits are cached, so misses are rescanned every time.
						predicatedCache.add(target, (System.Int32) index);
						return node;
					}
				}
			}
			
			return null;
		}

        /// <summary>This function is used to convert the passed input into
        /// various data constructs.
        /// </summary>
        /// <param name="input"></param>
		private void  convertObject(System.Object input)
		{
			if (input is Deque)
			{
				Deque d = (Deque) input;
				pairs = new Array(d.size());
				int i = 0;
				ForwardIterator itor = d.start();
				while (itor.hasMoreElements())
				{
					pairs.put(i++, itor.nextElement());
				}
				predicatedCache = new HashMap();
			}
			else if (input is Array)
			{
				pairs = (Array) input;
				predicatedCache = new HashMap();
			}
			else if (input is BinaryPredicate)
			{
				predicate = (BinaryPredicate) input;
			}
			else
			{
				// Any other payload means the stored data cannot be read.
				throw new System.IO.IOException("Unrecognized format");
			}
		}
		
		[Serializable()]
		private sealed class LinearMapBinaryPredicate:BinaryPredicate
		{
			public bool execute(System.Object first, System.Object second)
			{
				// Throws if the stored key is null, but add never stores null keys.
				return first.Equals(second);
			}
		}
	}
}
