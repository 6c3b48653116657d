// Stands in for SQL Server (see TdsServer.cs): mono SqlServer.exe [port] [database file]
using System;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string file = args.Length > 1 ? args[1] : "valvovo.db";
            TdsServer server = new TdsServer(port, file);
            server.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + server.Port + ", database " + Path.GetFullPath(file));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
