/*
 * Undoable change carrying an optional transaction ID; apply and unapply delegate to
 * implementApply and implementUnapply.
 */
using System;

namespace com.renvonix.utils
{
	public abstract class RepositoryChangeItem:ChangeItem
	{
		/// <summary>
		/// Remains NULL_GUID unless the constructor is asked to create an ID.
		/// </summary>
		private Guid transactionID = Guid.NULL_GUID;
		
		public virtual Guid TransactionID
		{
			get
			{
				return transactionID;
			}
			
		}
		public RepositoryChangeItem(bool createTransactionID):base()
		{
			if (createTransactionID)
				transactionID = Guid.NewGuid();
		}
		
		public RepositoryChangeItem(System.String undoText, System.String redoText, bool createTransactionID):base(undoText, redoText)
		{
			if (createTransactionID)
				transactionID = Guid.NewGuid();
		}
		
		public virtual System.Object performApply()
		{
			return implementApply();
		}
		
		public virtual System.Object performUnapply()
		{
			return implementUnapply();
		}
	}
}
