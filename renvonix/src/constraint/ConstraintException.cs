/*
 * Abstract base for constraint errors. It passes either a message or, when isResourceID is true, a
 * resource ID to LException.
 */
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.constraint
{
	public abstract class ConstraintException : LException
	{
        public ConstraintException(string messageOrResourceID, bool isResourceID)
            : base(messageOrResourceID, isResourceID)
        {
        }
	}
}
