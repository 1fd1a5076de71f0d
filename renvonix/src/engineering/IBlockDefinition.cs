using System;
using System.Collections.Generic;

using com.renvonix.geometry;
using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.net;
using com.renvonix.utils;
using com.renvonix.constraint;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Reusable sketch block definition that holds primitives, reference points, annotations and
	/// dimensions.
	/// </summary>
	public interface IBlockDefinition : IRemoteNameProducer
	{
		IBlockDefinitionOwner Owner { get; }

		/// <summary>
		/// This is the workspace in which this definition is defined and edited.
		/// There are two workspaces that this must point to: the original sketch
		/// workspace and a new, totally isolated workspace that is created when
		/// the user opens a copy of the definition to create an instance of it.
		/// </summary>
		IBlockWorkspace Workspace { get; }

		/// <summary>
		/// Reference points are the truly controlling reference points, (i.e. not node snap points)
		/// </summary>
		Sequence ReferencePoints { get; }

		/// <summary>
		/// This is a subset of reference points which are nodes for lines, etc. and not regular floating points
		/// </summary>
		Sequence DisplayNodeUVs { get; }

		/// <summary>
		/// The snap reference point and its position in the definition's coordinates.
		/// </summary>
		IReferencePointUV SnapReferencePoint { get; }

		PointUV SnapPoint { get; }

		/// <summary>
		/// Returns an int hatch type code for a hatch in this definition.
		/// </summary>
		int getHatchType(Hatch hatch);

		Sequence Hatches { get; }

		/// <summary>
		/// Display primitives are all line primitives as opposed to yellow guide lines (not all line primitives are lines)
		/// Note: that construction (auxiliary, phantom) and construction line styled components
		///       are removed from primitives. This code insures that line style settings are satisfied 
		///       within first order sketch constructions and their block instances. 
		/// </summary>
		Sequence DisplayPrimitives { get; }

		ExtentUV Extents { get; }

		FigureUV Figure { get; }

		/// <summary>
		/// Figure built without any line style overrides on its primitives.
		/// </summary>
		FigureUV NonOverriddenFigure
		{
			get;
		}

		/// <summary>
		/// Guide primitives are kept apart from display primitives and have their own figure.
		/// </summary>
		Sequence GuidePrimitives { get; }

		FigureUV GuideFigure { get; }

		/// <summary>
		/// Degenerate primitives are listed apart; hasDegeneratePrimitives tests for them.
		/// </summary>
		Sequence DegeneratePrimitives { get; }

		Sequence DecoratorPrimitives { get; }

		int countDisplayPrimitives();

		bool isDisplayPrimitive(IPrimitive primitive);

		/// <summary>
		/// Overload that takes any object, so callers need not cast to IPrimitive first.
		/// </summary>
		bool isDisplayPrimitive(object targetObject);

		bool hasNormalAndComplexFigureDisplayPrimitives();

		bool isGuidePrimitive(object targetObject);

		bool hasDegeneratePrimitives();

		/// <summary>
		/// Display primitives filtered by a JGL UnaryPredicate.
		/// </summary>
		Sequence getDisplayPrimitives(UnaryPredicate blockCoponentPredicate);

		/// <summary>
		/// All placed instances of this definition.
		/// </summary>
		Sequence Instances { get; }

		/// <summary>
		/// The style queries filter by line style as resolved through the given layer manager, so
		/// layer overrides affect the result.
		/// </summary>
		Sequence getInstancesByLineStyle(LineStyle lineStyle, EntityLayerManager layerManager);

		Sequence getBlockInstancesByLineStyle(LineStyle lineStyle, EntityLayerManager layerManager);

		Sequence getDecoratorsByLineStyle(LineStyle lineStyle, EntityLayerManager layerManager);

		Sequence getDisplayPrimitivesByLineStyle(LineStyle lineStyle, EntityLayerManager layerManager);
		/**
		 * Returns a different figure if one of the following
		 * line style items:
			 * (1) Line style
			 * (2) Line style intensity
			 * (3) color
			 * (4) width ratio
			 * has been edited
			 */
		FigureUV getFigureByOverriddenLineStyle(LineStyle lineStyle, EntityLayerManager layerManager);

		/// <summary>
		/// Unlike getFigureByOverriddenLineStyle, this matches by line style without looking at
		/// overrides.
		/// </summary>
		FigureUV getFigureByLineStyle(LineStyle lineStyle, EntityLayerManager layerManager);

		/// <summary>
		/// Figure carrying sweep signatures for the given sketch ID.
		/// </summary>
		FigureUV getFigureWithSweepSignitures(int sketchID);

		Sequence getLineStyles(EntityLayerManager layerManager);

		/// <summary>
		/// The set restricts the result to line styles used by the given view definition
		/// primitives.
		/// </summary>
		Sequence getLineStyles(EntityLayerManager layerManager, HashSet viewDefinitionPrimitives);

		/**
		 * Returns all line styles including those set by an override on sketch object(s)
		 * @return LineStyle[]
		 */
		Sequence getOverriddenLineStyles(EntityLayerManager layerManager);

		/**
		 * Returns all primitives for the entire Block Definition
		 * @return
		 */
		Sequence getPrimitives();

		/// <summary>
		/// Hit test within a tolerance around the point; it may find nothing.
		/// </summary>
		IBlockPrimitive locate(PointUV locatePoint, double tolerance);

		/// <summary>
		/// Like locate, but searches by distance rather than by tolerance.
		/// </summary>
		IBlockPrimitive locateWithinDistance(PointUV locatePoint, double withinDistance);

		IReferencePointUV locateReferencePoint(PointUV locatePoint, double tolerance);

		Sequence Annotations { get; }

		/// <summary>
		/// Annotation holders kept in a JGL HashMap.
		/// </summary>
		HashMap AnnotationHolders { get; }

		Sequence TaggedFieldDefinitions { get; }

		/// <summary>
		/// Looks up a tagged field definition by its tag.
		/// </summary>
		ITaggedFieldDefinition getTaggedFieldDefinition(string tag);

		Sequence getTaggedFieldInstances();

		/// <summary>
		/// The extents depend on the scale passed in.
		/// </summary>
		ExtentUV getTaggedFieldDefinitionExtents(double adjustedScale);

		Sequence getDimensions();

		Sequence getGappedDimensions();

		/// <summary>
		/// Only dimensions visible for the clipper set and scale.
		/// </summary>
		Sequence getDimensions(Sequence clipperSet, double paperSpaceScale);

		/// <summary>
		/// Next free ordinate dimension group ID, used when starting a new group.
		/// </summary>
		Int32 NextAvailableOrdinateDimensionGroupID { get;}
		/// <summary>
		/// Next free position in the gap calculation order for dimensions.
		/// </summary>
		Int32 NextAvailableDimensionGapCalculationOrder { get; }

		/// <summary>
		/// Returns the base dimension of an ordinate group, either the alignment base or the
		/// ordinate base.
		/// </summary>
		IBlockDimension getBaseAlignmentOrdinateDimensionForID(int ordinateGroupID);
		IBlockDimension getBaseOrdinateDimensionForID(int ordinateGroupID);
		/// <summary>
		/// By default the seed's group includes the unaligned dimensions.
		/// </summary>
		List<OrdinateDimensionUV> getOrdinateDimensionGroup(OrdinateDimensionUV seedDim, bool includeSeedDim, bool includeUnAlignedDims = true);

		/// <summary>
		/// Resets the primitive ID counter, which changes the IDs given out afterwards.
		/// </summary>
		void resetPrimitiveId();

		bool hasNodePrimitiveForRefPoint(IReferencePointUV referencePoint);

		/// <summary>
		/// Primitives attached at the given end point of a primitive.
		/// </summary>
		Sequence findAttachedPrimitives(IBlockPrimitive blockPrimitive, PointUV figureEndPt);

		/**
		 * Performs a real-time streamflow of everything that is attached 
		 * to the seed primitive by traversing the constraint map.
		 * @param seedPrimitive
		 * @param bIncludeSeed
		 * @return LineUV or ArcUV
		 */
		Sequence getChainedPrimitives(IBlockPrimitive seedPrimitive, bool bIncludeSeed);

		/// <summary>
		/// Tells whether two primitives meet tangentially.
		/// </summary>
		bool arePrimitivesTangential(IBlockPrimitive primitive1, IBlockPrimitive primitive2);

		/// <summary>
		/// Helper primitives are left out unless includeHelperPrimitives is set.
		/// </summary>
		Sequence getAttachedPrimitives(IBlockPrimitive seedPrimitive, bool includeHelperPrimitives = false);

		/// <summary>
		/// Builds the reverse mapping from the map that getRefFigToPrimitiveMap returns.
		/// </summary>
		Dictionary<OwnedValue, IReferenceFigureUV> constructOwnedValueToRefFigureMap(HashMap refFigToPrimitiveMap);

		/**
		* Creates a Hashmap where the key is the reference figure associated with the IBlockPrimitive
		* @return
		*/
		HashMap getRefFigToPrimitiveMap();
	}
}
