/*
 * Writes the current application settings to a text file in the working folder. The one method
 * reads each value from the singleton AppLocalCurrentContext and builds one "KEY=value" line per
 * setting, each ending in AppDefs.NEWLINE. It then joins AppPrimaryCurrentContext's WorkingFolder
 * with the settings file name and hands the whole text to AppFileOperations.CreateTextFile.
 */
using System.Windows;
using AppObjectsAndFunctions;

namespace KenBurnsEffect
{
    public class AppSettingsOperations
    {
        public AppSettingsOperations()
        {
        }



        /// <summary>
        /// The key names are written as literals in a fixed order, and each value is turned into
        /// text by whatever ToString gives for its type.
        /// </summary>
        public void SaveApplicationSettings()
        {
            // The empty start is replaced at once by the first assignment, which starts the text
            // with the SHOW_TEXTS_AT_THE_TOP line.
            string strSavedSettingsInformation = string.Empty;
            strSavedSettingsInformation = "SHOW_TEXTS_AT_THE_TOP=" + AppLocalCurrentContext.GetInstance().ShowTextsAtTheTop + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "SHOW_IMAGES_AT_THE_TOP=" + AppLocalCurrentContext.GetInstance().ShowInitialImagesAtTheTop + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "IMAGE_WARPER_MODE=" + AppLocalCurrentContext.GetInstance().ImageWarperMode + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "VIGNETTE_SHAPE=" + AppLocalCurrentContext.GetInstance().VignetteShape + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "ROTATION_DEGREES=" + AppLocalCurrentContext.GetInstance().RotationDegrees + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "VIGNETTE_COVERAGE=" + AppLocalCurrentContext.GetInstance().VignetteCoverage + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "BLEND_ZONE_WIDTH=" + AppLocalCurrentContext.GetInstance().BlendZoneWidth + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "BLEND_SMOOTHNESS=" + AppLocalCurrentContext.GetInstance().BlendSmoothness + AppDefs.NEWLINE;
            // The vignette colour is stored as three separate lines, one for each channel. For
            // example, a colour with R=255, G=0 and B=128 gives "VIGNETTE_COLOR_R=255",
            // "VIGNETTE_COLOR_G=0" and "VIGNETTE_COLOR_B=128".
            strSavedSettingsInformation = strSavedSettingsInformation + "VIGNETTE_COLOR_R=" + AppLocalCurrentContext.GetInstance().VignetteColor.R + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "VIGNETTE_COLOR_G=" + AppLocalCurrentContext.GetInstance().VignetteColor.G + AppDefs.NEWLINE;
            strSavedSettingsInformation = strSavedSettingsInformation + "VIGNETTE_COLOR_B=" + AppLocalCurrentContext.GetInstance().VignetteColor.B + AppDefs.NEWLINE;

            string targetDirName = AppPrimaryCurrentContext.GetInstance().WorkingFolder;
            string fileName = AppDefs.FILES_APPLICATION_SETTINGS_FILE;
            // Path.Combine adds a directory separator between folder and file name when needed, so
            // WorkingFolder can be given with or without a trailing separator.
            string filePathName = System.IO.Path.Combine(targetDirName, fileName);
            AppFileOperations appFileOperations = new AppFileOperations();
            // The whole settings text goes out in a single call, so the file holds exactly the
            // lines built above.
            bool blRetVal = appFileOperations.CreateTextFile(filePathName, strSavedSettingsInformation);
        }
    }
}
