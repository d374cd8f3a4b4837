using System.IO;

namespace BusinessLayer
{
    public static class BL_General
    {
        /// <summary>
        /// Appends content as one line to the file; a path joined with backslashes lands in the same
        /// folder on this OS too.
        /// </summary>
        public static void InsertDataToFile(string content, string path)
        {
            File.AppendAllText(path.Replace('\\', Path.DirectorySeparatorChar), content + System.Environment.NewLine);
        }
    }
}
