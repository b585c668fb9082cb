using System;

namespace AppObjectsAndFunctions
{
    // Operations on the controls of a canvas
    public class AppCanvasOperations
    {
        // In trial a control is at most this wide and high, unless it is allowed to be larger
        public const int TRIAL_MAXIMUM_SIZE = 200;

        public AppCanvasOperations()
        {
        }

        // Give the control, and its copy control, the pixel size of its image
        public void SetUcDraggableToImageWidthAndHeight(ucDraggableForApps uc)
        {
            if (uc == null)
            {
                return;
            }

            AppBitmapOperations bitmapOperations = new AppBitmapOperations();
            System.Drawing.Size size = bitmapOperations.GetSizeOfBitmapInsideUcDraggable(uc);
            double width = size.Width;
            double height = size.Height;

            if (IsTrialLimited(uc))
            {
                width = Math.Min(width, TRIAL_MAXIMUM_SIZE);
                height = Math.Min(height, TRIAL_MAXIMUM_SIZE);
            }

            uc.Width = width;
            uc.Height = height;
            if (uc.CopyControl != null)
            {
                uc.CopyControl.Width = width;
                uc.CopyControl.Height = height;
            }
        }

        // True while the application runs in trial and the control may not be larger than the trial size
        public static bool IsTrialLimited(ucDraggableForApps uc)
        {
            bool trial = AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty);
            return trial && !uc.AllowSizeHigherThan200ForTrial;
        }
    }
}
