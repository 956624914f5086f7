// Platform stand-in for running the MAUI app on Linux as text: the console loop. Arguments: the server
// root (default http://127.0.0.1:5080/) and the data folder (default ./hostdata). Commands come from
// the terminal or a piped file, one a line.
using MauiHost.Platform;

var serverRoot = args.Length > 0 ? args[0] : HostPlatform.DefaultServerRoot;
var dataDirectory = args.Length > 1 ? args[1] : "hostdata";

var host = HostPlatform.Start(() => VelbeDex.MauiProgram.CreateMauiApp(), serverRoot, dataDirectory);
Console.WriteLine(host.Show());
Console.WriteLine("(" + HostPlatform.Help + ")");
while (Console.ReadLine() is { } line)
{
    if (line.Trim() == "quit")
    {
        break;
    }
    // a piped command is echoed; a typed one is already on the screen
    Console.WriteLine(Console.IsInputRedirected ? "> " + line : "");
    try
    {
        Console.WriteLine(host.Run(line));
    }
    catch (CommandException ex)
    {
        Console.WriteLine("! " + ex.Message);
    }
}
