/*
 * Shows a list of bundled image names and previews the selected one in a draggable control inside
 * canvas2. Choosing the Accept Image button, or double-clicking a list entry, adds that image as a
 * new draggable on the parent MainWindow's canvas, centred in the currently scrolled view. Before
 * adding, the window may refuse with a warning once the main canvas already holds 10 or more
 * draggables. The parent window passed to the constructor supplies the control count, creates the
 * new control and provides the scroll offsets, so every add depends on it. Escape or the close
 * button closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AppObjectsAndFunctions;

namespace KenBurnsEffect
{
    /// <summary>
    /// Interaction logic for DefaultImages.xaml
    /// </summary>
    public partial class DefaultImages : Window
    {
        //properties of this class
        private ucDraggableForApps imagePreview;
        /// <summary>
        /// Set once by the constructor; btnAddImage_Click uses it to count, create and position
        /// controls on the main canvas.
        /// </summary>
        private MainWindow parentWindow;
        
        //error
        private AppError error;
        
        public DefaultImages(MainWindow parentWindowParam)
        {
            InitializeComponent();
            this.Icon = AppPrimaryDefs.ICON;
            parentWindow = parentWindowParam;
            // Each entry is a file name joined to "images/" when loaded, so the names must match
            // the bundled image files; their order also fixes the index chosen at the end of the
            // constructor.
            listBox1.Items.Add("rose-1642970_640.jpg");
            listBox1.Items.Add("rose-165819_640.jpg");
            listBox1.Items.Add("tulip-634023_640.jpg");
            listBox1.Items.Add("water-lily-3504363_640.jpg");
            listBox1.Items.Add("rose-729509_960_720.jpg");
            listBox1.Items.Add("blue-flower-2197679_960_720.jpg");
            listBox1.Items.Add("rose-petals-3194062_960_720.jpg");
            listBox1.Items.Add("alberta-g2301a9098_640.jpg");
            listBox1.Items.Add("beach-1852945_960_720.jpg");
            listBox1.Items.Add("bird-1867066_960_720.jpg");
            listBox1.Items.Add("bird-5981360_960_720.jpg");
            listBox1.Items.Add("bird-bath-5290285_960_720.jpg");
            listBox1.Items.Add("bird-g82b6cabe7_640.jpg");
            listBox1.Items.Add("bird-gb94983b2f_640.jpg");
            listBox1.Items.Add("desert-2042738_960_720.jpg");
            listBox1.Items.Add("feather-2978976_960_720.jpg");
            listBox1.Items.Add("forest-1869713_960_720.jpg");
            listBox1.Items.Add("gull-g23cb66d15_640.jpg");
            listBox1.Items.Add("gulls-370012_960_720.jpg");
            listBox1.Items.Add("kingfisher-g258c2b1f4_640.jpg");
            listBox1.Items.Add("lake-g4b702f046_640.jpg");
            listBox1.Items.Add("lake-g74c2293b6_640.jpg");
            listBox1.Items.Add("lake-g41222c668_640.jpg");
            listBox1.Items.Add("mountains-g8e3a304ac_640.jpg");
            listBox1.Items.Add("ostrich-feather-1457994_960_720.jpg");
            listBox1.Items.Add("scheepmakers-crowned-pigeon-3373811_960_720.jpg");
            listBox1.Items.Add("sunset-3816247_960_720.jpg");
            listBox1.Items.Add("sunset-g4eccde6f7_640.jpg");
            listBox1.Items.Add("swan-g8d37d4c75_640.jpg");
            listBox1.Items.Add("victoria-crowned-pigeon-gcbbe8fbcd_1280.jpg");
            listBox1.Items.Add("water-3710420_960_720.jpg");
            listBox1.Items.Add("waters-g20f9f0a39_640.jpg");
            listBox1.Items.Add("white-tailed-eagle-ga2af200f7_640.jpg");
            listBox1.Items.Add("island-gc01afb8d9_640.png");
            // The preview is hosted in canvas2 at its top-left corner, and duplication by
            // double-click is turned off so the preview cannot spawn copies.
            imagePreview = new ucDraggableForApps(canvas2);
            imagePreview.CanBeDuplicatedWhenDoubleClicked = false;
            canvas2.Children.Add(imagePreview);
            Canvas.SetLeft(imagePreview, 0.0);
            Canvas.SetTop(imagePreview, 0.0);
            // The preview is 200 by 153 only when either PrimaryA or ActiveLicenseKey is empty and
            // the application name is exactly "Ken Burns Effect"; in every other case it fills
            // canvas2.
            if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
            {
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect"))
                {
                    imagePreview.Width = 200;
                    imagePreview.Height = 153;
                }
                else
                {
                    //for Ken Burns Effect Basic and Ken Burns Effect Forever free trials, pass this size:
                    imagePreview.Width = canvas2.Width;
                    imagePreview.Height = canvas2.Height;
                }
            }
            else //forever and basic editions
            {
                imagePreview.Width = canvas2.Width;
                imagePreview.Height = canvas2.Height;
            }
            imagePreview.DisableContextMenu();
            imagePreview.CreateCopyControlAfterLoadingProject();
            imagePreview.UpdateImageRotationBasedOnAngle();
            imagePreview.ImageTooltipText = "When you press the Accept Image button, this image will be added to the canvas!";
            // Setting the index raises SelectionChanged, so this must come after imagePreview
            // exists; index 8, counted from 0, selects "beach-1852945_960_720.jpg" as the first
            // preview.
            listBox1.SelectedIndex = 8;
        }

        /// <summary>
        /// SelectedItem can be null when the selection is cleared; the preview then keeps its
        /// previous image.
        /// </summary>
        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                imagePreview.ImagePathResources = "images/" + listBox1.SelectedItem.ToString();
            }
        }

        public MainWindow ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        //buton btnAddImage event click
        private void btnAddImage_Click(object sender, RoutedEventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                // The Free edition stops at 10 or more draggables; for example, with 10 already on
                // the canvas the warning is shown and nothing is added.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect Free") && parentWindow.GetDraggableControlsOnMainCanvas() >= 10)
                {
                    error = new AppError(
                        AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS,
                        AppPrimaryDefs.ERROR_TYPE_WARNING,
                        AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                        AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                        AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);
                    error.HandleError(true, false);
                    return;
                }

                // The same cap of 10 applies to the "Ken Burns Effect" name only while PrimaryA or
                // ActiveLicenseKey is empty; other names and filled values pass on to the add.
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                    AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {
                    if (AppPrimaryDefs.APPLICATION_NAME.Equals("Ken Burns Effect") && parentWindow.GetDraggableControlsOnMainCanvas() >= 10)
                    {
                        error = new AppError(
                            AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                            AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                            AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);
                        error.HandleError(true, false);
                        return;
                    }
                }

                // Only the image path is specified here; the empty strings and nulls leave the
                // remaining specification to the parent window.
                ucDraggableForApps newDraggable = parentWindow.AddNewPointWithThisSpecification(
                    string.Empty, string.Empty, null, null, "images/" + listBox1.SelectedItem.ToString());
                AppCanvasOperations canvasOperations = new AppCanvasOperations();
                //this allows adding manually a draggable, not by file browsing for images... change the size on this point:
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) ||
                    AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {
                    //if we are in trial or basic mode, we must allow drag images of any size
                    newDraggable.AllowSizeHigherThan200ForTrial = true;
                    // Both branches apply the same sizing to the image dimensions; this branch
                    // first sets the allowance flag so the sizing is not held at the 200 limit,
                    // which is why the flag is set before the call.
                    canvasOperations.SetUcDraggableToImageWidthAndHeight(newDraggable);
                }
                else //in forever we can drag images of any size
                {
                    canvasOperations.SetUcDraggableToImageWidthAndHeight(newDraggable);
                }
                //center this control on the main canvas:
                Canvas.SetLeft(newDraggable, parentWindow.ActualWidth / 2 - newDraggable.Width / 2 + parentWindow.scrollViewer1.HorizontalOffset);
                // Each coordinate is half the window minus half the control, plus the scroll
                // offset; for example, ActualHeight 800, Height 200 and VerticalOffset 100 give
                // 400 - 100 + 100 = 400, so the control lands in the middle of the visible part of
                // the scrolled canvas.
                Canvas.SetTop(newDraggable, parentWindow.ActualHeight / 2 - newDraggable.Height / 2 + parentWindow.scrollViewer1.VerticalOffset);
                //then, link copyControl to originalControl:
                Canvas.SetLeft(newDraggable.CopyControl, Canvas.GetLeft(newDraggable));
                // The copy control is placed at the draggable's new position, so these lines must
                // run after the centring above; they read the values it set.
                Canvas.SetTop(newDraggable.CopyControl, Canvas.GetTop(newDraggable));
            }
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Closing happens on key release, so Escape works wherever keyboard focus is inside
            // the window.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void listBox1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Reuses the button handler with null arguments, which is possible because that
            // handler reads neither its sender nor its event arguments.
            btnAddImage_Click(null, null);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
