/*
 * Holds the values that the shared code reads by name: the Windows line break, the settings file
 * name and its separator, and twenty-two GUI messages numbered 1001 to 1022. An AppError built
 * from one triple takes the number, the _DETAILS sentence as the body of the message box and the
 * _TEXT as its caption, and HandleError shows them. The fields are static but not const, so they
 * are read when used, and a value assigned at run time reaches every later reader.
 */
namespace AppObjectsAndFunctions
{
    // Constants shared by the applications: file names, separators and the GUI errors.
    // Each error has a number, a sentence for the user (_DETAILS) and a short title (_TEXT).
    // This class uses no WPF type, so the tests can compile it on their own.
    public class AppDefs
    {
        /// <summary>
        /// AppError.HandleError puts two of these between the user sentence and the technical
        /// details, which leaves one empty line between them.
        /// </summary>
        public static string NEWLINE = "\r\n";

        // The settings file in the working folder holds one KEY=value line each
        public static string FILES_APPLICATION_SETTINGS_FILE = "ApplicationSettings.txt";
        /// <summary>
        /// A line is split at the first occurrence only, so ReadPropertiesFromFileInHashTable turns
        /// the line "Name = a=b" into key "Name" and value "a=b", both trimmed; a line with no "="
        /// is skipped, and a later line with the same key replaces the earlier value.
        /// </summary>
        public static string FILES_APPLICATION_SETTINGS_FILE_SEPARATOR = "=";

        /// <summary>
        /// The numbers run from 1001 upward, one apart, in the alphabetical order of the names, and
        /// do not overlap the 101 to 105 used in AppPrimaryDefs; ErrorNumber is the only value that
        /// code outside AppError can read back, so it is what tells two errors apart.
        /// </summary>
        public static int ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED = 1001;
        /// <summary>
        /// The body of the message box; technical details given to AppError are added below it only
        /// when they are not null and differ from this sentence, so equal text is shown once.
        /// </summary>
        public static string ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_DETAILS = "At least one file could not be loaded. The files that could not be loaded are:";
        /// <summary>
        /// Used only as the caption of the message box, above the body.
        /// </summary>
        public static string ERROR_GUI_AT_LEAST_ONE_FILE_COULD_NOT_BE_LOADED_TEXT = "Files Not Loaded";

        public static int ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY = 1002;
        public static string ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS = "The selected functionality could not be completed.";
        public static string ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT = "Functionality Not Completed";

        public static int ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE = 1003;
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_DETAILS = "A new image could not be created from the image in the clipboard.";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_TEXT = "Clipboard Image Error";

        public static int ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE = 1004;
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_DETAILS = "A new image could not be created from the dropped files.";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_TEXT = "Local File Error";

        public static int ERROR_GUI_COULD_NOT_DELETE_POINTS = 1005;
        public static string ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS = "The images could not be deleted from the canvas.";
        public static string ERROR_GUI_COULD_NOT_DELETE_POINTS_TEXT = "Delete Error";

        public static int ERROR_GUI_COULD_NOT_HANDLE_FILE_FOLDER_DROP = 1006;
        public static string ERROR_GUI_COULD_NOT_HANDLE_FILE_FOLDER_DROP_DETAILS = "The dropped files or folder could not be handled.";
        public static string ERROR_GUI_COULD_NOT_HANDLE_FILE_FOLDER_DROP_TEXT = "Drop Error";

        public static int ERROR_GUI_COULD_NOT_NEW_POINT = 1007;
        public static string ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS = "A new image could not be added to the canvas.";
        public static string ERROR_GUI_COULD_NOT_NEW_POINT_TEXT = "New Image Error";

        public static int ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION = 1008;
        public static string ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS = "The web location could not be opened.";
        public static string ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_TEXT = "Web Location Error";

        public static int ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER = 1009;
        public static string ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER_DETAILS = "Not all images could be saved to the specified folder.";
        public static string ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER_TEXT = "Save Error";

        /// <summary>
        /// This one reports success, yet an AppError built with the four-argument constructor shows
        /// it with the error icon; the information icon comes only when
        /// AppPrimaryDefs.ERROR_TYPE_INFO is passed as the type.
        /// </summary>
        public static int ERROR_GUI_IMAGES_SAVED = 1010;
        public static string ERROR_GUI_IMAGES_SAVED_DETAILS = "The images were saved to the specified folder.";
        public static string ERROR_GUI_IMAGES_SAVED_TEXT = "Images Saved";

        /// <summary>
        /// With this or any error, HandleError(true, true) shows the box and, once the user closes
        /// it, shuts the application down when Application.Current is not null.
        /// </summary>
        public static int ERROR_GUI_INITIALIZATION_ERROR = 1011;
        public static string ERROR_GUI_INITIALIZATION_ERROR_DETAILS = "The window could not be initialized.";
        public static string ERROR_GUI_INITIALIZATION_ERROR_TEXT = "Initialization Error";

        /// <summary>
        /// AppCanvasOperations.LimitSideForTrial counts the application as in trial while
        /// AppPrimaryCurrentContext.PrimaryA or AppCurrentContext.ActiveLicenseKey is empty, and
        /// both start empty.
        /// </summary>
        public static int ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES = 1012;
        public static string ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_DETAILS = "In trial mode you can save up to 10 images.";
        public static string ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_TEXT = "Trial Mode";

        public static int ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT = 1013;
        public static string ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT_DETAILS = "This license number is blocked. Please contact support.";
        public static string ERROR_GUI_LICENSE_NUMBER_IS_BLOCKED_PLEASE_CONTACT_SUPPORT_TEXT = "License Blocked";

        public static int ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE = 1014;
        public static string ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS = "Please consider purchasing the pro version to work with any image file.";
        public static string ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT = "Pro Version Only";

        public static int ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY = 1015;
        public static string ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_DETAILS = "Please register the application to have access to this functionality.";
        public static string ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_TEXT = "Registration Needed";

        public static int ERROR_GUI_PLEASE_START_THE_APP_FROM_THE_SOURCEAPPLICATION1EXE_FILE = 1016;
        public static string ERROR_GUI_PLEASE_START_THE_APP_FROM_THE_SOURCEAPPLICATION1EXE_FILE_DETAILS = "Please start the application from its own executable file.";
        public static string ERROR_GUI_PLEASE_START_THE_APP_FROM_THE_SOURCEAPPLICATION1EXE_FILE_TEXT = "Wrong Start";

        public static int ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE = 1017;
        public static string ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_DETAILS = "There are no images which you can save.";
        public static string ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_TEXT = "No Images";

        public static int ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD = 1018;
        public static string ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS = "There is no image in the clipboard.";
        public static string ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT = "No Clipboard Image";

        public static int ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS = 1019;
        public static string ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS = "There was an issue trying to handle the pressed keys.";
        public static string ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_TEXT = "Key Error";

        public static int ERROR_GUI_THE_LICENSE_YOU_HAVE_IS_FOR_A_LOWER_VERSION = 1020;
        public static string ERROR_GUI_THE_LICENSE_YOU_HAVE_IS_FOR_A_LOWER_VERSION_DETAILS = "The license you have is for a lower version of the application.";
        public static string ERROR_GUI_THE_LICENSE_YOU_HAVE_IS_FOR_A_LOWER_VERSION_TEXT = "Lower Version License";

        public static int ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP = 1021;
        public static string ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS = "The settings in this view are only available in the full version of the application.";
        public static string ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_TEXT = "Full Version Only";

        public static int ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS = 1022;
        public static string ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS = "In trial mode you cannot add more than 10 images to the canvas.";
        /// <summary>
        /// 1012 and 1022 share this caption, so only the body and the number tell the two trial
        /// messages apart.
        /// </summary>
        public static string ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT = "Trial Mode";
    }
}
