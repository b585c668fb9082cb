using System.Windows.Forms;

namespace AppObjectsAndFunctions
{
    // Dialogs that only Windows Forms offers
    public class AppWinFormsOperations
    {
        public AppWinFormsOperations()
        {
        }

        // Let the user choose a folder; string.Empty when the dialog is cancelled
        public string BrowserForFolder(string startFolder)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.SelectedPath = startFolder;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    return folderBrowserDialog.SelectedPath;
                }
            }
            return string.Empty;
        }
    }
}
