/*
 * Tests whether each folder in a tree can be written and read back by creating, reading and
 * deleting a small file in it. CheckAcessSuccess walks the tree depth first and calls
 * manualCheckFolder on a folder after its subfolders, appending each path to one of two static
 * report strings. Those strings are never cleared here, so successive calls keep adding lines.
 */
namespace ralriVel
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    public static class CheckAccessRights
    {
        public static string BaseFolder = "";
        public static string statusFoldersNoSuccess = "";
        public static string statusFoldersSuccess = "";

        /// <summary>
        /// Returns false if this folder or any folder below it fails; one child's failure does not
        /// stop its siblings from being checked.
        /// </summary>
        public static bool CheckAcessSuccess(string path)
        {
            bool result = true;
            try
            {
                string[] directories = Directory.GetDirectories(path);
                if (directories.GetUpperBound(0) != -1)
                {
                    for (int i = 0; i <= directories.GetUpperBound(0); i++)
                    {
                        if (!CheckAcessSuccess(directories[i]))
                        {
                            result = false;
                        }
                    }
                }
                // Runs after the children, so a folder whose own test passes is still listed as a
                // success even when result is already false because of a child.
                if (!manualCheckFolder(path))
                {
                    statusFoldersNoSuccess = statusFoldersNoSuccess + " -  " + path + Environment.NewLine;
                    return false;
                }
                statusFoldersSuccess = statusFoldersSuccess + " -  " + path + Environment.NewLine;
            }
            catch
            {
                // Reached when listing subfolders or the probe throws; this entry lacks the
                // leading space the other failure entry has.
                statusFoldersNoSuccess = statusFoldersNoSuccess + "-  " + path + Environment.NewLine;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A failed write or a mismatched read sets result to false, but the remaining steps still
        /// run; a missing folder or a failed delete returns false at once. Any readtest.txt already
        /// in the folder is overwritten and then removed.
        /// </summary>
        public static bool manualCheckFolder(string path)
        {
            bool result = true;
            try
            {
                if (!Directory.Exists(path))
                {
                    return false;
                }
                TextWriter writer;
                try
                {
                    writer = new StreamWriter(path + @"\readtest.txt");
                    writer.Write("ReadTest");
                    writer.Close();
                }
                catch
                {
                    result = false;
                }
                string content = "";
                try
                {
                    TextReader reader = new StreamReader(path + @"\readtest.txt");
                    content = reader.ReadToEnd();
                    reader.Close();
                    if (content != "ReadTest")
                    {
                        result = false;
                    }
                }
                catch
                {
                    result = false;
                }
                try
                {
                    File.Delete(path + @"\readtest.txt");
                    return result;
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }
    }
}
