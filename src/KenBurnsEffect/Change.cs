/*
 * A settings dialog that copies display and vignette options from the owning MainWindow into its
 * controls, lets the user edit them, and writes them back only when OK is confirmed. The
 * constructor loads values from the parent, the OK handler stores them back, and Escape closes the
 * window without storing anything. The button background doubles as the store for the chosen
 * vignette color: the constructor, the defaults button and the color picker write it, and OK reads
 * it back. The rotation, vignette shape and vignette color controls are hidden at startup, yet
 * their values are still loaded and written back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using AppObjectsAndFunctions;

namespace KenBurnsEffect
{
    public partial class Change : Window
    {
        /// <summary>
        /// Source and destination of every setting edited here; assigned once in the constructor.
        /// </summary>
        private MainWindow parentForm;
        /// <summary>
        /// Reused for each reported problem; only the latest AppError is kept.
        /// </summary>
        private AppError error;

        public Change(MainWindow parentFormParam)
        {
            InitializeComponent();
            // The rotation, shape and color controls are hidden but still populated below, so OK
            // writes back whatever value they hold.
            lblRotationDegrees.Visibility = Visibility.Hidden;
            lblRotationDegreesValue.Visibility = Visibility.Hidden;
            sliderRotationDegrees.Visibility = Visibility.Hidden;
            label6.Visibility = Visibility.Hidden;
            label7.Visibility = Visibility.Hidden;

            rdoVignetteShapeRectangle.Visibility = Visibility.Hidden;
            rdoVignetteShapeSquare.Visibility = Visibility.Hidden;
            rdoVignetteShapeDiamond.Visibility = Visibility.Hidden;
            rdoVignetteShapeEllipse.Visibility = Visibility.Hidden;
            rdoVignetteShapeCircle.Visibility = Visibility.Hidden;
            label3.Visibility = Visibility.Hidden;

            lblVignetteColorValue.Visibility = Visibility.Hidden;
            btnVignetteColor.Visibility = Visibility.Hidden;
            lblVignetteColor.Visibility = Visibility.Hidden;

            parentForm = parentFormParam;
            this.Icon = AppPrimaryDefs.ICON;
            // An exception from any parent read is reported through AppError, and the window is
            // still created with whatever values were loaded before the failure.
            try
            {
                if (parentForm.ShowTextsAtTheTop)
                {
                    chkShowLabelsAtTheTop.IsChecked = true;
                }
                if (parentForm.ShowInitialImagesAtTheTop)
                {
                    chkShowInitialImages.IsChecked = true;
                }
                // Shape codes map 0 circle, 1 ellipse, 2 diamond, 3 square, 4 rectangle; any other
                // value leaves every shape button unchecked.
                if (parentForm.VignetteShape == 0)
                {
                    rdoVignetteShapeCircle.IsChecked = true;
                }
                else if (parentForm.VignetteShape == 1)
                {
                    rdoVignetteShapeEllipse.IsChecked = true;
                }
                else if (parentForm.VignetteShape == 2)
                {
                    rdoVignetteShapeDiamond.IsChecked = true;
                }
                else if (parentForm.VignetteShape == 3)
                {
                    rdoVignetteShapeSquare.IsChecked = true;
                }
                else if (parentForm.VignetteShape == 4)
                {
                    rdoVignetteShapeRectangle.IsChecked = true;
                }

                sliderRotationDegrees.Value = parentForm.RotationDegrees;

                btnVignetteColor.Background = new SolidColorBrush(parentForm.VignetteColor);
                // Shows the channels as text, e.g. a color of 20,20,240 reads "R:20 G:20 B:240".
                lblVignetteColorValue.Content = "R:" + parentForm.VignetteColor.R + " G:" + parentForm.VignetteColor.G + " B:" + parentForm.VignetteColor.B;
            }
            catch (Exception e)
            {
                error = new AppError(AppDefs.ERROR_GUI_INITIALIZATION_ERROR, AppDefs.ERROR_GUI_INITIALIZATION_ERROR_DETAILS, e.Message + AppDefs.NEWLINE + e.StackTrace, AppDefs.ERROR_GUI_INITIALIZATION_ERROR_TEXT);
                error.HandleError(true, false);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // When either the primary context value or the active license key is empty, an info
            // message is shown and the method returns before any setting is written to the parent.
            if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
            {
                error = new AppError(AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP, AppPrimaryDefs.ERROR_TYPE_INFO,
                                     AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS,
                                     AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS,
                                     AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_TEXT);
                error.HandleError(true, false);
                return;
            }
            // IsChecked is a nullable bool, so a null state counts as unchecked.
            if (chkShowLabelsAtTheTop.IsChecked != null && (bool)chkShowLabelsAtTheTop.IsChecked)
            {
                parentForm.ShowTextsAtTheTop = true;
            }
            else
            {
                parentForm.ShowTextsAtTheTop = false;
            }

            if (chkShowInitialImages.IsChecked != null && (bool)chkShowInitialImages.IsChecked)
            {
                parentForm.ShowInitialImagesAtTheTop = true;
            }
            else
            {
                parentForm.ShowInitialImagesAtTheTop = false;
            }

            // Each check can set the code independently; if no shape button is checked,
            // VignetteShape keeps its previous value.
            if (rdoVignetteShapeCircle.IsChecked != null && (bool)rdoVignetteShapeCircle.IsChecked)
            {
                parentForm.VignetteShape = 0;
            }
            if (rdoVignetteShapeEllipse.IsChecked != null && (bool)rdoVignetteShapeEllipse.IsChecked)
            {
                parentForm.VignetteShape = 1;
            }
            if (rdoVignetteShapeDiamond.IsChecked != null && (bool)rdoVignetteShapeDiamond.IsChecked)
            {
                parentForm.VignetteShape = 2;
            }
            if (rdoVignetteShapeSquare.IsChecked != null && (bool)rdoVignetteShapeSquare.IsChecked)
            {
                parentForm.VignetteShape = 3;
            }
            if (rdoVignetteShapeRectangle.IsChecked != null && (bool)rdoVignetteShapeRectangle.IsChecked)
            {
                parentForm.VignetteShape = 4;
            }

            // The cast truncates toward zero, so a slider value of 45.7 is stored as 45.
            parentForm.RotationDegrees = (short)sliderRotationDegrees.Value;

            // Reads back the color stored in the button background, which the picker and defaults
            // button keep up to date.
            parentForm.VignetteColor = ((SolidColorBrush)btnVignetteColor.Background).Color;

            Close();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Closes without copying anything to the parent, discarding unsaved edits.
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // A second confirm button that runs the same license check and save as OK.
            btnOk_Click(sender, e);
        }

        /// <summary>
        /// Resets only the controls; nothing reaches the parent until OK is pressed.
        /// </summary>
        private void btnDefaultValues_Click(object sender, RoutedEventArgs e)
        {
            chkShowInitialImages.IsChecked = true;
            chkShowLabelsAtTheTop.IsChecked = true;
            rdoVignetteShapeEllipse.IsChecked = true;
            sliderRotationDegrees.Value = 45;
            btnVignetteColor.Background = new SolidColorBrush(Color.FromArgb(255, 20, 20, 240));
            lblVignetteColorValue.Content = "R:20 G:20 B:240";
        }

        private void rdoVignetteShapeCircle_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void sliderRotationDegrees_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider can raise ValueChanged while the window is still being built, before the
            // label field is assigned, so a null label is skipped.
            if (lblRotationDegreesValue != null)
            {
                // The label shows the value truncated to a whole number.
                lblRotationDegreesValue.Content = (int)sliderRotationDegrees.Value;
            }
        }

        private void btnVignetteColor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Color color;

            ColorSelectDialog colorSelectDialog = new ColorSelectDialog("Select Color (R,G,B) For Vignette!");

            colorSelectDialog.WindowStartupLocation = WindowStartupLocation.Manual;
            // With the dialog height fixed at 169, subtracting 84 lines its vertical middle up
            // with this window's: Top 100 and ActualHeight 400 give 100 + 200 - 84 = 216.
            colorSelectDialog.Top = this.Top + (this.ActualHeight / 2) - 84;
            colorSelectDialog.Left = this.Left + (this.ActualWidth / 2) - 300;
            colorSelectDialog.Height = 169;
            colorSelectDialog.ResizeMode = ResizeMode.NoResize;

            // Seeds the picker with the current color so the user starts from the existing choice.
            colorSelectDialog.SelectedColor = ((SolidColorBrush)btnVignetteColor.Background).Color;

            colorSelectDialog.Owner = this;
            colorSelectDialog.ShowDialog();

            // A cancelled picker leaves the button background and label unchanged.
            if (colorSelectDialog.IsColorSelected)
            {
                color = colorSelectDialog.SelectedColor;
                btnVignetteColor.Background = new SolidColorBrush(color);
                lblVignetteColorValue.Content = "R:" + color.R + " G:" + color.G + " B:" + color.B;
            }
        }
    }
}
