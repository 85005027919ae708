// The host's part (the device), a stand-in of the phone: `dotnet run --project stubs/Device -- --ws URL` starts the app and
// reads one command a line from stdin, printing the screen after each (see Phone.Help).
using System;

namespace NorveLio.Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var ws = "http://127.0.0.1:8181";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--ws" && i + 1 < args.Length) ws = args[++i];
                else if (args[i].StartsWith("--ws=")) ws = args[i].Substring(5);
                else if (args[i] == "--help" || args[i] == "-h") { Console.WriteLine("usage: Device [--ws URL]   (stdin: " + Phone.Help + ")"); return 0; }
            }
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            // The screen goes to stdout; what the app writes with Console (Android's logcat) goes to stderr.
            var screen = Console.Out;
            Console.SetOut(Console.Error);
            using (var phone = new Phone(ws))
            {
                screen.Write(phone.Start());
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var cmd = line.Trim();
                    if (cmd.Length == 0 || cmd.StartsWith("#")) continue;
                    screen.WriteLine("> " + cmd);
                    if (cmd == "quit" || cmd == "exit") break;
                    screen.Write(phone.Run(cmd));
                    screen.Flush();
                }
            }
            return 0;
        }
    }
}
