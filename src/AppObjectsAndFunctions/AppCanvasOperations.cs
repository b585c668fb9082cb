using System;

namespace AppObjectsAndFunctions
{
    // Operations on the controls of a canvas
    public class AppCanvasOperations
    {
        // In trial a control is at most this wide and high, unless it is allowed to be larger
        private const int TRIAL_MAXIMUM_SIZE = 200;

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
            double width = LimitSideForTrial(uc, size.Width);
            double height = LimitSideForTrial(uc, size.Height);

            uc.Width = width;
            uc.Height = height;
            if (uc.CopyControl != null)
            {
                uc.CopyControl.Width = width;
                uc.CopyControl.Height = height;
            }
        }

        // The side, cut to the trial size while the application runs in trial and the control may
        // not be larger
        public static double LimitSideForTrial(ucDraggableForApps uc, double side)
        {
            bool trial = AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty);
            if (trial && !uc.AllowSizeHigherThan200ForTrial)
            {
                return Math.Min(side, TRIAL_MAXIMUM_SIZE);
            }
            return side;
        }
    }
}
