using System;
using System.Collections;
using System.IO;

namespace AppObjectsAndFunctions
{
    // String operations shared by the applications
    public class AppStringOperations
    {
        public AppStringOperations()
        {
        }

        // Read a file of KEY<separator>value lines into a table of keys and values, both trimmed.
        // A line without the separator is skipped, and the value is all that follows the first
        // separator, so it may hold the separator itself. Null when the file cannot be read.
        public Hashtable ReadPropertiesFromFileInHashTable(string filePath, string separator)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filePath);
            }
            catch (Exception)
            {
                return null;
            }

            Hashtable properties = new Hashtable();
            foreach (string line in lines)
            {
                int separatorIndex = line.IndexOf(separator, StringComparison.Ordinal);
                if (separatorIndex < 0)
                {
                    continue;
                }

                string key = line.Substring(0, separatorIndex).Trim();
                string value = line.Substring(separatorIndex + separator.Length).Trim();
                properties[key] = value;
            }

            return properties;
        }
    }
}
