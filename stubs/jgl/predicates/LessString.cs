// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System;

namespace com.objectspace.jgl.predicates
{
	/// <summary>True when the first argument's string precedes the second's (ordinal order).</summary>
	[Serializable]
	public class LessString : BinaryPredicate
	{
		public virtual bool execute(object first, object second)
		{
			return string.CompareOrdinal(first == null ? null : first.ToString(), second == null ? null : second.ToString()) < 0;
		}
	}
}
