using System.Windows;

namespace AppObjectsAndFunctions
{
    // An error, warning or information that can be shown to the user
    public class AppError
    {
        // Errors built without a type are shown as errors
        private const int ERROR_TYPE_ERROR = 0;

        private int errorNumber;
        private int errorType;
        private string errorDetails;
        private string technicalDetails;
        private string errorText;

        // An empty error
        public AppError()
        {
            this.errorType = ERROR_TYPE_ERROR;
            this.errorDetails = string.Empty;
            this.technicalDetails = string.Empty;
            this.errorText = string.Empty;
        }

        // An error
        public AppError(int number, string details, string technicalDetails, string text)
            : this(number, ERROR_TYPE_ERROR, details, technicalDetails, text)
        {
        }

        // An error of the given type
        public AppError(int number, int type, string details, string technicalDetails, string text)
        {
            this.errorNumber = number;
            this.errorType = type;
            this.errorDetails = details;
            this.technicalDetails = technicalDetails;
            this.errorText = text;
        }

        // Show the error and close the application if asked
        public void HandleError(bool showMessage, bool closeApplication)
        {
            if (showMessage)
            {
                string message = this.errorDetails;
                // The technical details are added only where they tell something more
                if (this.technicalDetails != null && !this.technicalDetails.Equals(this.errorDetails))
                {
                    message = message + AppDefs.NEWLINE + AppDefs.NEWLINE + this.technicalDetails;
                }

                MessageBoxImage icon = MessageBoxImage.Error;
                if (this.errorType == AppPrimaryDefs.ERROR_TYPE_INFO)
                {
                    icon = MessageBoxImage.Information;
                }
                else if (this.errorType == AppPrimaryDefs.ERROR_TYPE_WARNING)
                {
                    icon = MessageBoxImage.Warning;
                }

                MessageBox.Show(message, this.errorText, MessageBoxButton.OK, icon);
            }

            if (closeApplication && Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }

        // Get the error number
        public int ErrorNumber
        {
            get { return this.errorNumber; }
        }
    }
}
