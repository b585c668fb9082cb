using System.Windows.Media;

namespace KenBurnsEffect
{
    public class AppLocalCurrentContext
    {
        private bool showTextsAtTheTop; //flag showing if our texts are shown at the top of the main canvas or at the back
        private bool showInitialImagesAtTheTop; //flag showing if our images are positioned above the vignette effect or are located at the back of it
        private byte imageWarperMode; //the initial warper mode for our water effect
        private short vignetteShape; //the shape for our vignette (could be circle, rectangle, ellipse, rounded square, heart)
        private short rotationDegrees; //the rotation angle for our vignette
        private short vignetteCoverage; //the vignette coverage percentage
        private short blendZoneWidth; //the blend zone width for our vignette
        private short blendSmoothness; //the blend zone smoothness
        private byte vignetteColorR;
        private byte vignetteColorG;
        private byte vignetteColorB;
        private Color vignetteColor; //the color specified for our vignette in Color data type for graphic operations
        private string waterSound; //the initial water sound (wave, water, wind, flag)

        private static AppLocalCurrentContext _appLocalInstance;

        //singleton pattern to always have a single instance available
        public static AppLocalCurrentContext GetInstance()
        {
            if (_appLocalInstance == null)
            {
                _appLocalInstance = new AppLocalCurrentContext();
            }
            return _appLocalInstance;
        }

        //default constructor for this class
        public AppLocalCurrentContext()
        {
            // Fields not set here keep their type defaults: ImageWarperMode is 0 and WaterSound is
            // null until assigned.
            this.showTextsAtTheTop = true;
            this.showInitialImagesAtTheTop = true;
            this.vignetteShape = 1;
            this.rotationDegrees = 45;
            // Coverage is a percentage, so 100 means the whole area. Blend width and smoothness
            // both start at 40.
            this.vignetteCoverage = 100;
            this.blendZoneWidth = 40;
            this.blendSmoothness = 40;
            // Alpha 255 makes the colour opaque, and R 0, G 0, B 255 give pure blue. The separate
            // vignetteColorR/G/B fields are not set here and stay 0.
            this.vignetteColor = Color.FromArgb(255, 0, 0, 255);
        }

        #region Getters and Setters for the properties of this class
        public bool ShowTextsAtTheTop
        {
            get { return showTextsAtTheTop; }
            set { showTextsAtTheTop = value; }
        }

        public bool ShowInitialImagesAtTheTop
        {
            get { return showInitialImagesAtTheTop; }
            set { showInitialImagesAtTheTop = value; }
        }

        public string WaterSound
        {
            get { return waterSound; }
            set { waterSound = value; }
        }

        public byte ImageWarperMode
        {
            get { return imageWarperMode; }
            set { imageWarperMode = value; }
        }

        public short VignetteShape
        {
            get { return vignetteShape; }
            set { vignetteShape = value; }
        }

        public short RotationDegrees
        {
            get { return rotationDegrees; }
            set { rotationDegrees = value; }
        }

        public short VignetteCoverage
        {
            get { return vignetteCoverage; }
            set { vignetteCoverage = value; }
        }

        public short BlendZoneWidth
        {
            get { return blendZoneWidth; }
            set { blendZoneWidth = value; }
        }

        public short BlendSmoothness
        {
            get { return blendSmoothness; }
            set { blendSmoothness = value; }
        }

        public Color VignetteColor
        {
            get { return vignetteColor; }
            set { vignetteColor = value; }
        }
        #endregion
    }
}
