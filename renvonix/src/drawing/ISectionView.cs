/*
 * A section view combines the aligned-view, drawing-view, sheet-inhabitant, drag and
 * plane-producer contracts. It adds only a section view type and an alignment orientation.
 */
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.geometry;


namespace com.renvonix.drawing
{
	public interface ISectionView : IAlignedView, IDrawingView, ISheetInhabitant, IDraftingComponent, com.renvonix.utils.IRemoteNameProducer, com.renvonix.utils.INameProducer, IRemote, com.renvonix.engineering.IDragItem, IPlaneProducerXYZ
	{
		SectionViewType ViewType
		{
			get;
		}

		ViewAlignmentOrientation AlignmentOrienation
		{
			get;
		}
	}


}
