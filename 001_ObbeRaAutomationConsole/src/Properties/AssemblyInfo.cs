using System.Reflection;
using System.Runtime.InteropServices;

// The product name is the caption of every message box (Application.ProductName).
[assembly: AssemblyTitle("ObbeRa Automation Console")]
[assembly: AssemblyDescription("Edits the Automation.config of the ObbeRa Automation Server")]
[assembly: AssemblyCompany("ObbeRa Software")]
[assembly: AssemblyProduct("ObbeRa Automation Console")]
[assembly: AssemblyCopyright("Copyright © ObbeRa Software")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
