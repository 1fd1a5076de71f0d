using System;
using com.objectspace.jgl;
using com.renvonix.topology;
using Array = com.objectspace.jgl.Array;
namespace com.renvonix.engineering
{
	/// <summary>The ImportFileOperationReport class holds all the statistics about
	///	a file fix operation. It is used to tell the user what was done to the
	///	file and what needs to be done to make it valid.
	///</summary>
	[Serializable]
	public sealed class ImportFileOperationReport
	{
		public ImportFileOperationReport()
		{
			
		}

		///<summary>This method is used to allow the import advisor logic to
		///	indicate what options it wants suggested to the user during import.
		///</summary>
		public void setSuggestedImportOptions (bool heal, bool makeTolerant,
			bool discardNonSolidFaces, bool stitch, bool unstitch)
		{
			// Each call replaces all five suggestions, so pass the current value for any option
			// that should stay as it is.
			suggestHeal = heal;
			suggestMakeTolerant = makeTolerant;
			suggestDiscardNonSolidFaces = discardNonSolidFaces;
			suggestStitch = stitch;
			suggestUnstitch = unstitch;
		}
		
		///<summary>This method is used to retrieve the suggested-heal option.</summary>
		///<returns>Whether or not the dialog should suggest the heal option.</returns>
		public bool SuggestHeal { get { return suggestHeal; } }
	
		///<summary>This method is used to retrieve the suggested-make-tolerant option.</summary>
		///<returns>Whether or not the dialog should suggest the make tolerant option.</returns>
		public bool SuggestMakeTolerant { get { return suggestMakeTolerant; } }
		
		///<summary>This method is used to retrieve the suggested-discard-non-solid-
		///	faces option.</summary>
		///<returns>Whether or not the dialog should suggest the discard surface
		///	option.</returns>
		public bool SuggestDiscardNonSolidFaces { get { return suggestDiscardNonSolidFaces; } }
	
		///<summary>This method is used to retrieve the suggested-stitch option.</summary>
		///<returns>Whether or not the dialog should suggest the stitch option.</returns>
		public bool SuggestStitch { get { return suggestStitch; } }
	
		///<summary>This method is used to retrieve the suggested-unstitch option.</summary>
		///<returns>Whether or not the dialog should suggest the unstitch option.</returns>
		public bool SuggestUnstitch { get { return suggestUnstitch; } }
						
		///<summary>This is a private variable that holds the bad topological information
		///	of the boundary representation file.</summary>
		private Array badTopologyObjects = new Array();
		
		///<summary>This method is used to get the sequence of bad topological elements
		///	found in a boundary representation model file.</summary>
		public Sequence BadTopologyObjects { get { return badTopologyObjects; } }

		///<summary>This method is used to get the sequence of unique bad topological
		///	elements found in a boundary representation model file. This method
		///	returns bad topology objects and does not take into account multiple
		///	bodies that share portions of topological information.</summary>
		public Sequence UniqueBadTopologyObjects {
			get {
				Array descs = new Array();
				
				// Every entry is added as it comes, with no duplicate check, so the result holds
				// the same elements and count as BadTopologyObjects, in a fresh array that callers
				// may change freely.
				ForwardIterator i = badTopologyObjects.start();
				for( ; !i.atEnd(); )
				{
					descs.add( i.nextElement() );;
				}
				
				return descs;
			}
		}
		
		///<summary>This private variable is used to record a higher level summary of
		///	what was wrong with the individual files checked and why they were fixed
		///	or rejected as part of a group.</summary>
		private CheckTopologyDescription checkTopologyDescription = new CheckTopologyDescription( );
		
		///<summary>This method is used to hold the describer object that is used to
		///	summarize the problems detected with the files being checked and fixed
		///	individually or by group.</summary>
		public CheckTopologyDescription	CheckTopologyDescription { get { return checkTopologyDescription;} }

		///<summary>This variable is used to record information about the healing process.</summary>
		private double[] healingAnalysis = null;
		
		///<summary>This method is used to record information about the healing process.</summary>
		public double[] HealingAnalysis {
			set { 
				// A null value throws here, so the analysis cannot be cleared back to null through
				// this setter.
				int length = value.Length;
				healingAnalysis = new double[length];
				// Storing a copy means later edits to the caller's array do not change this
				// report; the getter hands out the stored array itself, so edits through it do.
				System.Array.Copy( value, 0, healingAnalysis, 0, length );
			}
			get { return healingAnalysis; }		
		}


		/// <summary>
		/// Starts empty rather than null, so readers can use the key before anything sets it.
		/// </summary>
		private string importAdvisorKey = "" ;
		public String ImportAdvisorKey
		{
			get { return importAdvisorKey; }
			set { importAdvisorKey = value; }
        }

		///<summary>This variable is used to keep track of suggested heal option.</summary>
		private bool suggestHeal = false;
		///<summary>This variable is used to keep track of suggested tolerant option.</summary>
		private bool suggestMakeTolerant = false;
		///<summary>This variable is used to keep track of suggested discard 
		///	non-solid faces option.</summary>
		private bool suggestDiscardNonSolidFaces = false;
		///<summary>This variable is used to keep track of suggested stitch option.</summary>
		private bool suggestStitch = false;
		///<summary>This variable is used to keep track of suggested unstitch option.</summary>
		private bool suggestUnstitch = false;

		/// <summary>This variable tracks whether or not the brep report has already
		///		been shown.
		/// </summary>
		private bool previouslyShown = false;
		
		///<summary>This method is used to get whether or not the brep report has
		///	been shown previously.</summary>
		public bool PreviouslyShown {
			// Set this after the report is displayed so the same report is not shown a second
			// time.
			get { return previouslyShown; }
			set { previouslyShown = value; }
		}
		
		public int ErrorNumber
		{
			get
			{
				// bad topology exists
				if ( badTopologyObjects.size() > 0 )
				{
					return 1;
				}
				// no bad topology, but heal found issues
				else if((healingAnalysis!=null)&&(healingAnalysis.Length>=16))
				{
					// A value of zero or less at these indices counts as no issue; other indices
					// are not checked. An array shorter than 16 entries never reports an issue
					// here, even if an index below 16 is positive.
					if(		(healingAnalysis[3]>0)||(healingAnalysis[5]>0)||(healingAnalysis[15]>0)||(healingAnalysis[1]>0)
							||(healingAnalysis[6]>0) )
					{
						return 1; // issues
					}
				}
				
				// Also returned when no healing figures were set, so a report with no bad topology
				// and a null analysis reads as error free.
				return 0;// default/no errors found
			}
		}
		
	}
}
