using com.renvonix.executive.locale;
using com.renvonix.geometry;

using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary> 
	/// The StandardEditAlerter manages the copy, cut, paste, and delete commands.
	/// </summary>
	public sealed class StandardEditAlerter : Alerter
	{
		/// <summary> <code>CopyRebroadcaster</code> is a subclass because it aggregates the selection
		/// but a little differently - it's own filtered copyRebroadcastSelection.
		/// </summary>
		public class CopyRebroadcaster:SelectionRebroadcaster
		{
			private void  InitBlock(StandardEditAlerter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private StandardEditAlerter enclosingInstance;
			public StandardEditAlerter Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			internal CopyRebroadcaster(StandardEditAlerter enclosingInstance, Notable Param1):base(Param1, false)
			{
				InitBlock(enclosingInstance);
			}
			
			/// <summary> rebroadcastedObject is the result of passing the candidate
			/// through the alerter's filters and then checking 
			/// {@link StandardEditAlerter#canCopyObject}.
			/// </summary>
			public override object rebroadcastObject(object candidate)
			{
				// The filter sees the raw candidate, but the copy check also gets the original so
				// its ICopyable veto applies to the selected item rather than to the proxy.
				object filteredCandidate = Enclosing_Instance.filterObject(candidate);
				if (!Enclosing_Instance.canCopyObject(candidate, filteredCandidate))
					return null;
				else
					return filteredCandidate;
			}
		}
		/// <summary> <code>DeleteRebroadcaster</code> is a subclass because it aggregates the selection
		/// but a little differently - it's own filtered deleteRebroadcastSelection.
		/// </summary>
		public class DeleteRebroadcaster:SelectionRebroadcaster
		{
			private void  InitBlock(StandardEditAlerter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private StandardEditAlerter enclosingInstance;
			public StandardEditAlerter Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			internal DeleteRebroadcaster(StandardEditAlerter enclosingInstance, Notable Param1):base(Param1, false)
			{
				InitBlock(enclosingInstance);
			}
			
			/// <summary> rebroadcastedObject is the result of passing the candidate
			/// through the alerter's filters and then checking 
			/// {@link StandardEditAlerter#canDeleteObject}.
			/// </summary>
			public override object rebroadcastObject(object candidate)
			{
				// Same two-step rule as copying: type matching uses the filtered proxy, the
				// IDeletable veto uses the original candidate.
				object filteredCandidate = Enclosing_Instance.filterObject(candidate);
				
				if (!Enclosing_Instance.canDeleteObject(candidate, filteredCandidate))
					return null;
				else
					return filteredCandidate;
			}
		}
		/// <summary> <code>SketchDeleteRebroadcaster</code> is a subclass because it aggregates the selection
		/// but a little differently - it's own filtered sketchDeleteRebroadcastSelection.
		/// </summary>
		public class SketchDeleteRebroadcaster:SelectionRebroadcaster
		{
			private void  InitBlock(StandardEditAlerter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private StandardEditAlerter enclosingInstance;
			public StandardEditAlerter Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			internal SketchDeleteRebroadcaster(StandardEditAlerter enclosingInstance, Notable Param1):base(Param1, false)
			{
				InitBlock(enclosingInstance);
			}
			
			/// <summary> rebroadcastedObject is the result of passing the candidate
			/// through the alerter's sketch filters.
			/// </summary>
			public override object rebroadcastObject(object candidate)
			{
				// Only the sketch filter decides here, with no type list, so anything that filter
				// declines drops out of this selection.
				object filteredCandidate = Enclosing_Instance.filterSketchDeletableObject(candidate);
				
				return filteredCandidate;
			}

		}
		public Sequence DeletableObjects
		{
			get
			{
				// Null here means nothing can be deleted, which also covers an empty list after
				// locked items are removed.
				if (handler == null)
					return null;

				Sequence appropriateDeleteObjects = filterOutLockedObjects(deleteRebroadcaster.RebroadcastSelection.SelectedElements);
				if (appropriateDeleteObjects.size() > 0)
					return appropriateDeleteObjects;
				else
					return null;
			}
			
		}
		public Sequence SketchDeletableObjects
		{
			get
			{
				// Unlike DeletableObjects, this returns an empty sequence rather than null when
				// nothing remains, and it ignores whether a handler is set.
				return filterOutLockedObjects(sketchDeleteRebroadcaster.RebroadcastSelection.SelectedElements);
			}
			
		}
		private SponsoredFactory filter = new SponsoredFactory();
		private SponsoredFactory sketchFilter = new SponsoredFactory();
		/// <summary>
		/// Stays null until a lock sponsor registers; while null, no item counts as locked.
		/// </summary>
		private SponsoredFactory lockFilter = null;
		private Selection selection;
		private Selection rollover;
		private IStandardEditHandler handler;
		private System.Type[] cutCopyTypes, deleteTypes, sketchDeleteTypes;
		private string[] pasteFormats;
		/// <summary>
		/// Counts items rejected by the lock filter; filterOutLocked adds to it and
		/// tryingToDeleteLockedElements resets it.
		/// </summary>
		private int lockedOut = 0;
		private SelectionRebroadcaster copyRebroadcaster;
		private SelectionRebroadcaster deleteRebroadcaster;
		private SelectionRebroadcaster sketchDeleteRebroadcaster;
		/// <summary> Construct a new StandardEditAlerter, it rebroadcasts the selection given to setup, adding filtered elements.
		/// In addition, it hooks into various SponsoredFactories to inject proxies into the rebroadcasted selection.
		/// </summary>
		public StandardEditAlerter()
		{
			// Each rebroadcaster uses this alerter both as its host and as the source of its
			// filter checks.
			copyRebroadcaster = new CopyRebroadcaster(this, this);
			deleteRebroadcaster = new DeleteRebroadcaster(this, this);
			sketchDeleteRebroadcaster = new SketchDeleteRebroadcaster(this, this);
			
		}
		public bool canCopy()
		{
			if (cutCopyTypes == null)
				return false;
			return (handler != null) && (copyRebroadcaster.RebroadcastSelection.countSelectedElements() > 0);
		}
		public bool canCut()
		{
			if (cutCopyTypes == null)
				return false;
			if (handler == null)
				return false;
			if (copyRebroadcaster.RebroadcastSelection.countSelectedElements() <= 0)
				return false;
			// Every copyable item must allow cutting; a single refusal disables cut for the whole
			// selection, while items that are not ICopyable never block it.
			foreach (object o in copyRebroadcaster.RebroadcastSelection.SelectedElements)
			{
				if (o is ICopyable)
				{
					if (!((ICopyable) o).canCut())
						return false;
				}
			}
			return true;
		}
		public bool canCopyObject(object candidate, object filteredCandidate)
		{
			if (cutCopyTypes == null)
				return false;
			if (filteredCandidate == null)
				return false;
			System.Type candidateClass = filteredCandidate.GetType();
			for (int i = 0; i < cutCopyTypes.Length; i++)
			{
				if (cutCopyTypes[i].IsAssignableFrom(candidateClass))
				{
					if (candidate is ICopyable)
					{
						if (((ICopyable) candidate).canCopy())
							return true;
					}
					else
						return true;
				}
			}
			return false;
		}
		public bool canDelete()
		{
			if (handler == null)
				return false;
			
			Sequence deletableObjects = filterOutLockedObjects(deleteRebroadcaster.RebroadcastSelection.SelectedElements);
			Sequence deletableSketchObjects = filterOutLockedObjects(sketchDeleteRebroadcaster.RebroadcastSelection.SelectedElements);
			// Sketch items that can be deleted enable delete without asking the handler; the
			// sketch code decides later which items go.
			if (deletableSketchObjects.size() > 0)
				return true; // it's ok to delete sketch objects that can't be deleted the handler deletion is valid. Sketch code will make the determination final based on user selection.
			if (deletableObjects.size() > 0)
				return handler.isDeletionValid(deletableObjects.front());
			return false;
		}
		public bool canDeleteObject(object candidate, object filteredCandidate)
		{
			if (handler == null)
				return false;
			if (deleteTypes == null)
				return false;
			if (filteredCandidate == null)
				return false;
			System.Type candidateClass = filteredCandidate.GetType();
			for (int i = 0; i < deleteTypes.Length; i++)
			{
				if (deleteTypes[i].IsAssignableFrom(candidateClass))
				{
				    if ((!(candidate is IDeletable)) || (((IDeletable)candidate).canDelete()))
				        return true;
				}
			}
			return false;
		}
		public bool canPaste(string format)
		{
			if (handler == null)
				return false;
			if (pasteFormats == null)
				return false;
			if (format == null)
				return false;
			for (int i = 0; i < pasteFormats.Length; i++)
			{
				// Formats are compared without regard to case, so "text" matches a registered
				// "TEXT".
				if (format.ToUpper().Equals(pasteFormats[i].ToUpper()))
					return true;
			}
			return false;
		}
		public bool canPasteObject(string format, object clipboardObject)
		{
			return (handler != null) && (clipboardObject != null) && handler.canPasteObject(format, clipboardObject);
		}
		public void  paste(object data)
		{
			if (handler == null)
				return ;
			if (data == null)
				return ;
			handler.pasteObject(data);
		}
		public Pair copy(PointUV basePoint, int baseObjectIndex = 0)
		{
			if (handler == null || pasteFormats == null || pasteFormats.Length == 0)
				return null;
			
			// The first paste format is the preferred one; the handler may swap it through the ref
			// argument, and the returned pair carries the swapped value.
			string format = pasteFormats[0];
			object data = handler.copyObjects(ref format, copyRebroadcaster.RebroadcastSelection.SelectedElements, basePoint, baseObjectIndex);
			if (data == null)
				return null;
			else
				return new Pair(format, data);
		}
		public Pair cut()
		{
			if (handler == null || pasteFormats == null || pasteFormats.Length == 0)
				return null;

			Sequence selectedObjects = copyRebroadcaster.RebroadcastSelection.SelectedElements;

			string format = pasteFormats[0];
			object data = handler.cutObjects(format, selectedObjects);
			if (data == null)
				return null;
			else
			{
				// The selection is cleared only after the handler returns data; if the cut fails,
				// the selection is left as it was.
				selection.clear();
				return new Pair(format, data);
			}
		}
		public void delete()
		{
			delete(null);
		}
		
		public void delete(IBusyBodyContextObject busyBodyContextObj)
		{
			if (handler != null)
			{
				// Locked items are removed before the selection is cleared, because the list is
				// read from the rebroadcast selection.
				Sequence deletableObjects = filterOutLockedObjects(deleteRebroadcaster.RebroadcastSelection.SelectedElements);
				selection.clear();
				if (rollover != null)
					rollover.clear();
				handler.deleteObjects(deletableObjects, busyBodyContextObj);
			}
		}
		public bool tryingToDeleteLockedElements()
		{
			// Must be zeroed first: the two calls below raise it, and their results are discarded,
			// since only the count is used.
			lockedOut = 0;
			Sequence deletableObjects = filterOutLockedObjects(deleteRebroadcaster.RebroadcastSelection.SelectedElements);
			Sequence deletableSketchObjects = filterOutLockedObjects(sketchDeleteRebroadcaster.RebroadcastSelection.SelectedElements);
			
			return (lockedOut > 0);
		}
		
		public void  registerFilterSponsor(FactorySponsor sponsor)
		{
			filter.registerSponsor(sponsor);
		}
		public void  removeFilterSponsor(FactorySponsor sponsor)
		{
			filter.removeSponsor(sponsor);
		}
		public void  registerSketchFilterSponsor(FactorySponsor sponsor)
		{
			sketchFilter.registerSponsor(sponsor);
		}
		public void  removeSketchFilterSponsor(FactorySponsor sponsor)
		{
			sketchFilter.removeSponsor(sponsor);
		}
		public void  registerLockFilterSponsor(FactorySponsor sponsor)
		{
			if (lockFilter == null)
				lockFilter = new SponsoredFactory();
			lockFilter.registerSponsor(sponsor);
		}
		public void  removeLockFilterSponsor(FactorySponsor sponsor)
		{
			if (lockFilter != null)
				lockFilter.removeSponsor(sponsor);
		}
		
		/// <summary> Call this method to set up the edit handler mechanism. 
		/// Passing a null selection or handler clears it, after which neither cut, copy, paste, nor delete will occur.
		/// 
		/// Using these objects both can and cannot occur at the same time, because filtering the selection
		/// on both 'sketchElementFilter' & 'objectFilter' is additive, sketchElemnts and objects will all apply (given the combination of available & useable elements)
		/// </summary>
		public void  setup(Selection selection, IStandardEditHandler handler)
		{
			setup(selection, null, handler);
		}
		
		public void  setup(Selection selection, Selection rollover, IStandardEditHandler handler)
		{
			// Detach from the old selection first so it stops feeding the rebroadcasters after a
			// swap.
			if (this.selection != null)
			{
				this.selection.RemoveObserver((SupportClass.IObserver) copyRebroadcaster);
				this.selection.RemoveObserver((SupportClass.IObserver) deleteRebroadcaster);
				this.selection.RemoveObserver((SupportClass.IObserver) sketchDeleteRebroadcaster);
			}
			this.selection = selection;
			this.rollover = rollover;
			this.handler = (selection != null) ? handler : null;
			// With a null selection or handler, the type and format arrays keep their earlier
			// values, but every command still checks handler first and refuses.
			if (selection != null && handler != null)
			{
				cutCopyTypes = handler.CutCopyTypes;
				deleteTypes = handler.DeleteTypes;
				pasteFormats = handler.PasteFormats;
				selection.AddObserver((SupportClass.IObserver) copyRebroadcaster);
				((CopyRebroadcaster) copyRebroadcaster).reset(selection);
				selection.AddObserver((SupportClass.IObserver) deleteRebroadcaster);
				((DeleteRebroadcaster) deleteRebroadcaster).reset(selection);
				selection.AddObserver((SupportClass.IObserver) sketchDeleteRebroadcaster);
				((SketchDeleteRebroadcaster) sketchDeleteRebroadcaster).reset(selection);
			}
			// Observers are told of the change even when setup clears the handler, so command
			// states refresh.
			noteChanges();
		}
		
		private object filterObject(object original)
		{
			object filteredCandidate = filter.newPossibleInstance(original);
			// An item the filter sponsors do not handle passes through unchanged.
			if (filteredCandidate == null)
				return original;
			return filteredCandidate;
		}
		
		private object filterOutLocked(object original)
		{
			if (lockFilter == null)
				return original;
			
			object filteredObject = lockFilter.newPossibleInstance(original);
			// Null input is not counted, so only real items rejected by the filter raise
			// lockedOut.
			if ((!(original == null)) && filteredObject == null)
				lockedOut++;
			return filteredObject;
		}
		
		private Sequence filterOutLockedObjects(Sequence original)
		{
			Sequence filteredCandidates = new Array();
			
			ForwardIterator iteration = original.start();
			
			while (!iteration.atEnd())
			{
				object candidate = iteration.nextElement();
				object filteredCandidate = filterOutLocked(candidate);
				if (filteredCandidate != null)
					filteredCandidates.add(candidate);
			}
			
			return filteredCandidates;
		}
		
		private object filterSketchDeletableObject(object original)
		{
			return sketchFilter.newPossibleInstance(original);
		}
	}
}
