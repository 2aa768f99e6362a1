/*
 * Checks where the Linux driver is taken from. The test program, which has no runtimes folder,
 * loads the copy beside it. A portable copy of the example, with the driver only under
 * runtimes/linux-<arch>/native, runs and prints the expected input state. The portable copy lives
 * in a temporary folder that is deleted afterwards.
 */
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
        public void Driver_IsLoadedFromBesideTheProgram_OrPortableFromTheProgramsFolder()
        {
            // The test program's folder has no runtimes/ folder: the installed driver.
            Assert.False(Directory.Exists(Path.Combine(AppContext.BaseDirectory, "runtimes")));
            // Touching a board forces the driver to load, so its mapping shows up in
            // /proc/self/maps.
            _ = Velreza.Instances[0].IsOpen;
            Assert.Contains(File.ReadLines("/proc/self/maps"),
                line => line.EndsWith(Path.Combine(AppContext.BaseDirectory, Driver)));

            // A portable copy of the example, with its driver only under runtimes/, started from
            // another working folder, takes the portable driver there.
            var program = Directory.CreateTempSubdirectory().FullName;
            // The folder name follows the runtime identifier form, for example linux-x64 when
            // ProcessArchitecture is X64.
            var native = Path.Combine(program, "runtimes",
                "linux-" + RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant(), "native");
            try
            {
                Directory.CreateDirectory(native);
                foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "SolveVia.Branevio.Velreza.*"))
                {
                    var name = Path.GetFileName(file);
                    // Only the driver goes under native; the assemblies sit at the top level of
                    // the copy.
                    File.Copy(file, Path.Combine(name == Driver ? native : program, name));
                }
                // Started from the test's own folder, so the working folder is not the folder that
                // holds the example's files.
                var (exitCode, output) = RunExample(program, AppContext.BaseDirectory);
                Assert.Equal(0, exitCode);
                // 0x0001 is channel 0 of output module 0, which the example sets, read back on
                // input module 0.
                Assert.Contains("Digital input state: 0x0001", output);
            }
            finally
            {
                Directory.Delete(program, true);
            }
        }

        private static (int ExitCode, string Output) RunExample(string program, string workingFolder)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = workingFolder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.ArgumentList.Add(Path.Combine(program, "SolveVia.Branevio.Velreza.Example.dll"));
            using var process = Process.Start(start);
            // Standard output is read asynchronously while standard error is drained on this
            // thread, so neither pipe can fill up and block the child before it exits.
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardError.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output.Result);
        }
    }
}
