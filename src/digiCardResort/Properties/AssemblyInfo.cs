using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General information about the assembly; ObveRix.Utilities.ApplicationInfo reads the title,
// company and copyright.

[assembly: AssemblyTitle("digiCardResort")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("ObveRix")]
[assembly: AssemblyProduct("digiCardResort")]
[assembly: AssemblyCopyright("Copyright © ObveRix 2026")]
[assembly: ComVisible(false)]
[assembly: InternalsVisibleTo("digiCardResort.Tests")]

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
