using System.Runtime.CompilerServices;

// The tests reach the loader, schedules and job context the way the console and service do.
[assembly: InternalsVisibleTo("ObbeRa.Tests")]
// The console encrypts passwords with the server's Crypto.
[assembly: InternalsVisibleTo("ObbeRa.AutomationConsole")]
