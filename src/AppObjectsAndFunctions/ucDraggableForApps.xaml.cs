/*
 * A WPF user control that shows one image on a parent canvas and changes it with the mouse. A left
 * press raises ControlWasClickedEvent and tells the main window. After that, a double click
 * duplicates the control, a Shift press rotates it, a Ctrl press starts a resize and a plain press
 * starts a move. A move or resize captures the mouse and stores the starting position and size,
 * and each later mouse move recomputes from them until the button goes up.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AppObjectsAndFunctions
{
    // A movable image on a canvas: it is selected, dragged, resized, rotated, duplicated and deleted with the mouse
    public partial class ucDraggableForApps : UserControl
    {
        // The images that ImagePathResources loads are in this assembly
        private const string RESOURCES_PATH = "pack://application:,,,/WPFAnimatedWaterEffectResources;component/";
        // Degrees of one rotation step
        private const double ROTATION_STEP = 5;
        // The smallest size a control is resized to
        private const double MINIMUM_SIZE = 10;
        // How far a duplicate is placed from its original
        private const double DUPLICATE_OFFSET = 20;

        /// <summary>
        /// Raised on each mouse move of a move drag, never while resizing.
        /// </summary>
        public event EventHandler<EventArgs> ControlMovedEvent;
        /// <summary>
        /// Raised by the delete menu item; the control does not take itself off the canvas, so a
        /// handler has to.
        /// </summary>
        public event EventHandler<EventArgs> ControlDeletedEvent;
        /// <summary>
        /// Raised on every left press, each click of a double click included, before any other
        /// handling.
        /// </summary>
        public event EventHandler<EventArgs> ControlWasClickedEvent;
        /// <summary>
        /// The sender is the new control, already on the canvas with its copy control and rotation.
        /// </summary>
        public event EventHandler<EventArgs> ControlWasDuplicatedEvent;

        private Canvas parentCanvas;
        private InterfaceMainWindow referenceToMainWindow;
        private string imagePathResources;
        private ImageSource copyOfImageSource;
        private string imageTooltipText;

        private Object objectToStoreValue;
        private Object objectToStoreSecondValue;
        private Object objectToStoreThirdValue;
        private Object objectToStoreTenthValue;

        /// <summary>
        /// Each of the first five flags gates one mouse action; the rest are only stored and read
        /// back by this class.
        /// </summary>
        private bool canBeDragged = true;
        private bool canBeResized = true;
        private bool canBeRotated = true;
        private bool canBeDeletedFromKey = true;
        private bool canBeDuplicatedWhenDoubleClicked = true;
        private bool allowSizeHigherThan200ForTrial = false;
        private bool isPartOfMenu = false;
        private bool enableLakeEffect = false;
        private bool isCopyControl = false;
        private ucDraggableForApps copyControl;
        private UIElement coordinatesImageControl = null;
        /// <summary>
        /// A percentage kept apart from the WPF Opacity, which runs from 0 to 1; setting one does
        /// not change the other.
        /// </summary>
        private int savedOpacity = 100;
        /// <summary>
        /// Degrees, never wrapped: ten left-Shift clicks from 0 give -50.
        /// </summary>
        private double angle = 0;

        // The mouse drag in progress: moving (else resizing), from where
        private bool isMoving = false;
        /// <summary>
        /// Every mouse move measures from this snapshot, not from the previous move, so the result
        /// depends only on the current mouse position.
        /// </summary>
        private Point dragStartMouse;
        private double dragStartLeft;
        private double dragStartTop;
        private double dragStartWidth;
        private double dragStartHeight;

        // Create the control for this canvas; the caller adds it to the canvas
        public ucDraggableForApps(Canvas parentCanvasParam)
        {
            InitializeComponent();
            this.parentCanvas = parentCanvasParam;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(UserControl_MouseLeftButtonDown);
        }

        // Select the control, then rotate, duplicate or start a drag
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ControlWasClickedEvent != null)
            {
                ControlWasClickedEvent(this, EventArgs.Empty);
            }
            if (referenceToMainWindow != null)
            {
                referenceToMainWindow.SetLastUcClickedFromUcDraggableForApps(this);
            }

            // The first click of the double click has already started a drag and captured the
            // mouse, so StopDragging releases it; the return means a double click never rotates or
            // drags.
            if (e.ClickCount == 2)
            {
                if (canBeDuplicatedWhenDoubleClicked)
                {
                    StopDragging();
                    Duplicate();
                }
                return;
            }

            // Shift comes before Ctrl: Shift with Ctrl rotates and returns without starting a
            // drag.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                if (canBeRotated)
                {
                    // Left Shift is tested first, so with both Shift keys down the step is -5;
                    // only Right Shift alone gives +5.
                    angle = angle + (Keyboard.IsKeyDown(Key.LeftShift) ? -ROTATION_STEP : ROTATION_STEP);
                    UpdateImageRotationBasedOnAngle();
                }
                return;
            }

            bool control = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            // Ctrl never falls back to moving: with Ctrl down and resizing off, both are false and
            // nothing is captured.
            bool isResizing = control && canBeResized;
            isMoving = !control && canBeDragged;
            if (isMoving || isResizing)
            {
                // Positions are taken relative to the canvas, not the control, because the control
                // itself moves during the drag and may be rotated.
                dragStartMouse = e.GetPosition(parentCanvas);
                // Canvas.GetLeft and GetTop read NaN when the host never set them, and the sums in
                // UserControl_MouseMove then stay NaN.
                dragStartLeft = Canvas.GetLeft(this);
                dragStartTop = Canvas.GetTop(this);
                dragStartWidth = this.ActualWidth;
                dragStartHeight = this.ActualHeight;
                // Capture keeps moves and the release coming to this control even when the pointer
                // leaves it; Handled stops the press from bubbling further up.
                this.CaptureMouse();
                e.Handled = true;
            }
        }

        // Tell the main window, then move or resize while a drag is in progress
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (referenceToMainWindow != null)
            {
                referenceToMainWindow.MouseMovedInPictureBox(this);
            }

            // A drag holds the mouse capture until the button is released
            if (!this.IsMouseCaptured)
            {
                return;
            }

            // Example: a press at (100, 50) with left 30 and top 40, then the mouse at (130, 45),
            // gives deltas 30 and -5, so the control moves to left 60, top 35.
            Point position = e.GetPosition(parentCanvas);
            double deltaX = position.X - dragStartMouse.X;
            double deltaY = position.Y - dragStartMouse.Y;

            if (isMoving)
            {
                Canvas.SetLeft(this, dragStartLeft + deltaX);
                Canvas.SetTop(this, dragStartTop + deltaY);
                if (ControlMovedEvent != null)
                {
                    ControlMovedEvent(this, EventArgs.Empty);
                }
            }
            else
            {
                // The top-left corner stays put while the bottom-right follows the mouse; from
                // width 50, dragging 60 pixels left gives -10, raised to MINIMUM_SIZE 10.
                double width = Math.Max(MINIMUM_SIZE, dragStartWidth + deltaX);
                double height = Math.Max(MINIMUM_SIZE, dragStartHeight + deltaY);
                this.Width = AppCanvasOperations.LimitSideForTrial(this, width);
                this.Height = AppCanvasOperations.LimitSideForTrial(this, height);
            }
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StopDragging();
        }

        private void StopDragging()
        {
            // MouseMove tests the capture, not isMoving, so releasing the capture is what ends a
            // drag.
            isMoving = false;
            if (this.IsMouseCaptured)
            {
                this.ReleaseMouseCapture();
            }
        }

        // A new control on the same canvas with the same image, size, opacity, angle and stored values
        private void Duplicate()
        {
            // The new control has no handlers on its own events until some are added.
            ucDraggableForApps duplicate = new ucDraggableForApps(parentCanvas);
            duplicate.Image1.Source = this.Image1.Source;
            duplicate.imagePathResources = this.imagePathResources;
            duplicate.copyOfImageSource = this.copyOfImageSource;
            duplicate.ImageTooltipText = this.imageTooltipText;
            duplicate.Width = this.ActualWidth;
            duplicate.Height = this.ActualHeight;
            duplicate.savedOpacity = this.savedOpacity;
            duplicate.Opacity = this.Opacity;
            duplicate.angle = this.angle;
            duplicate.objectToStoreValue = this.objectToStoreValue;
            duplicate.objectToStoreSecondValue = this.objectToStoreSecondValue;
            duplicate.objectToStoreThirdValue = this.objectToStoreThirdValue;
            duplicate.referenceToMainWindow = this.referenceToMainWindow;
            duplicate.ShowHideBorderForImage(this.IsImageBorderVisible);

            parentCanvas.Children.Add(duplicate);
            // Example: an original at left 100, top 60 gets a duplicate at 120, 80; this comes
            // before the copy control is made, which copies these values.
            Canvas.SetLeft(duplicate, Canvas.GetLeft(this) + DUPLICATE_OFFSET);
            Canvas.SetTop(duplicate, Canvas.GetTop(this) + DUPLICATE_OFFSET);
            duplicate.CreateCopyControlAfterLoadingProject();
            duplicate.UpdateImageRotationBasedOnAngle();

            if (ControlWasDuplicatedEvent != null)
            {
                ControlWasDuplicatedEvent(duplicate, EventArgs.Empty);
            }
        }

        // Rotate the control about its centre by its angle
        public void UpdateImageRotationBasedOnAngle()
        {
            // Origin (0.5, 0.5) is relative to the rendered size, so the control turns about its
            // centre; a render transform leaves layout alone, so Left, Top, Width and Height stay
            // unrotated.
            this.RenderTransformOrigin = new Point(0.5, 0.5);
            // Replaces any earlier RenderTransform rather than adding to it, so the shown rotation
            // always equals angle.
            this.RenderTransform = new RotateTransform(angle);
        }

        // Make the hidden copy control: no image, at the same place and size on the same canvas
        public void CreateCopyControlAfterLoadingProject()
        {
            // Copies Width and Height, not the actual size, so it should run after they are set,
            // as Duplicate does.
            copyControl = new ucDraggableForApps(parentCanvas);
            copyControl.isCopyControl = true;
            // Hidden, so it is not drawn and gets no mouse input.
            copyControl.Visibility = Visibility.Hidden;
            copyControl.Width = this.Width;
            copyControl.Height = this.Height;
            parentCanvas.Children.Add(copyControl);
            Canvas.SetLeft(copyControl, Canvas.GetLeft(this));
            Canvas.SetTop(copyControl, Canvas.GetTop(this));
        }

        // Show or hide the border around the image
        public void ShowHideBorderForImage(bool show)
        {
            // Hidden, unlike Collapsed, keeps the border's layout space, so the image does not
            // shift.
            border1.Visibility = show ? Visibility.Visible : Visibility.Hidden;
        }

        public bool IsImageBorderVisible
        {
            get { return border1.Visibility == Visibility.Visible; }
        }

        // Take the context menu away
        public void DisableContextMenu()
        {
            this.ContextMenu = null;
        }

        private void deleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (ControlDeletedEvent != null)
            {
                ControlDeletedEvent(this, EventArgs.Empty);
            }
        }

        // Run a command on the control; SAVE_IMAGE_TO_CLIPBOARD puts its image on the clipboard
        public void CallCommand(string command, Object obj)
        {
            // ToUpper makes the match ignore case; any other command, or an image that is not a
            // BitmapSource, does nothing.
            if (command.ToUpper().Equals("SAVE_IMAGE_TO_CLIPBOARD") && Image1.Source is BitmapSource)
            {
                Clipboard.SetImage((BitmapSource)Image1.Source);
            }
        }

        // The control is going: it stops listening to the mouse button
        public void RemoveListeningToMouseDownEventOfImageWarperWinForm()
        {
            StopDragging();
            // A new delegate of the same method and target equals the one added in the
            // constructor, so this removes that subscription.
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(UserControl_MouseLeftButtonDown);
        }

        // Write the order number, position, size, opacity and angle of the control to the trace output
        public void Call_WriteSomething()
        {
            Trace.WriteLine("ucDraggableForApps " + objectToStoreValue + ": left " + Canvas.GetLeft(this) + ", top " + Canvas.GetTop(this)
                + ", width " + this.ActualWidth + ", height " + this.ActualHeight + ", opacity " + savedOpacity + ", angle " + angle);
        }

        #region Properties
        public InterfaceMainWindow ReferenceToMainWindow
        {
            get { return referenceToMainWindow; }
            set { referenceToMainWindow = value; }
        }

        // Setting the path loads that image of the resources assembly
        public string ImagePathResources
        {
            get { return imagePathResources; }
            set
            {
                imagePathResources = value;
                // The same BitmapImage goes to Image1 and copyOfImageSource, so both refer to one
                // bitmap.
                BitmapImage bitmapImage = new BitmapImage(new Uri(RESOURCES_PATH + value, UriKind.Absolute));
                Image1.Source = bitmapImage;
                copyOfImageSource = bitmapImage;
            }
        }

        public ImageSource CopyOfImageSource
        {
            get { return copyOfImageSource; }
            set { copyOfImageSource = value; }
        }

        public string ImageTooltipText
        {
            get { return imageTooltipText; }
            set
            {
                imageTooltipText = value;
                this.ToolTip = value;
            }
        }

        public Object ObjectToStoreValue
        {
            get { return objectToStoreValue; }
            set { objectToStoreValue = value; }
        }

        public Object ObjectToStoreSecondValue
        {
            get { return objectToStoreSecondValue; }
            set { objectToStoreSecondValue = value; }
        }

        public Object ObjectToStoreThirdValue
        {
            get { return objectToStoreThirdValue; }
            set { objectToStoreThirdValue = value; }
        }

        public Object ObjectToStoreTenthValue
        {
            get { return objectToStoreTenthValue; }
            set { objectToStoreTenthValue = value; }
        }

        public bool CanBeDragged
        {
            get { return canBeDragged; }
            set { canBeDragged = value; }
        }

        public bool CanBeResized
        {
            get { return canBeResized; }
            set { canBeResized = value; }
        }

        public bool CanBeRotated
        {
            get { return canBeRotated; }
            set { canBeRotated = value; }
        }

        public bool CanBeDeletedFromKey
        {
            get { return canBeDeletedFromKey; }
            set { canBeDeletedFromKey = value; }
        }

        public bool CanBeDuplicatedWhenDoubleClicked
        {
            get { return canBeDuplicatedWhenDoubleClicked; }
            set { canBeDuplicatedWhenDoubleClicked = value; }
        }

        public bool AllowSizeHigherThan200ForTrial
        {
            get { return allowSizeHigherThan200ForTrial; }
            set { allowSizeHigherThan200ForTrial = value; }
        }

        public bool IsPartOfMenu
        {
            get { return isPartOfMenu; }
            set { isPartOfMenu = value; }
        }

        public bool EnableLakeEffect
        {
            get { return enableLakeEffect; }
            set { enableLakeEffect = value; }
        }

        public bool IsCopyControl
        {
            // Only CreateCopyControlAfterLoadingProject sets it, and only on the control it
            // creates.
            get { return isCopyControl; }
        }

        public ucDraggableForApps CopyControl
        {
            get { return copyControl; }
        }

        public UIElement CoordinatesImageControl
        {
            get { return coordinatesImageControl; }
        }

        // The opacity in percent
        public int SavedOpacity
        {
            get { return savedOpacity; }
            set { savedOpacity = value; }
        }
        #endregion
    }
}
