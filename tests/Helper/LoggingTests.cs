/*
 * Checks the shared Logging singleton by writing through it and reading its file back. A unique
 * marker ties each line to this run. The level filter is checked first; then an oversized line
 * pushes the file past the rotation size, so the next line must land in a fresh file. Writes show
 * up in the file only after a delay, so every check polls through WaitFor.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using V5LiteHelper;
using Xunit;

namespace V5Lite.Tests.Helper
{
    public class LoggingTests
    {
        // HelperLogSetting.conf is read beside the test host, so the defaults are in force: level INFO,
        // rotation past 500 KB. The file lies in the per-user folder, wherever that was when Logging started.
        private static readonly string LogFile = (string)typeof(Logging).GetField("logFilePath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Logging.Instance);

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, then asserts once more so that a
            // timeout fails with the condition still false.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        private static string Read(string path)
        {
            // The share flags let the file be read while the logger still holds it open for
            // writing or renames it during rotation.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                return new StreamReader(stream).ReadToEnd();
        }

        [Fact]
        public void LinesBelowTheLevelAreDroppedAndTheFileRotatesBySize()
        {
            string marker = Guid.NewGuid().ToString("N");
            Logging.Instance.Log(Logging.Level.DEBUG, "hidden {0}", marker);
            Logging.Instance.Log(Logging.Level.WARNING, "shown {0}", marker);
            WaitFor(() => File.Exists(LogFile) && Read(LogFile).Contains("shown " + marker));
            Assert.DoesNotContain("hidden " + marker, Read(LogFile));

            string rotated = Path.ChangeExtension(LogFile, null) + "-1.log";
            // 520 × 1024 = 532480 characters, above the 512000 compared next, so the following
            // write has to rotate the file.
            Logging.Instance.Log(Logging.Level.INFO, new string('x', 520 * 1024));
            WaitFor(() => new FileInfo(LogFile).Length > 512000);
            Logging.Instance.Log(Logging.Level.ERROR, "after {0}", marker);
            WaitFor(() => File.Exists(rotated) && Read(rotated).Contains("shown " + marker) && Read(LogFile).Contains("after " + marker));
            // The old lines now live only in the rotated file, so the current file starts over.
            Assert.DoesNotContain("shown " + marker, Read(LogFile));
        }
    }
}
