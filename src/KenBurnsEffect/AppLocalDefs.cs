/*
 * Holds the setting-name strings and a three-value working-mode enum in one container class. The
 * constants are static, so they can be used without creating an instance. Each string equals its
 * own suffix and is meant as the key part of a "KEY=value" settings line.
 */
namespace KenBurnsEffect
{
	public class AppLocalDefs
	{
		/// <summary>
		/// The constructor is empty because every member here is either static or a nested type, so
		/// an instance carries no state.
		/// </summary>
		public AppLocalDefs()
		{
		}


        /// <summary>
        /// The value of each field is the key text that comes before '=' in a saved settings line.
        /// </summary>
        public static string APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP = "SHOW_TEXTS_AT_THE_TOP";
        public static string APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP = "SHOW_IMAGES_AT_THE_TOP";
        public static string APPLICATION_SETTINGS_ENABLE_UNDO_REDO = "ENABLE_UNDO_REDO";
        public static string APPLICATION_SETTINGS_VIGNETTE_SHAPE = "VIGNETTE_SHAPE";
        public static string APPLICATION_SETTINGS_FIX_FOR_WHITE_LINE = "FIX_FOR_WHITE_LINE";
        public static string APPLICATION_SETTINGS_RIPPLE_GRANULARITY = "RIPPLE_GRANULARITY";
        public static string APPLICATION_SETTINGS_DAMPING = "DAMPING";
        public static string APPLICATION_SETTINGS_INITIAL_RADIUS = "INITIAL_RADIUS";
        public static string APPLICATION_SETTINGS_ROTATION_DEGREES = "ROTATION_DEGREES";
        public static string APPLICATION_SETTINGS_VIGNETTE_COVERAGE = "VIGNETTE_COVERAGE";
        public static string APPLICATION_SETTINGS_BLEND_ZONE_WIDTH = "BLEND_ZONE_WIDTH";
        public static string APPLICATION_SETTINGS_BLEND_SMOOTHNESS = "BLEND_SMOOTHNESS";
        public static string APPLICATION_SETTINGS_VIGNETTE_COLOR_R = "VIGNETTE_COLOR_R";
        public static string APPLICATION_SETTINGS_VIGNETTE_COLOR_G = "VIGNETTE_COLOR_G";
        public static string APPLICATION_SETTINGS_VIGNETTE_COLOR_B = "VIGNETTE_COLOR_B";
        public static string APPLICATION_SETTINGS_ANIMATION_SPEED = "ANIMATION_SPEED";
        public static string APPLICATION_SETTINGS_WAVE_HEIGHT = "WAVE_HEIGHT";




        /// <summary>
        /// With no explicit values, the members are numbered in order, so FOLDER is 0,
        /// IMAGES_ON_CANVAS is 1 and THIS_IMAGE_ONLY is 2 when cast to int.
        /// </summary>
        public enum PHOTO_PHRAME_WORKING_MODE
        {
            FOLDER,
            IMAGES_ON_CANVAS,
            THIS_IMAGE_ONLY
        }
    }
}
