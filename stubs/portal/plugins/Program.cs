// Shared code of the stand-in portal's KT-Programme: each run appends a line to gestartet.txt
// beside the exe, so that a start can be seen. The program starts it by a path with backslashes,
// which are turned into separators here.
using System;
using System.IO;
using System.Reflection;

internal static class Program
{
    private static void Main()
    {
        string title = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title;
        string line = title + " gestartet: " + DateTime.Now;
        File.AppendAllText(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/')), "gestartet.txt"), line + Environment.NewLine);
        Console.WriteLine(line);
    }
}
