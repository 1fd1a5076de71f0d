/*
 * Profile keys and default values that control how external and internal threads are drawn. Each
 * DEFAULT_ constant pairs with the key of the same meaning, and ThreadRepresentationOptions writes
 * these pairs into profiles and reads them back into its fields.
 */
namespace com.renvonix.drawing
{
    public class ThreadRepresentationConstants
    {
        public const string EXT_MINOR_DIA_RADIAL_LAYER_ID_KEY = "External_Minor_Dia_Radial_Layer_ID";
        public const string EXT_MINOR_DIA_AXIAL_LAYER_ID_KEY = "External_Minor_Dia_Axial_Layer_ID";
        public const string EXT_THREAD_END_LAYER_ID_KEY = "External_Thread_End_Layer_ID";
        public const string EXT_RUNOUT_VISIBLE_KEY = "External_Runout_Visible";
        public const string EXT_START_ANGLE_KEY = "External_Start_Angle";
        public const string EXT_EMPTY_ANGLE_KEY = "External_Empty_Angle";

        /// <summary>
        /// The back-side keys keep shorter strings without 'Back_Side', while the front-side keys
        /// include 'Front_Side', so the stored text and the constant names differ.
        /// </summary>
        public const string INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY = "Internal_Minor_Dia_Radial_Layer_ID";
        public const string INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY = "Internal_Minor_Dia_Axial_Layer_ID";
        public const string INT_FRONT_SIDE_MINOR_DIA_RADIAL_LAYER_ID_KEY = "Internal_Front_Side_Minor_Dia_Radial_Layer_ID";
        public const string INT_FRONT_SIDE_MINOR_DIA_AXIAL_LAYER_ID_KEY = "Internal_Front_Side_Minor_Dia_Axial_Layer_ID";
        public const string INT_START_ANGLE_KEY = "Internal_Start_Angle";
        public const string INT_EMPTY_ANGLE_KEY = "Internal_Empty_Angle";

        public const int DEFAULT_EXT_MINOR_DIA_RADIAL_LAYER_ID = 2;
        public const int DEFAULT_EXT_MINOR_DIA_AXIAL_LAYER_ID = 2;
        public const int DEFAULT_EXT_THREAD_END_LAYER_ID = 0;
        public const bool DEFAULT_EXT_RUNOUT_VISIBLE = true;
        public const double DEFAULT_EXT_START_ANGLE = 0;
        public const double DEFAULT_EXT_EMPTY_ANGLE = 0;

        public const int DEFAULT_INT_BACK_SIDE_MINOR_DIA_RADIAL_LAYER_ID = 2;
        public const int DEFAULT_INT_BACK_SIDE_MINOR_DIA_AXIAL_LAYER_ID = 2;
        public const int DEFAULT_INT_FRONT_SIDE_MINOR_DIA_RADIAL_LAYER_ID = 0;
        public const int DEFAULT_INT_FRONT_SIDE_MINOR_DIA_AXIAL_LAYER_ID = 0;
        public const double DEFAULT_INT_START_ANGLE = 0;
        public const double DEFAULT_INT_EMPTY_ANGLE = 0;
        /// <summary>
        /// migrateToV11 writes these values instead of the zero angle defaults when a profile has
        /// the three-quarter circle view flag set.
        /// </summary>
        public const double DEFAULT_LEGACY_START_ANGLE = 5.0;
        public const double DEFAULT_LEGACY_EMPTY_ANGLE = 80.0;
    }
}
