// Test support: the app on the device (stubs/Device) against the campus web service (stubs/CampusWS)
// started in-process on 127.0.0.1, each test with a fresh service (it keeps what was read), phone,
// database and Download folder.
using System.Runtime.CompilerServices;
using CampusWS;
using Microsoft.AspNetCore.Builder;
using NorveLio.Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorveLio.Tests;

public sealed class TestApp : IDisposable
{
    public static readonly string Home = Path.Combine(Path.GetTempPath(), "norvelio-tests-" + Environment.ProcessId);
    public static string DownloadDir => Path.Combine(Home, "device", "Download");
    readonly WebApplication service = CampusServer.Start();

    // The app keeps its SQLite file in $HOME and the device its Download folder in NORVELIO_DEVICE_DIR:
    // a test run works in its own folder.
    [ModuleInitializer]
    internal static void UseOwnHome()
    {
        Directory.CreateDirectory(Home);
        Environment.SetEnvironmentVariable("HOME", Home);
        Environment.SetEnvironmentVariable("NORVELIO_DEVICE_DIR", Path.Combine(Home, "device"));
    }

    public string ServiceUrl => service.Urls.First();

    /// <summary>Forgets what an earlier test stored: the database and the downloads.</summary>
    public static void Wipe()
    {
        File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "db_sqlite-net.db"));
        if (Directory.Exists(DownloadDir)) Directory.Delete(DownloadDir, true);
    }

    public Phone Phone { get; }
    public string Screen { get; private set; }

    /// <summary>A phone whose app starts at its launcher activity; wipe: false keeps the stored data.</summary>
    public TestApp(bool wipe = true)
    {
        if (wipe) Wipe();
        Phone = new Phone(ServiceUrl);
        Screen = Phone.Start();
    }

    /// <summary>Runs the commands in order; returns the screen after the last one.</summary>
    public string Run(params string[] commands)
    {
        foreach (var c in commands) Screen = Phone.Run(c);
        return Screen;
    }

    /// <summary>From the welcome screen, signs in; returns the menu screen.</summary>
    public string SignIn(string user = "ana.rojas", string password = "Campus2025", bool remember = false)
    {
        Run("tap buttonLogin", "type Username " + user, "type Password " + password);
        if (remember) Run("check checkrecord");
        return Run("tap MyButton");
    }

    public void Dispose()
    {
        Phone.Dispose();
        service.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}
