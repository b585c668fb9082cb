/*
 * Shows a photo frame full-screen and puts it back on close. Callers must set
 * DraggableForAppsContainer and ChildUcPhotoPhrame first, because CloseFullScreen uses both
 * without null checks. Pressing Escape or any mouse button runs CloseFullScreen. It turns the
 * container's editing flags back on and restores the size and position saved on the photo frame.
 * It then moves the container from canvas1 to the main window's canvasTop, closes this window and
 * loads the frame's next image.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Interop;

namespace KenBurnsEffect
{
    /// <summary>
    /// Interaction logic for FullScreenWindow.xaml
    /// </summary>
    public partial class FullScreenWindow : Window
    {
        private AppObjectsAndFunctions.ucDraggableForApps draggableForAppsContainer;
        private PhotoFrameSample.ucPhotoPhrame childUcPhotoPhrame;

        public FullScreenWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read-only access to canvas1, the canvas that CloseFullScreen removes the container from.
        /// </summary>
        public System.Windows.Controls.Canvas Canvas1
        {
            get { return canvas1; }
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                CloseFullScreen();
            }
        }

        public void CloseFullScreen()
        {
            // All five flags are set to true, whatever they were before full screen.
            DraggableForAppsContainer.CanBeDragged = true;
            DraggableForAppsContainer.CanBeResized = true;

            DraggableForAppsContainer.CanBeRotated = true;
            DraggableForAppsContainer.CanBeDeletedFromKey = true;
            DraggableForAppsContainer.CanBeDuplicatedWhenDoubleClicked = true;

            // The saved size goes to the container first, and CopyControl and the frame copy it so
            // all three match.
            DraggableForAppsContainer.Width = ChildUcPhotoPhrame.WidthBeforeFullScreen;
            DraggableForAppsContainer.Height = ChildUcPhotoPhrame.HeightBeforeFullScreen;

            DraggableForAppsContainer.CopyControl.Width = DraggableForAppsContainer.Width;
            DraggableForAppsContainer.CopyControl.Height = DraggableForAppsContainer.Height;

            ChildUcPhotoPhrame.Width = DraggableForAppsContainer.Width;
            ChildUcPhotoPhrame.Height = DraggableForAppsContainer.Height;

            ChildUcPhotoPhrame.ShowHideTopControlBar(ChildUcPhotoPhrame.StateofTopBarBeforeFullScreen);

            // A WPF element can have only one parent, so it must leave canvas1 before
            // canvasTop.Children.Add, or that call throws.
            canvas1.Children.Remove(DraggableForAppsContainer);

            ChildUcPhotoPhrame.ShowHideTopControlBar(ChildUcPhotoPhrame.StateofTopBarBeforeFullScreen);

            ChildUcPhotoPhrame.MainWindowObject.canvasTop.Children.Add(DraggableForAppsContainer);
            // Position is set after the move, and CopyControl gets the same coordinates.
            Canvas.SetLeft(DraggableForAppsContainer, ChildUcPhotoPhrame.LeftBeforeFullScreen);
            Canvas.SetTop(DraggableForAppsContainer, ChildUcPhotoPhrame.TopBeforeFullScreen);

            Canvas.SetLeft(DraggableForAppsContainer.CopyControl, ChildUcPhotoPhrame.LeftBeforeFullScreen);
            Canvas.SetTop(DraggableForAppsContainer.CopyControl, ChildUcPhotoPhrame.TopBeforeFullScreen);

            Close();

            ChildUcPhotoPhrame.IsFullScreen = false;
            ChildUcPhotoPhrame.LoadNextImageForPhotoPhrame();
        }

        public AppObjectsAndFunctions.ucDraggableForApps DraggableForAppsContainer
        {
            get { return draggableForAppsContainer; }
            set { draggableForAppsContainer = value; }
        }

        public PhotoFrameSample.ucPhotoPhrame ChildUcPhotoPhrame
        {
            get { return childUcPhotoPhrame; }
            set { childUcPhotoPhrame = value; }
        }

        /// <summary>
        /// Any mouse button pressed anywhere in the window leaves full screen.
        /// </summary>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CloseFullScreen();
        }
    }
}
