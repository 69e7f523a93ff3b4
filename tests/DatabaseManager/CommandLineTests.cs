/*
 * Runs DatabaseManager.exe with one switch at a time through Dm.Run and checks the results: the
 * rewritten client config, the commands sent to a fake "net" placed first on PATH, and the log
 * files in the working directory. The fake net is a shell script made executable with chmod, so
 * these tests need a Unix-like host running Mono.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace DoctorsOffice.Tests.DatabaseManager
{
    [Collection("DatabaseManager")]
    public class CommandLineTests
    {
        // -SetRemoteServerName rewrites the host in the clients' config and keeps port and instance.
        [Fact]
        public void SetRemoteServerNameRewritesTheClientConfig()
        {
            string app = Dm.Install();
            Assert.Equal(0, Dm.Run(Dm.NewFolder("work"), null, "-SetRemoteServerName", "srv01"));
            string config = File.ReadAllText(Path.Combine(app, "DoctorsOffice.exe.config"));
            // Only the host changes; the port 2301 and SQLEXPRESS instance from the shipped config
            // remain.
            Assert.Contains(@"Data Source=srv01,2301\SQLEXPRESS;Initial Catalog=MedicalCabinet", config);
            // Install copies the shipped config again with overwrite, restoring it for later
            // tests.
            Dm.Install();
        }

        // -Restart stops, then starts, the SQL Server service of the configured instance.
        [Fact]
        public void RestartStopsThenStartsTheSqlService()
        {
            Dm.Install();
            string bin = Dm.NewFolder("bin");
            string calls = Path.Combine(bin, "calls.txt");
            // The script appends its arguments as one line per call, so calls.txt records the
            // invocations in order.
            File.WriteAllText(Path.Combine(bin, "net"), "#!/bin/sh\necho \"$@\" >> '" + calls + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "net") + "\"").WaitForExit();

            Assert.Equal(0, Dm.Run(Dm.NewFolder("work"), bin, "-Restart"));
            // The instance name comes from the registry, defaulting to SQLEXPRESS when the value
            // is absent or null.
            string instance = (string)Registry.GetValue(Dm.Key, "SQLInstanceName", "SQLEXPRESS") ?? "SQLEXPRESS";
            Assert.Equal(new[] { "stop MSSQL$" + instance, "start MSSQL$" + instance }, File.ReadAllLines(calls));
        }

        // Two runs within the same minute keep both their logs.
        [Fact]
        public void TwoRunsInOneMinuteKeepBothLogs()
        {
            Dm.Install();
            string bin = Dm.NewFolder("bin");
            File.WriteAllText(Path.Combine(bin, "net"), "#!/bin/sh\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "net") + "\"").WaitForExit();
            string work = Dm.NewFolder("work");
            // Starting no later than second 45 leaves both runs the rest of the minute to finish
            // in.
            while (DateTime.Now.Second > 45)
                System.Threading.Thread.Sleep(1000);
            Assert.Equal(0, Dm.Run(work, bin, "-Restart"));
            Assert.Equal(0, Dm.Run(work, bin, "-Restart"));
            // Both runs must share one databaseManager_*.txt file, and two "net stop" entries
            // (split pieces minus one) show the second run appended to it instead of replacing it.
            string log = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(work, "LogFiles", "DatabaseManager"), "databaseManager_*.txt")));
            Assert.Equal(2, log.Split(new[] { "net stop" }, StringSplitOptions.None).Length - 1);
        }
    }
}
