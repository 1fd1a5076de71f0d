/*
 * Adapts a Pair for XML serialization by holding its two elements and converting them through
 * XmlSerialization on every property access.
 */
using com.objectspace.jgl;
namespace com.renvonix.xml
	{
	public class PairXmlWrapper : XmlWrapperBase
		{
		private object first;
		private object second;
		public PairXmlWrapper() {}
		/// <summary>
		/// Copies the pair's elements as stored, without wrapping. Wrapping happens only when First
		/// or Second is read.
		/// </summary>
		public PairXmlWrapper(Pair pair) {first = pair.first; second = pair.second;}
		public virtual object First
			{
			get
				{
				return XmlSerialization.wrapObject(first);
				}
			set
				{
				first = XmlSerialization.unwrapObject(value);
				}
			}
		public virtual object Second
			{
			get
				{
				return XmlSerialization.wrapObject(second);
				}
			set
				{
				second = XmlSerialization.unwrapObject(value);
				}
			}
		public virtual Pair toWrappedObject()
			{
			return new Pair(first, second);
			}
		}
	}
