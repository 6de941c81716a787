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

        public static bool CheckAcessSuccess(string path)
        {
            bool flag = true;
            try
            {
                string[] directories = Directory.GetDirectories(path);
                if (directories.GetUpperBound(0) != -1)
                {
                    for (int i = 0; i <= directories.GetUpperBound(0); i++)
                    {
                        if (!CheckAcessSuccess(directories[i]))
                        {
                            flag = false;
                        }
                    }
                }
                if (!manualCheckFolder(path))
                {
                    statusFoldersNoSuccess = statusFoldersNoSuccess + " -  " + path + Environment.NewLine;
                    return false;
                }
                statusFoldersSuccess = statusFoldersSuccess + " -  " + path + Environment.NewLine;
            }
            catch
            {
                statusFoldersNoSuccess = statusFoldersNoSuccess + "-  " + path + Environment.NewLine;
                flag = false;
            }
            return flag;
        }

        public static bool manualCheckFolder(string path)
        {
            bool flag = true;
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
                    flag = false;
                }
                string str = "";
                try
                {
                    str = "";
                    TextReader reader = new StreamReader(path + @"\readtest.txt");
                    str = reader.ReadToEnd();
                    reader.Close();
                    if (str != "ReadTest")
                    {
                        flag = false;
                    }
                }
                catch
                {
                    flag = false;
                }
                try
                {
                    File.Delete(path + @"\readtest.txt");
                    return flag;
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                flag = false;
            }
            return flag;
        }
    }
}
