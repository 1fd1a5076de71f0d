/*
 * Serializable, read-only description of an error: a source code such as one of the subsystem
 * constants, an id, a message and a help URL; ToString gives only the message.
 */
using System;

namespace com.renvonix.utils
{
	[Serializable]
	public class ErrorState
	{
        public const int ACIS_SUBSYSTEM = 1;
        public const int DCM_SUBSYSTEM = 2;
	
        private int source;
        private int id;
        private System.String message;
        private System.String helpUrl;
		
        /// <summary>
        /// Values are stored as given and none is checked, so Message and HelpUrl may be null.
        /// </summary>
        public ErrorState(int source, int id, System.String message, System.String helpUrl)
        {
            this.source = source;
            this.id = id;
            this.message = message;
            this.helpUrl = helpUrl;
        }
		
        public virtual string HelpUrl
        {
            get { return helpUrl; }
        }
		
        public virtual int Id
        {
            get { return id; }
        }
		
        public virtual string Message
        {
            get { return message; }
        }
		
        public virtual int Source
        {
            get { return source; }
        }
		
        public override string ToString()
        {
            return Message;
        }
	}
}
