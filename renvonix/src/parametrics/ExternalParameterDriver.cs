/*
 * Names where a driven parameter's value comes from: a source document ID and an item ID.
 */
using System;

namespace com.renvonix.parametrics
{
	[Serializable]
	public class ExternalParameterDriver
	{
		internal string sourceDocumentID;
		internal string sourceItemID;
		
		virtual public string SourceDocumentID
		{
			get
			{
				return sourceDocumentID;
			}
			
		}
		virtual public string SourceItemID
		{
			get
			{
				return sourceItemID;
			}
			
		}
		
		public ExternalParameterDriver(string sourceDocumentID, string sourceItemID)
		{
			this.sourceDocumentID = sourceDocumentID;
			this.sourceItemID = sourceItemID;
		}
		
		/// <summary>
		/// Returns a new driver with the same two IDs; strings are immutable, so sharing them is
		/// enough.
		/// </summary>
		public virtual ExternalParameterDriver copy()
		{
			return new ExternalParameterDriver(sourceDocumentID, sourceItemID);
		}
	}
}
