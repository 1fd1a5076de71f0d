/*
 * Network exception whose literal message is the object reference's text followed by the extra
 * detail in parentheses.
 */
using com.renvonix.net.dom;
using com.renvonix.utils;

namespace com.renvonix.net {
	public class ObjectNotFoundException : NetException {
		public ObjectNotFoundException(ObjectReference objectReference, string extra) : base(objectReference.ToString() + " (" + extra + ")", false) {
			throw new ObsoleteException();
		}
	}
}
