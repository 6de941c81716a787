using System.Reflection;

[assembly: AssemblyTitle("Lesetest")]
[assembly: AssemblyDescription("Beispiel-KT-Programm des Portal-Stand-ins: Lesetest.")]
[assembly: AssemblyFileVersion("2.1.0.0")]
