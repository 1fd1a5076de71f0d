/*
 * An exception for object web operations that pairs a numeric error code with a message built from
 * the asserting class, the method name and extra data. The message comes from buildMessage inside
 * the base constructor call, so it is evaluated before this constructor's body. Since buildMessage
 * throws ObsoleteException, construction fails at that call.
 */
using System;

using LException = com.renvonix.executive.locale.LException;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Exception thrown by ObjectWeb.
	/// 
	/// </summary>
	public class ObjectWebException : LException
	{

        /// <summary>
        /// Error codes run from 0 to 25 with no gaps, and each code's value equals the position of
        /// its text in ERROR_MESSAGES.
        /// </summary>
        public const int ERROR_INTERNAL = 0;
		public const int ERROR_OBJECT_NOT_FOUND = 1;
		public const int ERROR_PEER_NOT_FOUND = 2;
		public const int ERROR_LINK_NOT_FOUND = 3;
		public const int ERROR_OBJECT_CLASS_ALREADY_REGISTERED = 4;
		public const int ERROR_LINK_CLASS_ALREADY_REGISTERED = 5;
		public const int ERROR_EVENT_CLASS_ALREADY_REGISTERED = 6;
		public const int ERROR_ILLEGAL_QUALIFIER = 7;
		public const int ERROR_INVALID_OBJECT_CLASS = 8;
		public const int ERROR_INVALID_LINK_CLASS = 9;
		public const int ERROR_INVALID_EVENT_CLASS = 10;
		public const int ERROR_COMPONENT_ALREADY_REGISTERED = 11;
		public const int ERROR_KEY_ALREADY_REGISTERED = 12;
		public const int ERROR_WRONG_NUMBER_OF_COMPONENTS = 13;
		public const int ERROR_NOT_NULLABLE = 14;

        public const int ERROR_KEY_MISMATCH = 15;
        public const int ERROR_OBJECT_EXISTS = 16;

        public const int ERROR_COMPONENT_NOT_KEY = 17;

        public const int ERROR_INVALID_COMPONENT = 18;

        public const int ERROR_NOT_REPLACEABLE = 19;

		public const int ERROR_HOOK_NOT_TERMINATED = 20;
		public const int ERROR_HOOK_ALREADY_TERMINATED = 21;
		public const int ERROR_INVALID_EVENT_PATH = 22;
		public const int ERROR_EVENT_HOOKS_ALREADY_SET = 23;
        public const int ERROR_EVENT_HOOKS_NOT_CONSTRUCTOR = 24;
        public const int ERROR_DUPLICATE_EVENT_HANDLER = 25;
        
		private const System.String ERROR_INVALID = "Error unknown (invalid error code)";

		
		/// <summary>
		/// Holds 26 texts in code order, so entry 14 is the non-nullable component text for
		/// ERROR_NOT_NULLABLE. Adding a code means appending its text at the matching position.
		/// </summary>
		private static readonly System.String[] ERROR_MESSAGES = new System.String[]{"Internal error", "Object not found", "Peer not found", "Link not found", "Object class already registered", "Link class already registered", "Event class already registered", "Attempt to set reserved qualifier bits", "Object class does not exist", "Link class does not exist", "Event class does not exist", "Object component already registered", "Key class already registered", "Invalid number of components", "Attempt to null a non-nullable component", "Key is wrong type", "Object already exists", "Component is not a key", "Invalid component identifier", "Attempt to replace a non-replaceable component", "Event hook not terminated", "Event already terminated", "Invalid event path", "Event hooks can only be set once", "Event hooks can only be set in constructor", "Duplicate event handler"};
		
		public readonly int error;
		
		
		internal ObjectWebException(System.Type assertingClass, System.String assertingMethodName, int error, System.Object extended) : base(buildMessage(assertingClass, assertingMethodName, error, extended), false)
		{
            throw new ObsoleteException();
		}
		
		/// <summary>
		/// This is static so it can be called inside the base constructor argument, where instance
		/// members are not yet available.
		/// </summary>
		private static System.String buildMessage(System.Type assertingClass, System.String assertingMethodName, int error, System.Object extended)
		{
            throw new ObsoleteException();
		}
	}
}
