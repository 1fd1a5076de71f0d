/*
 * Declares dimension edits on top of IReplicatedMethods. One batch edit takes the edited
 * dimensions with new annotations, styles and suppress-line bits as separate sequences. Other
 * operations each act on a list of block dimensions or on ordinate dimensions.
 */
using System.Collections.Generic;
using com.objectspace.jgl;
using com.renvonix.net.collaboration;
using com.renvonix.constraint;
using com.renvonix.geometry;
using com.renvonix.engineering;

using com.renvonix.design.dimension;


namespace com.renvonix.design {
public interface IModifyDimensionSession : IReplicatedMethods {

	void modifyDimension(Sequence editedBlockDimensions, Sequence newPrimaryAnnotations, Sequence newDualAnnotations, Sequence newDimensionStyles, Sequence newSuppressLineBits, OrderedMap addedDimensionStyles);

	/// <summary>
	/// The bool chooses the direction: true sets the state, false clears it.
	/// </summary>
	void foreshortenDimensions(List<IBlockDimension> targetBlockDimensions, bool setToForeshortened);
	void gapDimensions(List<IBlockDimension> targetBlockDimensions, bool setToGapped);
	void alignDimensions(List<IBlockDimension> targetBlockDimensions);
	void reverseOrdinateDimension(OrdinateDimensionUV targetOrdinateDimension);
	void setOrdinateDimensionsAlignment(List<OrdinateDimensionUV> targetOrdinateDims, bool bAlign);
}
}
