/*
 * Declares the operations a replicated session offers for editing a block definition's 2D sketch:
 * creating primitives, dimensions, constraints and block instances, changing them, and removing
 * them. Because it extends IReplicatedMethods, any implementer must satisfy that interface as
 * well. Each new* member returns a value typed as what it names: a primitive, a dimension, a
 * reference point, a block instance, a tagged field definition or a Sequence. Several groups of
 * members share state that no parameter carries, such as the change transaction, the definition
 * snapshot and the reference-figure transform. The interface itself imposes no call order within
 * those groups.
 */
using System;
using com.renvonix.net.collaboration;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.constraint;
using com.objectspace.jgl;
using com.renvonix.parametrics;

namespace com.renvonix.engineering
{
	public interface IBlockDefinitionSessionReplicated : IReplicatedMethods
	{
		 /// <summary>
		 /// Write-only and typed object, so any value compiles here and callers cannot read it back
		 /// through this interface.
		 /// </summary>
		 object AnnotationOwner { set; } 
		/// <summary>
		/// Takes the relation kind as an int, as deleteBlockRelations does with constraintType. The
		/// overload below adds helpPoints and fixHelpParam, and both overloads report their outcome
		/// as a bool.
		/// </summary>
		bool addBlockRelations( int type, Sequence items, bool checkFirst );
		bool addBlockRelations( int type, Sequence items, Sequence helpPoints, bool fixHelpParam, bool checkFirst );
		/// <summary>
		/// primitiveID is nullable, so null is a valid argument here and in addTextPrimitive.
		/// addAsGuidePrimitive, existingRefFigures and existingExternalConstraints also appear in
		/// addTextPrimitive, but existingDimensionsToRemove appears only here.
		/// </summary>
		void addBlockPattern( Standard2DShapePattern pattern, HashMap parameters, int? primitiveID, bool addAsGuidePrimitive, HashMap existingRefFigures, Sequence existingExternalConstraints, Sequence existingDimensionsToRemove );
		/// <summary>
		/// The text layout values arrive as parameter objects (IAngleParameter, IDoubleParameter)
		/// rather than plain doubles, while the location is a plain PointUV.
		/// </summary>
		void addTextPrimitive( PointUV textLocationPoint, IAngleParameter textAngleParam, IDoubleParameter lineSpacingParam, IDoubleParameter charHeightParam, IDoubleParameter pathStartAtPercentParam, IDoubleParameter characterSpacingParam, IDoubleParameter charPathOffsetParam, TextFigureUV textFigure, int? primitiveID, bool addAsGuidePrimitive, HashMap existingRefFigures, Sequence existingExternalConstraints, Sequence pathPrimitives, bool bConvertPathToGuide );
		void addChamfer( IBlockPrimitive primitive1, IBlockPrimitive primitive2, Sequence intersections, PointUV chamferPoint1, PointUV chamferPoint2, double distance, EntityHeaderProperties headerProperties );
		void addCircularArray( Sequence primitives, int number, AngleUV angle, PointUV centerPoint );
		void addDecoratorPrimitive( IDecoratorPrimitive decorator );
		void addExtension( IBlockPrimitive source, IBlockPrimitive target, PointUV attached, int indicator );
		/// <summary>
		/// Differs from addNextFillet only in where the radius comes from: this member takes an
		/// IDoubleParameter radius and a DimensionAnnotation, while addNextFillet takes
		/// previousCircle instead. Both return an IBlockPrimitive.
		/// </summary>
		IBlockPrimitive addFirstFillet( IBlockPrimitive primitive1, IBlockPrimitive primitive2, Sequence intersections, PointUV indicator1, PointUV indicator2, IDoubleParameter radius, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties );
		void addIntersection( IBlockPrimitive firstPrimitive, IBlockPrimitive secondPrimitive, PointUV intersectionPt, int firstPrimitiveIndicator, int secondPrimitiveIndicator );
		void addLinearArray( Sequence primitives, int firstPatternNo, int secondPatternNo, VectorUV firstDirVector, VectorUV secondDirUV );
		void addMirror( IBlockPrimitive axis, Sequence primitives );
		IBlockPrimitive addNextFillet( IBlockPrimitive primitive1, IBlockPrimitive primitive2, Sequence intersections, PointUV indicator1, PointUV indicator2, IReferenceCircleUV previousCircle, EntityHeaderProperties headerProperties );
		void addOffset( Sequence offsetFigures, EntityHeaderProperties headerProperties );
		IBlockPrimitive addPolygon( IReferencePointUV refPoint0, IReferencePointUV refPoint1, int sides, bool circumscribed, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		/// <summary>
		/// The three addRectangle overloads are told apart by how many reference points come before
		/// display: two here, four in the next one, and two plus refCenter in the third. The
		/// compiler therefore picks an overload by argument count alone.
		/// </summary>
		Sequence addRectangle( IReferencePointUV refPoint0, IReferencePointUV refPoint1, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		Sequence addRectangle( IReferencePointUV refPoint0, IReferencePointUV refPoint1, IReferencePointUV refPoint2, IReferencePointUV refPoint3, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		Sequence addRectangle( IReferencePointUV refPoint0, IReferencePointUV refPoint1, IReferencePointUV refCenter, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		/// <summary>
		/// Both slot members take a plain double radius rather than a parameter object, and both
		/// return a Sequence.
		/// </summary>
		Sequence addLinearSlot( IReferencePointUV refPoint0, IReferencePointUV refPoint1, double radius, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		Sequence addCenterPointArcCircularSlot( IReferencePointUV centerRefPoint, IReferencePointUV startRefPoint, IReferencePointUV endRefPoint, bool bIsRightHanded, double slotRadius, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		void addTrim( IBlockPrimitive source, Sequence intersections, Sequence indexes, Sequence parameters, PointUV indicator, int caseNumber );
		void buildPrimitiveReferenceFigures( Sequence primitives );
		void connectAdjacentEnds( IBlockPrimitive blockPrimitive, IBusyBodyContextObject busyBodyContextObj, bool updateOnlyReferenceNodes );
		void connectAdjacentPrimitives( Sequence primitives );
		/// <summary>
		/// cancelChangeTransaction, closeChangeTransaction and openChangeTransaction take no
		/// arguments. The transaction they act on must therefore be held by the implementing
		/// session rather than passed in.
		/// </summary>
		void cancelChangeTransaction();
		/// <summary>
		/// startReferenceFigureTransform receives the figure and a start point, and
		/// updateReferenceFigureTransform receives only a stop point. This member and
		/// stopReferenceFigureTransform receive nothing, so the figure being moved lives in session
		/// state between these calls.
		/// </summary>
		void cancelReferenceFigureTransform();
		void closeChangeTransaction();
		void connectDisjointEnds( Sequence primitives );
		/// <summary>
		/// Calling the one-argument overload above leaves checkForExternalConstraints unstated;
		/// this overload lets the caller set it.
		/// </summary>
		void connectDisjointEnds( Sequence primitives, bool checkForExternalConstraints );
		void convertBlockPrimitives( Sequence selectedElements, int conversionType );
		/// <summary>
		/// Leaving out bRecordChanges passes true.
		/// </summary>
		void deleteBlockRelations( int constraintType, Sequence items, bool bRecordChanges = true );
		void explodeBlock( IBlockInstance blockInstance );
		void fixReferenceFigure( IReferenceFigureUV refFigure );
		void makeDimensionDriven( IBlockDimension dimension, bool makeReferenceParameter, bool insertReferenceDimensionsWithParenthesis );
		void modifyBlockInstance( IBlockInstance blockInstance, double xScale, double yScale, AngleUV rotationAngle, Sequence taggedFieldInstances, bool retainSourceDefinitionLayers );
		void modifyBlockInstancePositionPoint( IBlockInstance blockInstance, PointUV newPositionPoint );
		/// <summary>
		/// Addresses the curve by an int control-point index. The curve-point and slope editors
		/// below address it by a double curve parameter instead.
		/// </summary>
		bool modifyBSplineControlPoint( IBlockPrimitive bsplinePrimitive, int controlPointIndex, PointUV newPoint );
		bool modifyBSplineCurvePoint( IBlockPrimitive bsplinePrimitive, double curveParameter, PointUV newPoint );
		bool modifyBSplineSlope( IBlockPrimitive bsplinePrimitive, double curveParameter, VectorUV slopeVector );
		bool insertBSplineKnots( IBlockPrimitive bsplinePrimitive, double[] knots, int[] multiplicities );
		bool insertBSplineInterpolationRefPoint( IBlockPrimitive bsplinePrimitive, IReferencePointUV insertedRefPoint, double insertedParameter );
		/// <summary>
		/// Unlike the other B-spline editors, which return bool, this one returns an int.
		/// </summary>
		int removeBSplineRedundantKnots( IBlockPrimitive bsplinePrimitive );
		void modifyHeaderProperties( Container collection, EntityHeaderPropertiesDelta headerPropertiesDelta );
		/// <summary>
		/// Carries both the old and the new text point and dimension-line angle, so both states
		/// travel with the call. ordinateDimToOldTextPointMap holds an old text point for each
		/// ordinate dimension it lists.
		/// </summary>
		void modifyDimensionTextPoint( IBlockDimension dimension, PointUV oldTextPoint, AngleUV oldDimensionLineAngle, PointUV newTextPoint, AngleUV newDimensionLineAngle, System.Collections.Generic.Dictionary<OrdinateDimensionUV,PointUV> ordinateDimToOldTextPointMap, bool forDrawings );
		/// <summary>
		/// The pre-drag and post-drag data travel as two string-keyed dictionaries, and pointID
		/// selects the dragged point.
		/// </summary>
		void modifyDimensionDragPoint( IBlockDimension blockDimension, DimensionConstants.DragPointID pointID, System.Collections.Generic.Dictionary<String,Object> preDragDimensionChangeDataMap, System.Collections.Generic.Dictionary<String,Object> postDragDimensionChangeDataMap, bool forDrawings );
		int modifyDimensionValue( IBlockDimension dimension, Object value );
		/// <summary>
		/// eScaleOnFirstCondition and scaleCenterPos are passed by ref, so the implementation can
		/// hand changed values back to the caller. Both overloads return an int.
		/// </summary>
		int modifyDimensionValue( IBlockDimension targetDimension, Object newValueObj, ref ScaleOnFirstDimensionCondition eScaleOnFirstCondition, ref PointUV scaleCenterPos );
		/// <summary>
		/// A six-argument call binds here, because the next overload needs eight arguments and
		/// declares no defaults.
		/// </summary>
		IBlockDimension newAngularDimension( AngularDimensionUV dimension, IReferenceAxisUV refStartAxis, IReferenceAxisUV refEndAxis, IReferencePointUV refStartPoint, IReferencePointUV refEndPoint, bool makeDriving );
		IBlockDimension newAngularDimension( AngularDimensionUV dimension, IReferenceAxisUV refStartAxis, IReferenceAxisUV refEndAxis, IReferencePointUV refStartPoint, IReferencePointUV refEndPoint, bool makeDriving, bool bRetainPropertiesFromDimension, ObservationAdjective addAdjective );
		IBlockInstance newBlockInstance( IBlockDefinition blockDefinition, PointUV targetPoint, double xScale, double yScale, AngleUV rotationAngle, Sequence taggedFieldInstances, bool retainSourceDefinitionLayers, HashSet entityLayers, EntityHeaderProperties headerProperties );
		IBlockPrimitive newBSplinePrimitive( BSplineCurveUV curve, IReferencePointUV refStartPoint, IReferencePointUV refEndPoint, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		IBlockPrimitive newBSplinePrimitiveThruRefererncePoints( BSplineCurveUV curve, Sequence refPoints, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		IBlockPrimitive newCirclePrimitive( IReferencePointUV refCenter, double radius, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		IBlockPrimitive newCircularArcPrimitive( IReferencePointUV refCenter, IReferencePointUV refStart, IReferencePointUV refEnd, bool rightHandRule, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		/// <summary>
		/// A four-argument call binds here rather than to the next overload. C# prefers the
		/// candidate that needs no default values filled in, so the next overload is reached only
		/// when bRetainPropertiesFromDimension or addAdjective is passed.
		/// </summary>
		IBlockDimension newCircularDimension( CircularDimensionUV dimension,  IReferenceCircleUV refCircle, IReferencePointUV refCenter, bool makeDriving );
		IBlockDimension newCircularDimension( CircularDimensionUV dimension,  IReferenceCircleUV refCircle, IReferencePointUV refCenter, bool makeDriving, bool bRetainPropertiesFromDimension = false, ObservationAdjective addAdjective = null );
		IReferencePointUV newCoincidentPoint( IReferenceFigureUV refFigure1, IReferenceFigureUV refFigure2, PointUV point, bool leaveConstrained );
		Sequence newCopyPrimitives( Sequence originalPrimitives, bool maintainHorizontalAndVerticalConstraints, bool maintainFixedConstraints );
		IBlockPrimitive newEllipsePrimitive( IReferencePointUV refCenter, IReferencePointUV refMajorRadius, IReferencePointUV refMinorRadius, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		IBlockPrimitive newEllipticalArcPrimitive( IReferencePointUV refCenter, IReferencePointUV refMajorRadius, IReferencePointUV refMinorRadius, IReferencePointUV refStart, IReferencePointUV refEnd, bool rightHandRule, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		IBlockPrimitive newLinePrimitive( IReferencePointUV refStart, IReferencePointUV refEnd, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		/// <summary>
		/// A five-argument call binds to the previous overload. This one needs six, because
		/// addHorzVertConstraint sits before headerProperties, and isHelper defaults to false.
		/// </summary>
		IBlockPrimitive newLinePrimitive( IReferencePointUV refStart, IReferencePointUV refEnd, bool display, bool isFixed, bool addHorzVertConstraint, EntityHeaderProperties headerProperties, bool isHelper = false );
		Sequence newLinePrimitiveSequence( Sequence refPoints, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		/// <summary>
		/// The four newCartesianDimension overloads differ in whether an IDoubleParameter comes
		/// right after dimension. Without it they take six or seven arguments (addedWithSketch).
		/// With it, a seven-argument call picks the overload that has no defaults, for the same
		/// reason given for newCircularDimension.
		/// </summary>
		IBlockDimension newCartesianDimension( CartesianDimensionUV dimension, IReferenceFigureUV refStartFigure, IReferenceFigureUV refEndFigure, IReferencePointUV refStartPoint, IReferencePointUV refEndPoint, bool makeDriving );
		IBlockDimension newCartesianDimension( CartesianDimensionUV dimension, IReferenceFigureUV refStartFigure, IReferenceFigureUV refEndFigure, IReferencePointUV refStartPoint, IReferencePointUV refEndPoint, bool makeDriving, bool addedWithSketch );
		IBlockDimension newCartesianDimension( CartesianDimensionUV dimension, IDoubleParameter parameter, IReferenceFigureUV refStartFigure, IReferenceFigureUV refEndFigure, IReferencePointUV refStartPoint, IReferencePointUV refEndPoint, bool makeDriving );
		IBlockDimension newCartesianDimension( CartesianDimensionUV dimension, IDoubleParameter parameter, IReferenceFigureUV refStartFigure, IReferenceFigureUV refEndFigure, IReferencePointUV refStartPoint, IReferencePointUV refEndPoint, bool makeDriving, bool bRetainPropertiesFromDimension = false, ObservationAdjective addAdjective = null );
		IBlockDimension newCartesianDimensionBetweenConcentricArcs( CartesianDimensionUV dimension, IReferenceCircleUV firtRefCircle, IReferenceCircleUV secondRefCircle, PointUV firstPickedPoint );
		IBlockDimension newChamferDimension( ChamferDimensionUV chamferDimensionUV, IReferencePointUV refStartPoint, IReferencePointUV refEndPoint, IReferenceAxisUV refFirstAxis, IReferenceAxisUV refSecondAxis );
		IReferencePointUV newMidpoint( IBlockPrimitive blockPrimitive, bool leaveConstrained );
		IBlockPrimitive newNodePrimitive( IReferencePointUV refNode, bool display, bool isFixed );
		/// <summary>
		/// Takes a Sequence of reference nodes and returns a Sequence, where the overload above
		/// maps one node to one primitive.
		/// </summary>
		Sequence newNodePrimitive( Sequence refNodes, bool display, bool isFixed );
		IBlockPrimitive newPolyLinePrimitive( Sequence refPoints, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		IBlockPrimitive newPrimitive( FigureUV figure, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		/// <summary>
		/// Matches the overload above plus addEndPointConstraints. The two are told apart by the
		/// bool that sits before headerProperties.
		/// </summary>
		IBlockPrimitive newPrimitive( FigureUV figure, bool display, bool isFixed, bool addEndPointConstraints, EntityHeaderProperties headerProperties );
		IBlockPrimitive newSplinePrimitive( Sequence refPoints, bool display, bool isFixed, EntityHeaderProperties headerProperties );
		ITaggedFieldDefinition newTaggedFieldDefinition( bool isPreset, String defaultValue, PointUV positionPoint, String prompt, String tag,String designTag, int designTagType, TextBundle textBundle, AngleUV rotationAngle, EntityHeaderProperties headerProperties );
		void changeTaggedFieldDefinition( ITaggedFieldDefinition definition, bool isPreset, String defaultValue, PointUV positionPoint, String prompt, String tag, String designTag, int designTagType, TextBundle textBundle, AngleUV rotationAngle );
		void openChangeTransaction();
		void pasteObject( Object obj, bool pasteWithinSameWorkspace );
		/// <summary>
		/// pasteWithinSameWorkspace is nullable here but a plain bool in pasteObject, so only this
		/// member can receive null for it. The returned reference point is typed like clickedPoint.
		/// </summary>
		IReferencePointUV pasteSketch( IBlockClipboardWorkspace blockClipboardWorkspace, TransformUV transform, IReferencePointUV clickedPoint, int baseObjectIndex, bool? pasteWithinSameWorkspace, double conversionFactor );
		void removeConstraint( IConstraintUV constraint );
		void removePrimitives( Container primitives, bool removeDimensions, bool notifyObservers );
		/// <summary>
		/// Extends the overload above with removeDimensionConstraints and an affectedDimensions
		/// Sequence. Both overloads take the primitives as a Container rather than a Sequence.
		/// </summary>
		void removePrimitives( Container primitives, bool removeDimensions, bool removeDimensionConstraints, Sequence affectedDimensions, bool notifyObservers );
		void makeParameterForDrivenDimension( IBlockDimension dimension, String parameterName );
		/// <summary>
		/// Boolean and bool name the same System.Boolean type, so rememberAssociation takes
		/// ordinary bool arguments.
		/// </summary>
		void setPrimitiveSource( IBlockPrimitive primitive, Object source, Boolean rememberAssociation, bool isHelper );
		void setReferencePoint( IReferencePointUV refPoint, PointUV point );
		/// <summary>
		/// This member and stopRecordingDefinitionSnapshot take no arguments, so any snapshot they
		/// record stays with the session.
		/// </summary>
		void startRecordingDefinitionSnapshot();
		void stopRecordingDefinitionSnapshot();
		void startReferenceFigureTransform( IReferenceFigureUV refFigure, PointUV startPoint );
		void stopReferenceFigureTransform();
		bool switchBlockReferenceFigure( IBlockPrimitive primitive, IReferenceFigureUV oldFigure, IReferenceFigureUV newFigure );
		/// <summary>
		/// Both transform members return bool. The translation variant adds flags that limit the
		/// drag to text, to annotations or to the shoulder end.
		/// </summary>
		bool transformPrimitivesGeneral( Sequence primitives, TransformUV transform );
		bool transformPrimitivesTranslation( Sequence primitives, TransformUV transform, bool isDraggingTextOnly, bool isDraggingAnnotationOnly, bool transformOnlyShoulderEnd );
		void undoEvaluation( int undoMode );
		void unfixReferenceFigure( IReferenceFigureUV refFigure );
		void updateReferenceFigureTransform( PointUV stopPoint );
	}
}
