using System.Runtime.CompilerServices;

// The tests reach the loader, schedules and job context the way the console and service do.
[assembly: InternalsVisibleTo("ObbeRa.Tests")]
