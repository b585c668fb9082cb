using System;

namespace AppObjectsAndFunctions
{
    // What a ucDraggableForApps calls on the main window of its application
    public interface InterfaceMainWindow
    {
        // Make this control the selected one
        void SetLastUcClickedFromUcDraggableForApps(Object ucToSetAsLastUcClicked);

        // The mouse moved over this control
        void MouseMovedInPictureBox(Object mouseMovedInThisUcDraggableForApps);
    }
}
