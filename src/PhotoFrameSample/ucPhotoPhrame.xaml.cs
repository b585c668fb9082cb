/*
 * Hosts a photo frame that takes files or folders dropped onto it and offers controls for the
 * frame's slide interval and for the scale and move ranges of its image animation. Drag events
 * from the drop area and from the whole control both go through the public Call_* methods.
 * Call_Drop sends a dropped folder, or else the dropped files, to c_photoFrame. The slider
 * handlers copy each value into c_photoFrame and keep each min/max pair in order once the
 * preventChanges flag is cleared at the end of the constructor. fullScreen_Click moves the
 * enclosing draggable container into a borderless maximized window and records the earlier size,
 * position and top-bar state in fields that public properties expose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.IO;
using System.Linq;
using KenBurnsEffect;
using AppObjectsAndFunctions;

namespace PhotoFrameSample
{
    /// <summary>
    /// Interaction logic for ucPhotoPhrame.xaml
    /// </summary>
    public partial class ucPhotoPhrame : UserControl
    {
        /// <summary>
        /// Starts as FOLDER, which shows the drop area; the WorkingMode setter also sends the mode
        /// to c_photoFrame.
        /// </summary>
        private AppLocalDefs.PHOTO_PHRAME_WORKING_MODE workingMode;
        private MainWindow mainWindowObject; 
        private ucDraggableForApps draggableForAppsContainer;
        /// <summary>
        /// Starts true so the min/max cross-checks in the slider handlers are skipped while the
        /// XAML sets the sliders' first values; the constructor clears it after
        /// InitializeComponent.
        /// </summary>
        private bool preventChanges = true;
        /// <summary>
        /// This and the four BeforeFullScreen fields below are written by fullScreen_Click and
        /// exposed through the matching public properties.
        /// </summary>
        private bool isFullScreen; 
        private double widthBeforeFullScreen;
        private double heightBeforeFullScreen;
        private double leftBeforeFullScreen;
        private double topBeforeFullScreen; 
        private Visibility stateofTopBarBeforeFullScreen;
        /// <summary>
        /// Holds the last error built by the drop handler's catch block.
        /// </summary>
        private AppError error;
        /// <summary>
        /// Shared by the interval handlers as the out target of Int32.TryParse; a failed parse
        /// leaves it at 0.
        /// </summary>
        private int seconds;

        public ucPhotoPhrame()
        {
            this.InitializeComponent();
            // Gives the inner frame a reference back to this control right after the XAML has
            // created it.
            c_photoFrame.ParentUcPhotoPhrame = this; 
            workingMode = AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER;
 
            // In the designer the slider canvas is shown so its controls can be edited; at run
            // time it stays hidden until showSliders_Click toggles it.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                canvas1.Visibility = Visibility.Visible;  
            }
            else
            {
                canvas1.Visibility = Visibility.Hidden;
            }

            //set the this flag to false. This is done because the pseudo-code for default sliders (ScaleFrom min and max and ScaleTo min and max) has to be changed
            //to give the animation effect the wanted behavior. The code changes each slider's value, thus activating its respective ValueChanged event. Because of 
            //this and of the code that prevents some of the sliders from registering values smaller than other another ones (for example slider ScaleFromMin cannot have a value
            //larger than the value of slider ScaleFromMax) has to be disabled while the pseudo-code for defaults is running. In setting the  preventChanges-flag to false, the control has finished
            //loading and the normal behavior is restored 
            preventChanges = false; 
            lblScaleFromValue.Text = "";
            isFullScreen = false; 
        }

        //------------------------------------------------------------------------------------------------------
        // BEGIN OF EVENT COLLECTION FOR FOLDER DROP
        //------------------------------------------------------------------------------------------------------

        private void c_folderDrop_DragOver(object sender, DragEventArgs e)
        {
            // Forwards so that the same logic can run from the UserControl-level handlers and from
            // other callers through the public method.
            Call_DragOver(sender, e);
        }

        public void Call_DragOver(object sender, DragEventArgs e)
        {
            // Only file-system drops are accepted; for any other data the cursor shows that no
            // drop is possible.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effects = DragDropEffects.None;

            else
            {
                // Accepts whatever effects the drag source offers. Call_DragEnter sets only Copy
                // when the drag first enters.
                e.Effects = e.AllowedEffects;
            }


            // Marking the event handled stops it from bubbling to parent elements, which would
            // otherwise apply their own drag rules.
            e.Handled = true;
        }

        private void c_folderDrop_Drop(object sender, DragEventArgs e)
        {
            Call_Drop(sender, e);
        }

        public void Call_Drop(object sender, DragEventArgs e)
        {
            try
            {
                AppError appError;
                // Drops are refused until both the primary value and the active license key are
                // non-empty. The user gets a warning and the event is marked handled so no parent
                // acts on it.
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty))
                {
                    appError = new AppError(AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY,
                  AppPrimaryDefs.ERROR_TYPE_WARNING, AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_DETAILS,
                  AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_DETAILS, AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_TEXT);
                    appError.HandleError(true, false);
                    e.Handled = true;
                    return;
                }


                // FileDrop data is an array of full paths that can mix files and folders.
                string[] fileOrFolderToDrop = (string[])e.Data.GetData(DataFormats.FileDrop);
                // The first path that is an existing directory wins, and any other dropped items
                // are ignored. For example, dropping a.jpg, folder X and b.jpg makes X the image
                // folder.
                string localDirectory = fileOrFolderToDrop.Where(p => Directory.Exists(p)).FirstOrDefault();
                if (localDirectory == null)
                {
                    // No folder was dropped, so every dropped path goes to the frame as a file
                    // list. The background goes back to the idle colour that Call_DragEnter
                    // replaced.
                    c_photoFrame.LoadFiles(fileOrFolderToDrop);
                    c_folderDrop.Background = Brushes.LightGoldenrodYellow;
                    e.Handled = true;
                    return;
                }

                // Setting ImageFolder on the frame is how a folder drop gets to its images.
                c_photoFrame.ImageFolder = localDirectory;
                c_folderDrop.Background = Brushes.LightGoldenrodYellow;
                e.Handled = true;
            }
            catch (Exception exc)
            {
                // Any exception, including a null drop array reaching the LINQ query, is reported
                // with its message and stack trace and not thrown again.
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_HANDLE_FILE_FOLDER_DROP,
                AppDefs.ERROR_GUI_COULD_NOT_HANDLE_FILE_FOLDER_DROP_DETAILS + exc.Message + " " + exc.StackTrace,
                AppDefs.ERROR_GUI_COULD_NOT_HANDLE_FILE_FOLDER_DROP_DETAILS + exc.Message + " " + exc.StackTrace, AppDefs.ERROR_GUI_COULD_NOT_HANDLE_FILE_FOLDER_DROP_TEXT);
                error.HandleError(true, false);
            }
        }

        private void c_folderDrop_DragEnter(object sender, DragEventArgs e)
        {
            Call_DragEnter(sender, e);
        }

        public void Call_DragEnter(object sender, DragEventArgs e)
        {
            // Data that is not a file drop leaves the drop area's colour unchanged.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }
            e.Effects = DragDropEffects.Copy;
            // The highlight colour stays until Call_DragLeave or Call_Drop sets the idle colour
            // back.
            c_folderDrop.Background = Brushes.BlanchedAlmond;
            e.Handled = true;
        }

        private void c_folderDrop_DragLeave(object sender, DragEventArgs e)
        {
            Call_DragLeave(sender, e);
        }

        public void Call_DragLeave(object sender, DragEventArgs e)
        {
            // Restores the idle colour set by Call_DragEnter; the event is left unhandled.
            c_folderDrop.Background = Brushes.LightGoldenrodYellow;
        }

        private void c_interval_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged can fire while InitializeComponent applies the XAML Text, before
            // c_photoFrame has been connected.
            if (c_photoFrame == null) return;
            
            // Text that does not parse leaves the interval unchanged. Any integer that parses,
            // including zero or a negative value, is sent to the frame.
            if (Int32.TryParse(c_interval.Text, out seconds))
            {
                c_photoFrame.Interval = TimeSpan.FromSeconds(seconds);
            }
        }

        /// <summary>
        /// Passes straight through to the inner frame's list; no copy is made here.
        /// </summary>
        public List<ImageSource> ImageSources
        {
            get
            {
                return c_photoFrame.ImageSources;
            }
            set
            {
                c_photoFrame.ImageSources = value;
            }
        }

        public void LoadNextImageForPhotoPhrame()
        {
            c_photoFrame.LoadNextImage();
        }

        /// <summary>
        /// Toggles the bar by looking only at whiteRectangle. If it is Hidden, neither branch runs
        /// and nothing changes. When shown again, the drop area comes back only in FOLDER mode.
        /// </summary>
        public void ShowHideTopControlBar()
        {
            if (whiteRectangle.Visibility == Visibility.Visible)
            {
                whiteRectangle.Visibility = Visibility.Collapsed; 
                stackPanelTopLeft.Visibility = Visibility.Collapsed;
                c_folderDrop.Visibility = Visibility.Collapsed;
            }
            else if (whiteRectangle.Visibility == Visibility.Collapsed)
            {
                whiteRectangle.Visibility = Visibility.Visible;
                stackPanelTopLeft.Visibility = Visibility.Visible;
                if (workingMode == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
                {
                    c_folderDrop.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Sets all three parts to the given state first. When the state is Visible, the drop area
        /// is then set again by working mode, so outside FOLDER mode it ends up Collapsed.
        /// </summary>
        public void ShowHideTopControlBar(Visibility visibleState)
        {
            whiteRectangle.Visibility = visibleState;
            stackPanelTopLeft.Visibility = visibleState;
            c_folderDrop.Visibility = visibleState;
            if (visibleState == Visibility.Visible)
            {
                if (workingMode == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
                {
                    c_folderDrop.Visibility = Visibility.Visible;
                }
                else
                {
                    c_folderDrop.Visibility = Visibility.Collapsed;
                }
            }
        }

        public AppLocalDefs.PHOTO_PHRAME_WORKING_MODE WorkingMode
        {
            get
            {
                return workingMode;
            }
            set
            {
                workingMode = value;
                c_photoFrame.WorkingMode = workingMode;
                // Only FOLDER mode shows the drop area, keeping it in step with the guards in the
                // UserControl drag handlers.
                if (workingMode != AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
                {
                    c_folderDrop.Visibility = Visibility.Collapsed;
                }
                else
                {
                    c_folderDrop.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// true starts the frame's image-switch timer and false stops it; calling either one twice
        /// has no further effect.
        /// </summary>
        public void StartStopPhotoFrameTimer(bool startStop)
        {
            if (startStop)
            {
                c_photoFrame.SwitchImageTimer.Start();
            }
            else
            {
                c_photoFrame.SwitchImageTimer.Stop();
            }
        }

        public bool IsTimerStarted()
        {
            // IsEnabled on the frame's timer is read as the running state.
            return c_photoFrame.SwitchImageTimer.IsEnabled; 
        }

        private void c_interval_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void c_interval_KeyUp(object sender, KeyEventArgs e)
        {
            // Up adds one second, but only while the value is below 98. For example, 5 becomes 6
            // and 97 becomes 98, while 98 or a typed 150 stays unchanged. The text is written back
            // in every case where the parse succeeds.
            if (e.Key == Key.Up)
            {
                if (Int32.TryParse(c_interval.Text, out seconds))
                {
                    if (seconds < 98) seconds++;
                    c_interval.Text = seconds.ToString();
                    c_photoFrame.Interval = TimeSpan.FromSeconds(seconds);
                }
            }
            else if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.Down)
            {
                if (Int32.TryParse(c_interval.Text, out seconds))
                {
                    if (seconds > 0) seconds--;
                    c_interval.Text = seconds.ToString();
                    c_photoFrame.Interval = TimeSpan.FromSeconds(seconds);

                }
            }
            else if (e.Key == Key.Down)
            {
                if (Int32.TryParse(c_interval.Text, out seconds))
                {
                    if (seconds > 1) seconds--;
                    c_interval.Text = seconds.ToString();
                    c_photoFrame.Interval = TimeSpan.FromSeconds(seconds);
                }
            }
        }

        private void UserControl_DragEnter(object sender, DragEventArgs e)
        {
            // Drag events on the whole control are forwarded only in FOLDER mode. In other modes
            // they keep WPF's default handling and the drop area is not involved.
            if (workingMode == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
            {
                Call_DragEnter(sender, e);
            }
        }

        private void UserControl_DragLeave(object sender, DragEventArgs e)
        {
            if (workingMode == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
            {
                Call_DragLeave(sender, e);
            }
        }

        private void UserControl_DragOver(object sender, DragEventArgs e)
        {
            if (workingMode == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
            {
                Call_DragOver(sender, e);
            }
        }

        private void UserControl_Drop(object sender, DragEventArgs e)
        {
            if (workingMode == AppLocalDefs.PHOTO_PHRAME_WORKING_MODE.FOLDER)
            {
                Call_Drop(sender, e);
            }
        }

        private void showSliders_Click(object sender, RoutedEventArgs e)
        {
            // Switches between Hidden and Visible; a Collapsed canvas is left as it is.
            if (canvas1.Visibility == Visibility.Hidden)
            {
                canvas1.Visibility = Visibility.Visible;
            }
            else if (canvas1.Visibility == Visibility.Visible)
            {
                canvas1.Visibility = Visibility.Hidden; 
            }
        }

        //Event handler is fired if the menu item is clicked to set the default values for the sliders 
        private void setDefaultValuesForSliders_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the button's handler so the menu item and the button set the same defaults.
            this.btnDefaultValues_Click(sender, e);
        }

        private void sliderScaleFromMin_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!preventChanges)
            {
                // Once loading is done, raising FromMin above FromMax pulls FromMax up to the
                // truncated value. For example, min 1600 with max 1500 sets max to 1600. Setting
                // max fires its own handler, which then finds the pair in order.
                if (sliderScaleFromMax != null && sliderScaleFromMax.Value < (int)sliderScaleFromMin.Value)
                    sliderScaleFromMax.Value = (int)sliderScaleFromMin.Value;
            }

            // The slider value is cut to an int before it goes to the frame. The label shows the
            // value read back from the frame, and its null check covers the handler firing during
            // XAML load before the label exists.
            c_photoFrame.ScaleFromMin = (int)sliderScaleFromMin.Value;
            if (lblScaleFromMinValue != null)
                lblScaleFromMinValue.Text = c_photoFrame.ScaleFromMin.ToString();
        }

        private void sliderScaleFromMax_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!preventChanges)
            {
                // The reverse of the FromMin rule: lowering FromMax below FromMin pulls FromMin
                // down to match.
                if (sliderScaleFromMin != null && sliderScaleFromMin.Value > (int)sliderScaleFromMax.Value)
                    sliderScaleFromMin.Value = (int)sliderScaleFromMax.Value;
            }

            c_photoFrame.ScaleFromMax = (int)sliderScaleFromMax.Value;
            if (lblScaleFromMaxValue != null)
                lblScaleFromMaxValue.Text = c_photoFrame.ScaleFromMax.ToString();
        }

        private void sliderScaleFromDividingFactor_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The dividing factors have no partner slider, so their values are sent with no range
            // check.
            c_photoFrame.ScaleFromDividingFactor = (int)sliderScaleFromDividingFactor.Value;
            if (lblDividingFactorScaleFromValue != null)
                lblDividingFactorScaleFromValue.Text = c_photoFrame.ScaleFromDividingFactor.ToString();
        }

        private void sliderScaleToMin_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if(!preventChanges){
                if(sliderScaleToMax != null && sliderScaleToMax.Value < (int)sliderScaleToMin.Value)
                    sliderScaleToMax.Value = (int)sliderScaleToMin.Value;
            }

            // Unlike the other sliders, ScaleToMin is sent as the raw double without truncation,
            // but the comparison above uses the truncated value.
            c_photoFrame.ScaleToMin = sliderScaleToMin.Value;
            if (lblScaleToMinValue != null)
                lblScaleToMinValue.Text = c_photoFrame.ScaleToMin.ToString();
        }

        private void sliderScaleToMax_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!preventChanges)
            {
                // Lowering ScaleToMax below ScaleToMin pulls ScaleToMin down to the truncated max.
                if (sliderScaleToMin != null && sliderScaleToMin.Value > (int)sliderScaleToMax.Value)
                    sliderScaleToMin.Value = (int)sliderScaleToMax.Value;
            }
            c_photoFrame.ScaleToMax = (int)sliderScaleToMax.Value;
            if (lblScaleToMaxValue != null)
                lblScaleToMaxValue.Text = c_photoFrame.ScaleToMax.ToString();
        }

        private void sliderScaleToDividingFactor_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            c_photoFrame.ScaleToDividingFactor = (int)sliderScaleToDividingFactor.Value;
            if (lblDividingFactorScaleToValue != null)
                lblDividingFactorScaleToValue.Text = c_photoFrame.ScaleToDividingFactor.ToString();
        }

        private void btnDefaultValues_Click(object sender, RoutedEventArgs e)
        {
            // Each assignment fires the slider's ValueChanged handler, so the defaults reach
            // c_photoFrame through the same path as a user drag. Setting each min before its max
            // matters. For example, if FromMax was 1000, setting FromMin to 1100 first lifts
            // FromMax to 1100, and the next line then sets it to 1500.
            sliderScaleFromMin.Value = 1100.00;
            sliderScaleFromMax.Value = 1500.00;
            sliderScaleFromDividingFactor.Value = 1000.00;
            sliderScaleToMin.Value = 1100.00;
            sliderScaleToMax.Value = 1500.00;
            sliderScaleToDividingFactor.Value = 1000.00;
            sliderMoveMin.Value = -50.00;
            sliderMoveMax.Value = 50.00;
            sliderMoveFromMin.Value = 0.00;
            sliderMoveFromMax.Value = 0.00;
        }

        private void sliderMoveMin_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!preventChanges)
            {
                // Raising MoveMin above MoveMax pulls MoveMax up to the truncated min. The
                // comparison uses the untruncated doubles.
                if (sliderMoveMin != null && sliderMoveMin.Value > sliderMoveMax.Value)
                    sliderMoveMax.Value = (int)sliderMoveMin.Value;
            }

            c_photoFrame.MoveMin = (int)sliderMoveMin.Value;
            if (lblMoveMinValue != null)
                lblMoveMinValue.Text = c_photoFrame.MoveMin.ToString();
        }

        private void sliderMoveMax_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!preventChanges)
            {
                // Lowering MoveMax below MoveMin pulls MoveMin down to match.
                if (sliderMoveMax != null && sliderMoveMax.Value < sliderMoveMin.Value)
                    sliderMoveMin.Value = (int)sliderMoveMax.Value;
            }

            c_photoFrame.MoveMax = (int)sliderMoveMax.Value;
            if (lblMoveMaxValue != null)
                lblMoveMaxValue.Text = c_photoFrame.MoveMax.ToString();
        }

        private void showHideTopBar_Click(object sender, RoutedEventArgs e)
        {
            ShowHideTopControlBar();
        }

        private void randomizeImages_Click(object sender, RoutedEventArgs e)
        {
            // Asks the frame to shuffle its own image list.
            c_photoFrame.RandomizeImageSources();
        }

        private void sliderMoveFromMin_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!preventChanges)
            {
                // Same ordering rule for the MoveFrom pair: a min above the max lifts the max.
                if (sliderMoveFromMin != null && sliderMoveFromMin.Value > sliderMoveFromMax.Value)
                    sliderMoveFromMax.Value = (int)sliderMoveFromMin.Value;
            }

            c_photoFrame.MoveFromMin = (int)sliderMoveFromMin.Value;
            if (lblMoveFromMinValue != null)
                lblMoveFromMinValue.Text = c_photoFrame.MoveFromMin.ToString();
        }

        private void sliderMoveFromMax_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!preventChanges)
            {
                // Lowering MoveFromMax below MoveFromMin pulls MoveFromMin down to match.
                if (sliderMoveFromMax != null && sliderMoveFromMax.Value < sliderMoveFromMin.Value)
                    sliderMoveFromMin.Value = (int)sliderMoveFromMax.Value;
            }

            c_photoFrame.MoveFromMax = (int)sliderMoveFromMax.Value;
            if (lblMoveFromMaxValue != null)
                lblMoveFromMaxValue.Text = c_photoFrame.MoveFromMax.ToString();
        }

        //------------------------------------------------------------------------------------------------------
        // END OF EVENT COLLECTION FOR FOLDER DROP
        //------------------------------------------------------------------------------------------------------

        #region Properties
        #region MainWindowObject
        public MainWindow MainWindowObject
        {
            get
            {
                return mainWindowObject;
            }
            set
            {
                mainWindowObject = value;
            }
        }
        #endregion

        #region DraggableForAppsContainer
        public ucDraggableForApps DraggableForAppsContainer
        {
            get
            {
                return draggableForAppsContainer;
            }
            set
            {
                draggableForAppsContainer = value;
            }
        }
        #endregion

        #region IsFullScreen
        public Boolean IsFullScreen
        {
            get
            {
                return isFullScreen;
            }
            set
            {
                isFullScreen = value;
            }
        }
        #endregion

        #region WidthBeforeFullScreen
        public Double WidthBeforeFullScreen
        {
            get
            {
                return widthBeforeFullScreen;
            }
            set
            {
                widthBeforeFullScreen = value;
            }
        }
        #endregion

        #region HeightBeforeFullScreen
        public Double HeightBeforeFullScreen
        {
            get
            {
                return heightBeforeFullScreen;
            }
            set
            {
                heightBeforeFullScreen = value;
            }
        }
        #endregion

        #region VisibilityOfTopBarBeforeFullScreen
        public Visibility StateofTopBarBeforeFullScreen
        {
            get
            {
                return stateofTopBarBeforeFullScreen;
            }
            set
            {
                stateofTopBarBeforeFullScreen = value;
            }
        }
        #endregion

        #region LeftBeforeFullScreen
        public Double LeftBeforeFullScreen
        {
            get
            {
                return leftBeforeFullScreen;
            }
            set
            {
                leftBeforeFullScreen = value;
            }
        }
        #endregion

        #region TopBeforeFullScreen
        public Double TopBeforeFullScreen
        {
            get
            {
                return topBeforeFullScreen;
            }
            set
            {
                topBeforeFullScreen = value;
            }
        }
        #endregion

        #endregion


        #region ContextMenuEventHandlers
        private void fullScreen_Click(object sender, RoutedEventArgs e)
        {
            // The window's icon is copied from the main window. The rest of the switch runs only
            // when a draggable container has been assigned.
            FullScreenWindow fullScreenWindow = new FullScreenWindow();
            fullScreenWindow.Icon = mainWindowObject.Icon;
            if (fullScreenWindow != null && draggableForAppsContainer != null)
            {
                fullScreenWindow.WindowStyle = System.Windows.WindowStyle.None; 
                // The window is sized to the primary screen at the origin and then maximized with
                // no border. These width and height values are also used below to size the
                // control.
                fullScreenWindow.Width = SystemParameters.PrimaryScreenWidth;
                fullScreenWindow.Height = SystemParameters.PrimaryScreenHeight;
                fullScreenWindow.Top = 0;
                fullScreenWindow.Left = 0;
                fullScreenWindow.WindowState = System.Windows.WindowState.Maximized; 

                // The container's canvas position is saved before it is set to 0,0.
                leftBeforeFullScreen = Canvas.GetLeft(draggableForAppsContainer);
                topBeforeFullScreen = Canvas.GetTop(draggableForAppsContainer); 
                Canvas.SetLeft(this, 0);
                Canvas.SetTop(this, 0);
                this.Width = fullScreenWindow.Width;
                this.Height = fullScreenWindow.Height;
                // The container and its CopyControl are resized and placed at the origin along
                // with this control, so all three fill the screen.
                draggableForAppsContainer.Width = this.Width;
                draggableForAppsContainer.Height = this.Height;
                draggableForAppsContainer.CopyControl.Width = this.Width;
                draggableForAppsContainer.CopyControl.Height = this.Height;
                Canvas.SetLeft(draggableForAppsContainer, 0);
                Canvas.SetTop(draggableForAppsContainer, 0);
                Canvas.SetLeft(draggableForAppsContainer.CopyControl, 0);
                Canvas.SetTop(draggableForAppsContainer.CopyControl, 0);
                // The container is removed from the main window's canvas before it is added to the
                // full-screen canvas. A WPF element can have only one visual parent, so adding it
                // first would throw.
                mainWindowObject.canvasTop.Children.Remove(draggableForAppsContainer);
                fullScreenWindow.canvas1.Children.Add(draggableForAppsContainer);
                // Dragging, resizing, rotating, key deletion and double-click duplication are all
                // turned off while the container fills the screen.
                draggableForAppsContainer.CanBeDragged = false;
                draggableForAppsContainer.CanBeResized = false;
                draggableForAppsContainer.CanBeRotated = false;
                draggableForAppsContainer.CanBeDeletedFromKey = false;
                draggableForAppsContainer.CanBeDuplicatedWhenDoubleClicked = false; 
                // The window gets references to both the container and this control.
                fullScreenWindow.DraggableForAppsContainer = draggableForAppsContainer;
                fullScreenWindow.ChildUcPhotoPhrame = this;
                // ActualWidth and ActualHeight still hold the last rendered size, because the
                // Width and Height set above take effect only at the next layout pass.
                widthBeforeFullScreen = this.ActualWidth;
                heightBeforeFullScreen = this.ActualHeight;
                // The top bar's state is saved before the bar is collapsed, so the earlier value
                // is kept.
                stateofTopBarBeforeFullScreen = whiteRectangle.Visibility;
                ShowHideTopControlBar(Visibility.Collapsed);
                isFullScreen = true; 
                fullScreenWindow.Show();
                // Moves to the next image at once after the window opens, without waiting for the
                // switch timer.
                c_photoFrame.LoadNextImage(); 
            }
        }       
        #endregion
    }
}
