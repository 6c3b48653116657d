using System;
using System.IO;
using SqlServerStandIn;
using valvovo;

/// <summary>
/// The SQL Server stand-in on a free loopback port with a new database file, started once for the test run;
/// Use() points StaticIni.ConnString at it, as Program does with the setting from valvovo.exe.config.
/// </summary>
static class TestDatabase
{
    static TdsServer server;

    public static void Use()
    {
        if (server == null)
        {
            server = new TdsServer(0, Path.Combine(Path.GetTempPath(), "valvovo-" + Guid.NewGuid().ToString("N") + ".db"));
            server.Start();
        }
        StaticIni.ConnString = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=valvovo;User ID=sa;Password=valvovo";
    }
}
