/*
 * Adds a body text and a list of Attachment objects to the addressing held by AddressableMessage.
 * Attachments can be added, removed, enumerated, or copied out as an array.
 */
using System;
using System.Collections;

namespace com.renvonix.email
{
	public class Email:AddressableMessage
	{
		public virtual Attachment[] Attachments
		{
			get
			{
				// A new array sized to the list is filled on every read, so callers can replace
				// its elements without changing the attachment list.
				Attachment[] attachments = new Attachment[attachmentsInternal.size()];
				attachmentsInternal.copyTo(attachments);
				return attachments;
			}
			
		}
		public virtual System.String Body
		{
			get
			{
				return body;
			}
			
			set
			{
				body = value;
			}
		}
        private com.objectspace.jgl.Array attachmentsInternal = new com.objectspace.jgl.Array();
		private System.String body;
		private int format;
		
		public virtual void  addAttachment(Attachment attachment)
		{
            attachmentsInternal.add(attachment);
		}
		
		public virtual IEnumerator attachments()
		{
			return attachmentsInternal.elements();
		}
		
		public virtual void  removeAttachment(Attachment attachment)
		{
			attachmentsInternal.remove(attachment);
		}
	}
}
