using System.Windows.Media;

namespace AppObjectsAndFunctions
{
    // Names, texts and errors that belong to the application itself
    public class AppPrimaryDefs
    {
        // The program sets the real name at start up; while this text is here, the main window refuses to run
        public static string APPLICATION_NAME = "To be Initialized At Program Start up";
        public static string APPLICATION_CAPTION_TITLE_TEXT = "Ken Burns Effect";
        public static string APPLICATION_VERSION = "1.0";
        // The marker that a pasted license text must contain; it splits the license into its two parts
        public static string ASSEMBLY_DESCRIPTION = "Ken Burns Effect License";
        public static string LICENSE_FILE = "license.txt";
        public static string PURCHASE_PAGE = "https://www.imageapps.example/products_imagezoompanfadeinandout.php";
        // The icon of the main window, shared by the other windows
        public static ImageSource ICON = null;

        // Error types; any other type is shown as an error
        public static int ERROR_TYPE_INFO = 1;
        public static int ERROR_TYPE_WARNING = 2;

        public static int ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE = 101;
        public static string ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_DETAILS = "The license could not be checked.";
        public static string ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_TEXT = "License Check Error";

        public static int ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY = 102;
        public static string ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS = "The license is now the new license key of the application.";
        public static string ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_TEXT = "License Accepted";

        public static int ERROR_ENTER_LICENSE_LICENSE_NOT_VALID = 103;
        public static string ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS = "The license is not valid.";
        public static string ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT = "License Not Valid";

        public static int ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY = 104;
        public static string ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS = "The registry key for the license could not be created.";
        public static string ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT = "License Registry Error";

        public static int ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY = 105;
        public static string ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_DETAILS = "The registry key for the license could not be handled.";
        public static string ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_TEXT = "License Registry Error";
    }
}
