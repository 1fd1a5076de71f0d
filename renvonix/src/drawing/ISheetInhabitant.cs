using com.renvonix.design;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.repository;

using com.objectspace.jgl;

namespace com.renvonix.drawing
{
	/// <summary>
	/// Item placed on a drawing sheet, such as a view or a markup, with dependent views and version
	/// tracking.
	/// </summary>
	public interface ISheetInhabitant : IDraftingComponent, com.renvonix.utils.IRemoteNameProducer, com.renvonix.utils.INameProducer, IRemote, IDragItem
	{
		bool HasMissingConfiguration
		{
			get;
		}

		bool HasObsoleteConstituentRvr
		{
			get;
		}

		IDrawingSheet Sheet { get; }

		/**
		 * 
		 * @return Dependent aligned views only
		 */
		Sequence AllRecursiveDependentViews
		{
			get;
		}

		/**
		 * 
		 * @param alignedDependentViews is filled in with only the dependent aligned views
		 */
		void getAllAlignedRecursiveDependentViews(Sequence alignedDependentViews);

		Sequence DependentInhabitants
		{
			get;
		}


		/// <summary>
		/// Transform of the inhabitant from 3D model space into the view.
		/// </summary>
		TransformXYZ ViewTransform
		{
			get;
		}

		bool Visible
		{
			get;
		}

		/// <summary>
		/// Maps view coordinates onto sheet coordinates.
		/// </summary>
		TransformUV viewToSheet();

		PointUV ProjectedWorldOrigin
		{
			get;
		}

		/**
		 * Note: This is a circular reference to our source drawing view
		 */
		ISheetInhabitant ReferenceInhabitant
		{
			get;
		}

		/**
		 * @return Inhabitant is a Markup (that is, no projection of 3D geometry)
		 */
		bool MarkupOnly
		{
			get;
		}

		RepositoryVersionReference SourceVersion
		{
			get;
		}

		/**
		 * 
		 * @return Inhabitant version is older than the current source member version (if not continuous update)
		 */
		bool isOutdatedInhabitant(bool checkedOnOpeningDrawing);


		/// <summary>
		/// Readable and writable, unlike DefaultUpdateChosen.
		/// </summary>
		bool CandidateForReprojection
		{
			set;
			get;
		}

		/// <summary>
		/// Write-only; read it back through wasDefaultUpdateChosen().
		/// </summary>
		bool DefaultUpdateChosen
		{
			set;
		}

		bool wasDefaultUpdateChosen();

		/// <summary>
		/// Applies a pending version update that was chosen through the update flags.
		/// </summary>
		void commitPendingVersionUpdate();

		/**
		 * @return Inhabitant is a Markup (that is, no projection of 3D geometry)
		 */
		bool isMarkupInhabitant();

		IAnnotationHolder getViewScaleNoteHolder();

		bool canOffsetWithParent();

		/// <summary>
		/// Turns a raw drag movement into the movement this inhabitant allows.
		/// </summary>
		VectorUV getMovementVector(VectorUV RawMovement);
	}//end ISheetInhabitant
}//end namespace com.renvonix.drawing
