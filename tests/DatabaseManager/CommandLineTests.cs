using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace DoctorsOffice.Tests.DatabaseManager
{
    [Collection("DatabaseManager")]
    public class CommandLineTests
    {
        // D5: -SetRemoteServerName rewrites the host in the clients' config and keeps port and instance.
        [Fact]
        public void SetRemoteServerNameRewritesTheClientConfig()
        {
            string app = Dm.Install();
            Assert.Equal(0, Dm.Run(Dm.NewFolder("work"), null, "-SetRemoteServerName", "srv01"));
            string config = File.ReadAllText(Path.Combine(app, "DoctorsOffice.exe.config"));
            Assert.Contains(@"Data Source=srv01,2301\SQLEXPRESS;Initial Catalog=MedicalCabinet", config);
            Dm.Install();
        }

        // D6: -Restart stops, then starts, the SQL Server service of the configured instance.
        [Fact]
        public void RestartStopsThenStartsTheSqlService()
        {
            Dm.Install();
            string bin = Dm.NewFolder("bin");
            string calls = Path.Combine(bin, "calls.txt");
            File.WriteAllText(Path.Combine(bin, "net"), "#!/bin/sh\necho \"$@\" >> '" + calls + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "net") + "\"").WaitForExit();

            Assert.Equal(0, Dm.Run(Dm.NewFolder("work"), bin, "-Restart"));
            string instance = (string)Registry.GetValue(Dm.Key, "SQLInstanceName", "SQLEXPRESS") ?? "SQLEXPRESS";
            Assert.Equal(new[] { "stop MSSQL$" + instance, "start MSSQL$" + instance }, File.ReadAllLines(calls));
        }
    }
}
