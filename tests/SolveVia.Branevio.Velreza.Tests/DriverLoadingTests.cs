using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace SolveVia.Branevio.Velreza.Tests
{
    public class DriverLoadingTests
    {
        private const string Driver = "SolveVia.Branevio.Velreza.Native.so";

        [Fact]
        public void Driver_IsLoadedFromBesideTheProgram_OrPortableFromTheWorkingFolder()
        {
            // This process has no runtimes/ folder in its working folder: the installed driver.
            Assert.False(Directory.Exists("runtimes"));
            _ = Velreza.Instances[0].IsOpen;
            Assert.Contains(File.ReadLines("/proc/self/maps"),
                line => line.EndsWith(Path.Combine(AppContext.BaseDirectory, Driver)));

            // The example, started from a folder with runtimes/, takes the portable driver there.
            var folder = Directory.CreateTempSubdirectory().FullName;
            var native = Path.Combine(folder, "runtimes",
                "linux-" + RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant(), "native");
            try
            {
                Directory.CreateDirectory(native);
                Assert.NotEqual(0, RunExample(folder).ExitCode);

                File.Copy(Path.Combine(AppContext.BaseDirectory, Driver), Path.Combine(native, Driver));
                var (exitCode, output) = RunExample(folder);
                Assert.Equal(0, exitCode);
                Assert.Contains("Digital input state: 0x0001", output);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static (int ExitCode, string Output) RunExample(string workingFolder)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = workingFolder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "SolveVia.Branevio.Velreza.Example.dll"));
            using var process = Process.Start(start);
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardError.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output.Result);
        }
    }
}
