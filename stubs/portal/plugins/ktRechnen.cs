using System.Reflection;

[assembly: AssemblyTitle("Rechentest")]
[assembly: AssemblyDescription("Beispiel-KT-Programm des Portal-Stand-ins: Rechentest.")]
[assembly: AssemblyFileVersion("1.0.0.0")]
