namespace AppObjectsAndFunctions
{
    // The license and folder state of the running application
    public class AppPrimaryCurrentContext
    {
        private string primaryA; //the second part of the active license; empty while the application is not licensed
        private string primaryBType; //the license type
        private string primaryBNumber; //the license number
        private string workingFolder; //the folder that holds the settings file
        private string licenseFileFolder; //the folder that holds the license file

        private static AppPrimaryCurrentContext _appPrimaryInstance;

        //singleton pattern to always have a single instance available
        public static AppPrimaryCurrentContext GetInstance()
        {
            if (_appPrimaryInstance == null)
            {
                _appPrimaryInstance = new AppPrimaryCurrentContext();
            }
            return _appPrimaryInstance;
        }

        //default constructor for this class; the callers compare the values with Equals, so none is null
        public AppPrimaryCurrentContext()
        {
            this.primaryA = string.Empty;
            this.primaryBType = string.Empty;
            this.primaryBNumber = string.Empty;
            this.workingFolder = string.Empty;
            this.licenseFileFolder = string.Empty;
        }

        #region Getters and Setters for the properties of this class
        public string PrimaryA
        {
            get { return primaryA; }
            set { primaryA = value; }
        }

        public string PrimaryBType
        {
            get { return primaryBType; }
            set { primaryBType = value; }
        }

        public string PrimaryBNumber
        {
            get { return primaryBNumber; }
            set { primaryBNumber = value; }
        }

        public string WorkingFolder
        {
            get { return workingFolder; }
            set { workingFolder = value; }
        }

        public string LicenseFileFolder
        {
            get { return licenseFileFolder; }
            set { licenseFileFolder = value; }
        }
        #endregion
    }
}
