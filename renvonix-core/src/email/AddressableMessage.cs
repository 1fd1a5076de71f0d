/*
 * Holds a message's addressing details: sender, author, reply-to and subject, plus separate To, Cc
 * and Bcc recipient lists. Each list has add overloads that take an Entity or a plain address
 * string, a remove that takes an Entity, and a method that returns an enumerator over it.
 * TotalRecipientCount adds the sizes of the three lists. clearRecipients empties all three lists
 * but leaves sender, author, reply-to and subject as they are.
 */
using System;

namespace com.renvonix.email
{
	public class AddressableMessage
	{
		private Entity sender;
		private Entity author;
		private Entity replyTo;
		private System.String subject;
		
		public virtual Entity Author
		{
			get
			{
				return author;
			}
			
			set
			{
				author = value;
			}
		}
		
		public virtual Entity ReplyTo
		{
			get
			{
				return replyTo;
			}
			
			set
			{
				replyTo = value;
			}
		}
		
		public virtual Entity Sender
		{
			get
			{
				return sender;
			}
			
			set
			{
				sender = value;
			}
		}
		
		public virtual System.String Subject
		{
			get
			{
				return subject;
			}
			
			set
			{
				subject = value;
			}
		}
		
		public virtual int TotalRecipientCount
		{
			get
			{
				// Counts list entries rather than distinct people, so an Entity added to both To
				// and Cc is counted twice.
				return recipientsInternal.size() + ccRecipients.size() + bccRecipients.size();
			}
		}
		
		/// <summary>
		/// The three lists are created with the object and never reassigned, so the count, clear
		/// and enumerator methods need no null checks.
		/// </summary>
		private com.objectspace.jgl.Array recipientsInternal = new com.objectspace.jgl.Array();
		private com.objectspace.jgl.Array ccRecipients = new com.objectspace.jgl.Array();
		private com.objectspace.jgl.Array bccRecipients = new com.objectspace.jgl.Array();
		
		public virtual void  addBlindCopyRecipient(Entity recipient)
		{
			bccRecipients.add(recipient);
		}
		
		public virtual void  addBlindCopyRecipient(System.String emailAddress)
		{
			// The string overload wraps the address in a new Entity with no full name, so the
			// caller gets no reference back to pass to the matching remove method.
			addBlindCopyRecipient(new Entity(emailAddress));
		}
		
		public virtual void  addCopyRecipient(Entity recipient)
		{
			ccRecipients.add(recipient);
		}
		
		public virtual void  addCopyRecipient(System.String emailAddress)
		{
			addCopyRecipient(new Entity(emailAddress));
		}
		
		public virtual void  addRecipient(Entity recipient)
		{
			recipientsInternal.add(recipient);
		}
		
		public virtual void  addRecipient(System.String emailAddress)
		{
			addRecipient(new Entity(emailAddress));
		}
		
		public virtual System.Collections.IEnumerator blindCopyRecipients()
		{
			return bccRecipients.elements();
		}
		
		/// <summary>
		/// Only the recipient lists are reset, so the object can be reused for a new set of
		/// recipients with the same sender and subject.
		/// </summary>
		public virtual void  clearRecipients()
		{
			recipientsInternal.clear();
			ccRecipients.clear();
			bccRecipients.clear();
		}
		
		public virtual System.Collections.IEnumerator copyRecipients()
		{
			return ccRecipients.elements();
		}
		
		public virtual System.Collections.IEnumerator recipients()
		{
			return recipientsInternal.elements();
		}
		
		public virtual void  removeBlindCopyRecipient(Entity recipient)
		{
			bccRecipients.remove(recipient);
		}
		
		public virtual void  removeCopyRecipient(Entity recipient)
		{
			ccRecipients.remove(recipient);
		}
		
		public virtual void  removeRecipient(Entity recipient)
		{
			recipientsInternal.remove(recipient);
		}
	}
}
