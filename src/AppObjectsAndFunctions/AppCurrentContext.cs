using System.Collections.Generic;

namespace AppObjectsAndFunctions
{
    // The state of the running application shared by its windows
    public class AppCurrentContext
    {
        private string activeLicenseKey; //the first part of the active license; empty while the application is not licensed
        private bool showActionLabel; //flag showing if the short action messages are shown on the canvas
        private List<object> backgroundQueue; //the controls used as backgrounds
        private List<object> normalImageQueue; //the controls used as normal images

        private static AppCurrentContext _appInstance;

        //singleton pattern to always have a single instance available
        public static AppCurrentContext GetInstance()
        {
            if (_appInstance == null)
            {
                _appInstance = new AppCurrentContext();
            }
            return _appInstance;
        }

        //default constructor for this class
        public AppCurrentContext()
        {
            this.activeLicenseKey = string.Empty;
            this.showActionLabel = true;
            this.backgroundQueue = new List<object>();
            this.normalImageQueue = new List<object>();
        }

        #region Getters and Setters for the properties of this class
        public string ActiveLicenseKey
        {
            get { return activeLicenseKey; }
            set { activeLicenseKey = value; }
        }

        public bool ShowActionLabel
        {
            get { return showActionLabel; }
            set { showActionLabel = value; }
        }

        public List<object> BackgroundQueue
        {
            get { return backgroundQueue; }
        }

        public List<object> NormalImageQueue
        {
            get { return normalImageQueue; }
        }
        #endregion
    }
}
