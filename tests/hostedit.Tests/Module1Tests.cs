/*
 * Runs Module1.Main end to end against a hosts file at HostsPath, checking the rewritten text, the
 * backup copy, the read-only attribute and the missing-file case. The constructor moves the
 * working directory into a fresh temporary folder, and Dispose restores it and deletes the folder;
 * xUnit builds one instance per test, so each test gets its own folder.
 */
using System;
using System.IO;
using Xunit;

namespace ConsoleApplication1.Tests
{
    public class Module1Tests : IDisposable
    {
        private const string HostsPath = @"\drivers\etc\hosts";
        /// <summary>
        /// This is the exact block Main must append after the kept lines, including its trailing
        /// spaces and its lack of a final line break.
        /// </summary>
        private const string Campus = "# Campus Print Servers\r\n"
            + "203.0.113.85\talpha.print.campus.example \r\n"
            + "203.0.113.87\tbravo.print.campus.example \r\n"
            + "203.0.113.88\tcharlie.print.campus.example \r\n"
            + "203.0.113.85\talpha \r\n"
            + "203.0.113.87\tbravo \r\n"
            + "203.0.113.88\tcharlie ";
        private readonly string previousDirectory = Directory.GetCurrentDirectory();
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public Module1Tests()
        {
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MainReplacesOldPrintServersWithCampusEntriesAndKeepsBackup()
        {
            // The PHAROS header and every printsrv line, whatever its case or separator, must be
            // dropped, while both localhost lines survive in order.
            string original = "127.0.0.1\tlocalhost\r\n# PHAROS Print Servers\r\n10.1.1.1 PrintSrv_Alpha\r\n"
                + "10.1.1.2 printsrv_beta\r\n::1 localhost\r\n10.1.1.3 PRINTSRV-GAMMA\r\n10.1.1.4 printsrv-delta.example\r\n";
            File.WriteAllText(HostsPath, original);

            Module1.Main();

            Assert.Equal("127.0.0.1\tlocalhost\r\n::1 localhost\r\n" + Campus, File.ReadAllText(HostsPath));
            Assert.Equal(original, File.ReadAllText(HostsPath + "_backup"));

            // A second run must leave the same text, so the campus block is not added twice.
            Module1.Main();

            Assert.Equal("127.0.0.1\tlocalhost\r\n::1 localhost\r\n" + Campus, File.ReadAllText(HostsPath));
        }

        [Fact]
        public void MainMakesReadOnlyHostsWritableAndEditsIt()
        {
            File.WriteAllText(HostsPath, "127.0.0.1\tlocalhost\r\n");
            File.SetAttributes(HostsPath, FileAttributes.ReadOnly);

            Module1.Main();

            Assert.Equal(FileAttributes.Normal, File.GetAttributes(HostsPath));
            Assert.Equal("127.0.0.1\tlocalhost\r\n" + Campus, File.ReadAllText(HostsPath));
        }

        [Fact]
        public void MainWithoutHostsFileThrowsAndWritesNoBackup()
        {
            Assert.Throws<FileNotFoundException>(() => Module1.Main());
            Assert.False(File.Exists(HostsPath + "_backup"));
        }
    }
}
