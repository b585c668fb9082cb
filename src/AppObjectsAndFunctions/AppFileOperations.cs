using System;
using System.IO;

namespace AppObjectsAndFunctions
{
    // File operations shared by the applications
    public class AppFileOperations
    {
        public AppFileOperations()
        {
        }

        // Write the text into the file, replacing it if it exists; false when the file cannot be written
        public bool CreateTextFile(string filePath, string text)
        {
            try
            {
                File.WriteAllText(filePath, text);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
