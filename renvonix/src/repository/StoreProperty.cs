/*
 * Represents one named property with a group number and an ordered list of values, as rebuilt by
 * the snapshot reader from parsed records. Constructors copy the given values into a private jgl
 * Array. The static addValue and removeValue return new instances built from copies instead of
 * changing the original. Equality and hashing use the name alone, so two properties with the same
 * name but different values compare equal.
 */
using com.objectspace.jgl;
using System;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.repository
{
	[Serializable]
	public sealed class StoreProperty : ITypeInfoConstants
	{
		/// <summary>Integer based property (written in binary)</summary>
		public const int INT_PROPERTY = 10;
		/// <summary>String based property (written in String)</summary>
		public const int STRING_PROPERTY = 20;
		/// <summary>Floating point property (written in binary)</summary>
		public const int DOUBLE_PROPERTY = 30;
		/// <summary>Binary blob (written in binary)</summary>
		public const int BLOB_PROPERTY = 40;
		public const int GROUP_NOT_DEFINED = - 111;
		private const long serialVersionUID = 1L;
		private System.String name;
		private Array values;
		public StoreProperty(System.String name, int group, System.Object discreteValue):this(name, group, new System.Object[]{discreteValue})
		{
		}
        /// <summary>
        /// The name-only constructors do not chain to another constructor, so they keep this
        /// initializer value, which equals GROUP_NOT_DEFINED.
        /// </summary>
        private int group = -111;
		public StoreProperty(System.String name, int group, System.Object[] arrayValues)
		{
			this.name = name;
			this.group = group;
			this.values = new Array(arrayValues);
		}
		public StoreProperty(System.String name, int group, Sequence sequence)
		{
            this.name = name;
            this.group = group;
            values = new Array();
			ForwardIterator it = sequence.start();
			while (!it.atEnd())
			{
				values.add(it.nextElement());
			}
		}
		/// <summary>
		/// new Array(1, discreteValue) is a Sequence, so this chains to the Sequence constructor
		/// with GROUP_NOT_DEFINED as the group.
		/// </summary>
		public StoreProperty(System.String name, System.Object discreteValue):this(name, GROUP_NOT_DEFINED, new Array(1, discreteValue))
		{
		}
		public StoreProperty(System.String name, System.Object[] arrayValues)
		{
			this.name = name;
			this.values = new Array(arrayValues);
		}
		public StoreProperty(System.String name, Sequence sequence)
		{
            this.name = name;
            values = new Array();
			ForwardIterator it = sequence.start();
			while (!it.atEnd())
			{
				values.add(it.nextElement());
			}
		}
		public int Group
		{
			get
			{
				return group;
			}
		}
        public int Length
        {
            get
            {
                return values.size();
            }
        }
		public System.String Name
		{
			get
			{
				return name;
			}
		}
		public int PropertyType
		{
			get
			{
                
				// The result is -1 when there are no values or the first value matches no check.
				// Only the first value decides the type, e.g. a first value of "abc" gives
				// STRING_PROPERTY (20), and Boolean or char values count as INT_PROPERTY.
				int type = - 1;
				if (!values.isEmpty())
				{
					System.Object v = values.at(0);
					if (v is System.String)
					{
						type = STRING_PROPERTY;
					}
					else if (v is sbyte[])
					{
						type = BLOB_PROPERTY;
					}
					else if (v is Boolean || v is System.Char || v is System.SByte || v is System.Int16 || v is System.Int32 || v is System.Int64)
					{
                        type = INT_PROPERTY;
					}
					else if (v is System.Single || v is System.Double)
					{
						type = DOUBLE_PROPERTY;
					}
				}
				return type;
			}
			
		}
		public Sequence Values
		{
			get
			{
				return (Sequence) values.Clone();
			}
		}
		/// <summary>
		/// Copies the original values in order, appends value and keeps the name and group. For
		/// example, [a, b] plus c gives a new property holding [a, b, c], while the original still
		/// holds [a, b].
		/// </summary>
		public static StoreProperty addValue(StoreProperty originalProperty, System.Object value)
		{
			Array values = new Array();
			for (int i = 0; i < originalProperty.values.size(); i++)
			{
				values.add(originalProperty.values.at(i));
			}
			values.add(value);
			return new StoreProperty(originalProperty.name, originalProperty.group, values);
		}
		/// <summary>
		/// Only the position equal to index is skipped. For example, [a, b, c] with index 1 gives
		/// [a, c], and an index outside the range copies every value.
		/// </summary>
		public static StoreProperty removeValue(StoreProperty originalProperty, int index)
		{
			Array values = new Array();
			for (int i = 0; i < originalProperty.values.size(); i++)
			{
				if (i != index)
				{
					values.add(originalProperty.values.at(i));
				}
			}
			return new StoreProperty(originalProperty.name, originalProperty.group, values);
		}
		public override bool Equals(System.Object that)
		{
			if (!(that is StoreProperty))
			{
				return false;
			}
			return ((StoreProperty) that).name.Equals(name);
		}
		public System.Object getValue()
		{
			return values.at(0);
		}
		/// <summary>
		/// Unlike getValue(), this checks the index against the value count and throws a
		/// StoreException whose message shows both numbers.
		/// </summary>
		public System.Object getValue(int index)
		{
			if (index < 0 || index >= values.size())
			{
				throw new StoreException("StoreProperty.getValue: property index out of bounds (size=" + values.size() + " index=" + index + ")", false);
			}
			return values.at(index);
		}
		public override int GetHashCode()
		{
			return name.GetHashCode();
        }
        public override string ToString()
        {
            return this.name + " type: " + this.PropertyType.ToString();
        }
	}
}
