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
	/// Editing session for a block definition with replicated, collaborative edits, constraints and
	/// dimensions.
	/// </summary>
	public interface IBlockDefinitionSession : com.renvonix.utils.IStandardEditHandler, com.renvonix.utils.IStandardChangeHandler, IRemoteObservable, IRemote, IBlockDefinitionSessionReplicated, com.renvonix.net.collaboration.IReplicatedMethods, IModifyDimensionSession
	{
		/// <summary>
		/// Workspace that the session edits.
		/// </summary>
		IBlockWorkspace Workspace { get; }

		Sequence Constraints { get; }

		/// <summary>
		/// This method calculates the constraint processing balance.
		/// </summary>
		int ConstraintBalance { get; }

		/// <summary>
		/// Factor that converts session units into model units, selected by ModelUnitsIndex.
		/// </summary>
		double ModelUnitConversionFactor
		{
			get;
		}

		int ModelUnitsIndex
		{
			get;
		}

		Sequence ReferencePoints
		{
			get;
		}

		/// <summary>
		/// Transform of the session sketch into 3D.
		/// </summary>
		TransformXYZ Transform
		{
			get;
		}

		/// <summary>
		/// A BlockConstraintException is thrown if checkConstraint
		/// does not refuse to add constraint.  For now this is a wrapper around
		/// the checkConstraint(ConstraintEngine) that passes in a ConstraintEngine that
		/// we can make this semantics change easily.
		/// </summary>
		int addConstraint(Int32 type, Sequence items, Sequence helpPoints, Boolean fixHelpParam, Boolean checkFirst);

		/// <summary>
		/// Tells whether the session's current state allows an autosave.
		/// </summary>
		Boolean canAutosave();

		/// <summary>
		/// Adds dimensions automatically, using one measurement format for each dimension kind.
		/// </summary>
		void addAutoDimensions(Sequence items, MeasurementFormat distanceFormat, MeasurementFormat angularFormat, MeasurementFormat radialFormat, MeasurementFormat diametricFormat);

		/**
		 * Returns true if the angle constraint can be created
		 * @return
		 */
		bool canConstrainAngle(IReferenceAxisUV refStart, IReferenceAxisUV refEnd);

		/// <summary>
		/// The direction gives the axis along which the distance is measured.
		/// </summary>
		bool canConstrainDistance(IReferenceFigureUV refStart, IReferenceFigureUV refEnd, VectorUV direction);

		bool canConstrainRadius(IReferenceCircleUV refCircle);


		/**
		 * This method should only be called on a replicated session after
		 * we have received the exclusive right to edit the block definition.
		 * Once we hold the exclusive right we should not run into problems
		 * when adding the constraint to the session.
		 *
		 * @return
		 */
		bool checkBlockRelations(Int32 type, Sequence items, Sequence helpPoints = null);

		/// <summary>
		/// Cancel throws away the session edits, and commit applies them to the definition.
		/// </summary>
		void cancel();

		/// <summary>
		/// Pass keepEmptySketch so a definition with nothing in it is still kept.
		/// </summary>
		void commit(bool keepEmptySketch);

		void commit();

		void clearAllContents();

		/// <summary>
		/// Closes open ends in the sketch by joining ones that do not meet.
		/// </summary>
		void connectAllDisjointEnds();

		/// <summary>
		/// Evaluates the minimum definition of the sketch.
		/// </summary>
		void evaluateMinimumDefinition();

		IBlockDefinition Definition { get; }

		Sequence findConstraints();

		Sequence findConstraints(IReferenceFigureUV figureA);

		Sequence findConstraints(IReferenceFigureUV refA, IReferenceFigureUV refB);

		/// <summary>
		/// Constraints that link the primitive to figures outside the block.
		/// </summary>
		Sequence findExternalConstraints(IPrimitive primitive);

		Sequence findExternalConstraints(IReferenceFigureUV figure);

		/**
		 * Finds all primitives that are related to an individual reference figure.
		 * To find all related primitives use findAllPrimitivesRelatedTo
		 * @param referenceFigure
		 * @return
		 */
		Sequence findPrimitivesRelatedTo(IReferenceFigureUV referenceFigure);

		/**
		 * Locates the IPrimitive which is tied to the remote object.
		 * @param remote
		 * @return primitive
		 */
		IBlockPrimitive findPrimitiveForObject(IRemote context, IRemote source, Boolean display, Boolean rememberAssociation, Boolean isHelper);

		/**
		 * @deprecated
		 * @param refPoint
		 * @return
		 */
		IBlockPrimitive findNodePrimitive(IReferencePointUV refPoint);

		/**
		 * 
		 * @param referenceFigure
		 * @param allRelatedPrimitives
		 * @param referenceFiguresChecked
		 * @param checkRelatedDecoratorPrimitives
		 */
		void findAllPrimitivesRelatedTo(IReferenceFigureUV referenceFigure, HashSet allRelatedPrimitives, HashSet referenceFiguresChecked, bool checkRelatedDecoratorPrimitives
		);

		/// <summary>
		/// Returns a constrained decorator primitive at the picked point; createOnlyCenterNode
		/// limits it to a centre node.
		/// </summary>
		IDecoratorPrimitive getConstrainedDecoratorPrimitive(IDecoratorPrimitive primitive, PointUV pickedPoint, Sequence clipperSet, bool createOnlyCenterNode);

		/// <summary>
		/// Returns the overall status as an int code; the overload that takes a figure returns a
		/// string.
		/// </summary>
		int getGeometryStatus(bool bDebug = false);

		string getGeometryStatus(IReferenceFigureUV figure);

		/// <summary>
		/// Without arguments this returns the session-wide parameter session; the overload returns
		/// the one for the given dimension.
		/// </summary>
		IEngineeringSession getParameterSession();

		IEngineeringSession getParameterSession(IBlockDimension dimension);

		/// <summary>
		/// Reference point at the given point.
		/// </summary>
		IReferencePointUV getReferencePoint(PointUV point);

		/// <summary>
		/// Tells whether the display primitive at this index has changed.
		/// </summary>
		bool hasDisplayPrimitiveChanged(int index);

		bool hasEqualSizeConstraint(IBlockPrimitive blockPrimitive);

		bool hasMidPointConstraint(IBlockPrimitive blockPrimitive);

		/// <summary>
		/// This object provides the context (e.g. design file vs. sketch) that
		/// is used when we need to push a dependency onto a Member or a ProxyMember.
		/// </summary>
		IBlockPrimitive newPrimitiveForObject(IRemote context, IRemote source, Nullable<Boolean> display, Boolean rememberAssociation, Boolean excludeReferenceFigures, bool isHelper);
		/// <summary>
		/// The fuller overload adds the source view and the member Guid, and can create a
		/// dimensionable primitive when possible.
		/// </summary>
		IBlockPrimitive newPrimitiveForObject(IRemote context, IRemote source, IRemote sourceView, com.renvonix.utils.Guid sourceMemberGuid, Nullable<Boolean> display, Boolean rememberAssociation, Boolean excludeReferenceFigures, bool isHelper, bool createDimensionablePrimitiveIfPossible= false);

		/// <summary>
		/// Reference axis given either by two points or by an AxisUV.
		/// </summary>
		IReferenceAxisUV newReferenceAxis(PointUV start, PointUV end);

		IReferenceAxisUV newReferenceAxis(AxisUV axis);

		IReferencePointUV newReferencePoint(PointUV point);

		/**
		 * This method was store in Sketch2D has been moved to the implementation
		 * of IBlockDefinitionSession.  It will eventually
		 * go away when the interface goes away.
		 */
		ISerializedWorkspace newSerializedWorkspace();

		/// <summary>
		/// Serialises the given primitives, fields, instances and layers around the anchor point to
		/// make a custom symbol.
		/// </summary>
		ISerializedWorkspace newSerializedWorkspaceForCustomSymbol(Container primitives, Sequence taggedFieldDefinitions, Sequence blockInstances, PointUV anchorPt, HashSet entityLayers);

		/// <summary>
		/// If a block definition is edited directly the clones are updated
		/// </summary>
		void updateDependentAnnotations(Sequence associativeEntityHolders);

		/// <summary>
		/// Changes layer properties using the values in the map.
		/// </summary>
		void changeLayerProperties(HashMap layerPropertiesMap);

		/// <summary>
		/// The Sequence contains IReferencePoints.
		/// </summary>
		Sequence NodeReferencePoints
		{
			get;
		}

		/// <summary>
		/// These switches turn the display of degree-of-freedom callouts and colouring on or off.
		/// </summary>
		void setShowDOFCallouts(bool showDOFCallouts);

		void setShowDOFColor(bool showDOFColor);

		/// <summary>
		/// Fixed vertical and horizontal reference axes of the system that constraints can use.
		/// </summary>
		IReferenceAxisUV SystemVerticalReferenceAxis
		{
			get;
		}

		IReferenceAxisUV SystemHorizontalReferenceAxis
		{
			get;
		}
	}
}
