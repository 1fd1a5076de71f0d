/*
 * Carries twelve thread-drawing settings as public fields between a Profile and the drawing code.
 * The static members work on a Profile directly: PrototypeDefaults writes every default, while
 * migrateToV11 and migrateToV15 add only the keys a profile lacks. An instance starts from the
 * defaults, initialize overwrites its fields from a Profile, and Clone copies them. Each equal
 * method compares just the subset of fields that one kind of thread figure uses: external or
 * internal, and axial, end or radial.
 */
using com.renvonix.engineering;
using com.renvonix.utils;

using System;

namespace com.renvonix.drawing
{
    /// <summary>
    /// ThreadRepresentationOptions
    /// </summary>

    public class ThreadRepresentationOptions : OptionsStructure, System.ICloneable
    {
        /// <summary>
        /// Write-only static property: assigning a Profile stores all twelve defaults into it.
        /// Unlike the migrations, it does not first check whether a key already holds a value.
        /// </summary>
        static public Profile PrototypeDefaults
        {
            set
            {
                value.setValue(ThreadRepresentationConstants.EXT_MINOR_DIA_RADIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_EXT_MINOR_DIA_RADIAL_LAYER_ID);
                value.setValue(ThreadRepresentationConstants.EXT_MINOR_DIA_AXIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_EXT_MINOR_DIA_AXIAL_LAYER_ID);
                value.setValue(ThreadRepresentationConstants.EXT_THREAD_END_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_EXT_THREAD_END_LAYER_ID);
                value.setValue(ThreadRepresentationConstants.EXT_RUNOUT_VISIBLE_KEY, ThreadRepresentationConstants.DEFAULT_EXT_RUNOUT_VISIBLE);
                value.setValue(ThreadRepresentationConstants.EXT_START_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_EXT_START_ANGLE);
                value.setValue(ThreadRepresentationConstants.EXT_EMPTY_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_EXT_EMPTY_ANGLE);
                value.setValue(ThreadRepresentationConstants.INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID);
                value.setValue(ThreadRepresentationConstants.INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID);
                value.setValue(ThreadRepresentationConstants.INT_FRONT_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_INT_FRONT_SIDE_MINOR_DIA_RADIAL_LAYER_ID);
                // The front-side internal keys are written here too, so a profile filled through
                // this setter already holds every key that both migrations check for.
                value.setValue(ThreadRepresentationConstants.INT_FRONT_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_INT_FRONT_SIDE_MINOR_DIA_AXIAL_LAYER_ID);
                value.setValue(ThreadRepresentationConstants.INT_START_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_INT_START_ANGLE);
                value.setValue(ThreadRepresentationConstants.INT_EMPTY_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_INT_EMPTY_ANGLE);
            }
        }

        /// <summary>
        /// Adds each external key, plus the internal back-side layer and angle keys, that the
        /// profile lacks, and leaves present values untouched. The two front-side internal layer
        /// keys are left to migrateToV15.
        /// </summary>
        static public void migrateToV11(Profile inputProfile)
        {
            bool useThreeQuarterCircleView = false;
            // The old three-quarter circle flag decides which angle defaults are written. A
            // missing value counts as false, and a stored value that is not a boxed bool makes the
            // cast throw.
            object tempVal = inputProfile.getValue("Use Three Quarter Circle View");
            if (tempVal != null)
            {
                useThreeQuarterCircleView = (bool)tempVal;
            }

            // Each key is checked on its own, so a partly filled profile gains only what it is
            // missing.
            if (inputProfile.getValue(ThreadRepresentationConstants.EXT_MINOR_DIA_RADIAL_LAYER_ID_KEY) == null)
                inputProfile.setValue(ThreadRepresentationConstants.EXT_MINOR_DIA_RADIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_EXT_MINOR_DIA_RADIAL_LAYER_ID);
            if (inputProfile.getValue(ThreadRepresentationConstants.EXT_MINOR_DIA_AXIAL_LAYER_ID_KEY) == null)
                inputProfile.setValue(ThreadRepresentationConstants.EXT_MINOR_DIA_AXIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_EXT_MINOR_DIA_AXIAL_LAYER_ID);
            if (inputProfile.getValue(ThreadRepresentationConstants.EXT_THREAD_END_LAYER_ID_KEY) == null)
                inputProfile.setValue(ThreadRepresentationConstants.EXT_THREAD_END_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_EXT_THREAD_END_LAYER_ID);
            if (inputProfile.getValue(ThreadRepresentationConstants.EXT_RUNOUT_VISIBLE_KEY) == null)
                inputProfile.setValue(ThreadRepresentationConstants.EXT_RUNOUT_VISIBLE_KEY, ThreadRepresentationConstants.DEFAULT_EXT_RUNOUT_VISIBLE);
            if (inputProfile.getValue(ThreadRepresentationConstants.EXT_START_ANGLE_KEY) == null)
            {
                // Example: with the flag set, a profile without this key gets 5.0 as its start
                // angle, and 80.0 as its empty angle below; without the flag, both get 0.
                if (useThreeQuarterCircleView)
                    inputProfile.setValue(ThreadRepresentationConstants.EXT_START_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_LEGACY_START_ANGLE);
                else
                    inputProfile.setValue(ThreadRepresentationConstants.EXT_START_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_EXT_START_ANGLE);
            }
            // The empty angle follows the same flag rule as the start angle just above.
            if (inputProfile.getValue(ThreadRepresentationConstants.EXT_EMPTY_ANGLE_KEY) == null)
            {
                if (useThreeQuarterCircleView)
                    inputProfile.setValue(ThreadRepresentationConstants.EXT_EMPTY_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_LEGACY_EMPTY_ANGLE);
                else
                    inputProfile.setValue(ThreadRepresentationConstants.EXT_EMPTY_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_EXT_EMPTY_ANGLE);
            }
            if (inputProfile.getValue(ThreadRepresentationConstants.INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY) == null)
                inputProfile.setValue(ThreadRepresentationConstants.INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID);
            if (inputProfile.getValue(ThreadRepresentationConstants.INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY) == null)
                inputProfile.setValue(ThreadRepresentationConstants.INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID);
            // The internal angles repeat the external rule, so one flag gives both sides the same
            // legacy or zero defaults.
            if (inputProfile.getValue(ThreadRepresentationConstants.INT_START_ANGLE_KEY) == null)
            {
                if (useThreeQuarterCircleView)
                    inputProfile.setValue(ThreadRepresentationConstants.INT_START_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_LEGACY_START_ANGLE);
                else
                    inputProfile.setValue(ThreadRepresentationConstants.INT_START_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_INT_START_ANGLE);
            }
            if (inputProfile.getValue(ThreadRepresentationConstants.INT_EMPTY_ANGLE_KEY) == null)
            {
                if (useThreeQuarterCircleView)
                    inputProfile.setValue(ThreadRepresentationConstants.INT_EMPTY_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_LEGACY_EMPTY_ANGLE);
                else
                    inputProfile.setValue(ThreadRepresentationConstants.INT_EMPTY_ANGLE_KEY, ThreadRepresentationConstants.DEFAULT_INT_EMPTY_ANGLE);
            }
        }

        /// <summary>
        /// Adds only the two internal front-side layer keys, each only when absent.
        /// </summary>
        static public void migrateToV15(Profile inputProfile)
        {
            // Both front-side defaults are 0, unlike the back-side ones, which are 2.
            if (inputProfile.getValue(ThreadRepresentationConstants.INT_FRONT_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY) == null)
                inputProfile.setValue(ThreadRepresentationConstants.INT_FRONT_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_INT_FRONT_SIDE_MINOR_DIA_RADIAL_LAYER_ID);
            if (inputProfile.getValue(ThreadRepresentationConstants.INT_FRONT_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY) == null)
                inputProfile.setValue(ThreadRepresentationConstants.INT_FRONT_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY, ThreadRepresentationConstants.DEFAULT_INT_FRONT_SIDE_MINOR_DIA_AXIAL_LAYER_ID);
        }

        /// <summary>
        /// Fields without an initializer start at 0 or 0.0, which matches their DEFAULT_ constants.
        /// A new instance therefore holds the same values that PrototypeDefaults writes.
        /// </summary>
        public int externalMinorDiaRadialLayerID = ThreadRepresentationConstants.DEFAULT_EXT_MINOR_DIA_RADIAL_LAYER_ID;
        public int externalMinorDiaAxialLayerID = ThreadRepresentationConstants.DEFAULT_EXT_MINOR_DIA_AXIAL_LAYER_ID;
        public int externalThreadEndLayerID;
        public bool externalRunoutVisible = ThreadRepresentationConstants.DEFAULT_EXT_RUNOUT_VISIBLE;
        public double externalStartAngle;
        public double externalEmptyAngle;
        public int internalBSMinorDiaRadialLayerID = ThreadRepresentationConstants.DEFAULT_INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID;
        public int internalBSMinorDiaAxialLayerID = ThreadRepresentationConstants.DEFAULT_INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID;
        public int internalFSMinorDiaRadialLayerID;
        public int internalFSMinorDiaAxialLayerID;
        public double internalStartAngle;
        public double internalEmptyAngle;

        /// <summary>
        /// Copies only the twelve fields declared in this class into a new instance. Whatever
        /// OptionsStructure itself holds comes from the new instance's construction, not from this
        /// one.
        /// </summary>
        public override Object Clone()
        {
            // The object initializer runs after the parameterless constructor, so the field
            // initializers apply first and are then overwritten by these copies.
            Object obj = new ThreadRepresentationOptions
            {
                externalMinorDiaRadialLayerID = this.externalMinorDiaRadialLayerID,
                externalMinorDiaAxialLayerID = this.externalMinorDiaAxialLayerID,
                externalThreadEndLayerID = this.externalThreadEndLayerID,
                externalRunoutVisible = this.externalRunoutVisible,
                externalStartAngle = this.externalStartAngle,
                externalEmptyAngle = this.externalEmptyAngle,
                internalBSMinorDiaRadialLayerID = this.internalBSMinorDiaRadialLayerID,
                internalBSMinorDiaAxialLayerID = this.internalBSMinorDiaAxialLayerID,
                internalFSMinorDiaRadialLayerID = this.internalFSMinorDiaRadialLayerID,
                internalFSMinorDiaAxialLayerID = this.internalFSMinorDiaAxialLayerID,
                internalStartAngle = this.internalStartAngle,
                internalEmptyAngle = this.internalEmptyAngle
            };

            return obj;
        }
        /// <summary>
        /// Compares only runout visibility and the external axial layer ID; angles and other layers
        /// make no difference here, and a null argument throws NullReferenceException.
        /// </summary>
        public virtual bool equalExternalAxialThread(ThreadRepresentationOptions that)
        {
            if (this.externalRunoutVisible != that.externalRunoutVisible)
            {
                return false;
            }

            if (this.externalMinorDiaAxialLayerID != that.externalMinorDiaAxialLayerID)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Looks at the external thread-end layer ID alone.
        /// </summary>
        public virtual bool equalExternalAxialEndThread(ThreadRepresentationOptions that)
        {
            if (this.externalThreadEndLayerID != that.externalThreadEndLayerID)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The angles are compared with exact double equality, so values that differ only by
        /// rounding count as different.
        /// </summary>
        public virtual bool equalExternalRadialThread(ThreadRepresentationOptions that)
        {
            if (this.externalStartAngle != that.externalStartAngle)
            {
                return false;
            }

            if (this.externalEmptyAngle != that.externalEmptyAngle)
            {
                return false;
            }

            if (this.externalMinorDiaRadialLayerID != that.externalMinorDiaRadialLayerID)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// True only when both the back-side and front-side axial layer IDs match.
        /// </summary>
        public virtual bool equalInternalAxialThread(ThreadRepresentationOptions that)
        {
            return ((this.internalBSMinorDiaAxialLayerID == that.internalBSMinorDiaAxialLayerID) && (this.internalFSMinorDiaAxialLayerID == that.internalFSMinorDiaAxialLayerID));
        }
        /// <summary>
        /// Returns false at the first of four fields that differ: internal start angle, empty
        /// angle, back-side radial layer, then front-side radial layer.
        /// </summary>
        public virtual bool equalInternalRadialThread(ThreadRepresentationOptions that)
        {
            if (this.internalStartAngle != that.internalStartAngle)
            {
                return false;
            }
            if (this.internalEmptyAngle != that.internalEmptyAngle)
            {
                return false;
            }
            if (this.internalBSMinorDiaRadialLayerID != that.internalBSMinorDiaRadialLayerID)
            {
                return false;
            }
            if (this.internalFSMinorDiaRadialLayerID != that.internalFSMinorDiaRadialLayerID)
            {
                return false;
            }

            return true;
        }
        public override void initialize(Profile properties)
        {
            // The reads run in declaration order inside one try block. An exception therefore
            // leaves earlier fields updated and later ones unchanged, and it is printed to the
            // console, logged through ApplicationContext and not rethrown.
            try
            {
                // Each call passes the field's present value along with its key. The helper
                // matches the field's type: Int for layer IDs, Boolean for runout visibility and
                // Double for angles.
                externalMinorDiaRadialLayerID = getWorkspacePropertyIntValue(properties, ThreadRepresentationConstants.EXT_MINOR_DIA_RADIAL_LAYER_ID_KEY, externalMinorDiaRadialLayerID);
                externalMinorDiaAxialLayerID = getWorkspacePropertyIntValue(properties, ThreadRepresentationConstants.EXT_MINOR_DIA_AXIAL_LAYER_ID_KEY, externalMinorDiaAxialLayerID);
                externalThreadEndLayerID = getWorkspacePropertyIntValue(properties, ThreadRepresentationConstants.EXT_THREAD_END_LAYER_ID_KEY, externalThreadEndLayerID);
                externalRunoutVisible = getWorkspacePropertyBooleanValue(properties, ThreadRepresentationConstants.EXT_RUNOUT_VISIBLE_KEY, externalRunoutVisible);
                externalStartAngle = getWorkspacePropertyDoubleValue(properties, ThreadRepresentationConstants.EXT_START_ANGLE_KEY, externalStartAngle);
                externalEmptyAngle = getWorkspacePropertyDoubleValue(properties, ThreadRepresentationConstants.EXT_EMPTY_ANGLE_KEY, externalEmptyAngle);
                internalBSMinorDiaRadialLayerID = getWorkspacePropertyIntValue(properties, ThreadRepresentationConstants.INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY, internalBSMinorDiaRadialLayerID);
                internalBSMinorDiaAxialLayerID = getWorkspacePropertyIntValue(properties, ThreadRepresentationConstants.INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY, internalBSMinorDiaAxialLayerID);
                internalFSMinorDiaRadialLayerID = getWorkspacePropertyIntValue(properties, ThreadRepresentationConstants.INT_FRONT_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY, internalFSMinorDiaRadialLayerID);
                internalFSMinorDiaAxialLayerID = getWorkspacePropertyIntValue(properties, ThreadRepresentationConstants.INT_FRONT_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY, internalFSMinorDiaAxialLayerID);
                internalStartAngle = getWorkspacePropertyDoubleValue(properties, ThreadRepresentationConstants.INT_START_ANGLE_KEY, internalStartAngle);
                internalEmptyAngle = getWorkspacePropertyDoubleValue(properties, ThreadRepresentationConstants.INT_EMPTY_ANGLE_KEY, internalEmptyAngle);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception in ThreadRepresentationOptions.initialize () - " + ex.Message);
                ApplicationContext.logException(ex);
            }
        }
    }
}
