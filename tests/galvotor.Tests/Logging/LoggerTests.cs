/*
 * Checks the log4net logger installed through Logger.InitInstance. It must write Info and higher
 * levels into a file in GalvotorFolders.LogFolder even though level Off was passed, and raise
 * LogCreated once for each written line. The first test uses a random application name and a
 * random marker to find its own file and lines, and it puts back a null logger in finally so that
 * the shared Logger.Instance does not keep this logger. The second test checks that the file-name
 * format matches the regex the log cleanup uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using galvotor.Library.Logging;
using galvotor.Library.OffSiteEnvironment;
using Xunit;

namespace galvotor.Tests.Logging
{
    public class LoggerTests
    {
        /// <summary>
        /// FileShare.ReadWrite lets the file be opened while the logger still holds it open for
        /// writing.
        /// </summary>
        static string ReadShared(FileInfo file)
        {
            using (var stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void WritesEveryLineFromInfoUpToTheLogFolderWhateverTheLevelAndRaisesLogCreated()
        {
            // A fresh application name gives a file no earlier run could have made, so the Single
            // lookup below finds exactly this run's file.
            var applicationName = "LoggerTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The marker separates this test's messages from any others that reach the file or
            // LogCreated.
            var marker = Guid.NewGuid().ToString("N");
            var raised = new List<string>();
            try
            {
                // As the program starts its logging (Program.Main), with level Off.
                Logger.InitInstance(galvotor.Library.Logging.Log4Net.Logger.InitInstance(applicationName), LogLevelEnum.Off);
                var log4Net = (galvotor.Library.Logging.Log4Net.Logger)Logger.Instance;
                // The list is locked when added to and when read, so a handler call on another
                // thread does not race the assertions.
                log4Net.LogCreated += (sender, message) => { lock (raised) { raised.Add(message); } };

                Logger.Instance.Debug("debug " + marker);
                Logger.Instance.Info("info " + marker);
                Logger.Instance.Warn("warn " + marker);
                Logger.Instance.Error("error " + marker);
                Logger.Instance.Fatal("fatal " + marker);

                Assert.Equal(GalvotorFolders.LogFolder.FullName, log4Net.LogDir);
                // Single fails if the logger created no file or more than one file with this
                // prefix.
                var file = GalvotorFolders.LogFolder.GetFiles("*log*").Single(f => f.Name.StartsWith(applicationName + "_"));
                Assert.Matches(LogConstants.LogFileRegex, file.Name);

                var text = ReadShared(file);
                // Debug is below log4net's root level Info (no verbose logging).
                Assert.DoesNotContain("debug " + marker, text);
                Assert.Contains("info " + marker, text);
                Assert.Contains("warn " + marker, text);
                Assert.Contains("error " + marker, text);
                Assert.Contains("fatal " + marker, text);

                lock (raised)
                {
                    var ours = raised.Where(m => m.Contains(marker)).ToList();
                    // The count is four, not five, because the filtered Debug line raises no
                    // LogCreated either.
                    Assert.Equal(4, ours.Count);
                    // Level tags are padded to five characters inside the brackets, for example
                    // "[INFO ]".
                    Assert.Contains(ours, m => m.Contains("info " + marker) && m.Contains("[INFO ]"));
                    Assert.Contains(ours, m => m.Contains("warn " + marker) && m.Contains("[WARN ]"));
                    Assert.Contains(ours, m => m.Contains("error " + marker) && m.Contains("[ERROR]"));
                    Assert.Contains(ours, m => m.Contains("fatal " + marker) && m.Contains("[FATAL]"));
                }
            }
            finally
            {
                // Resets the shared Logger.Instance to null with level Info, so later tests do not
                // write through this test's log4net logger.
                Logger.InitInstance((ILogger)null, LogLevelEnum.Info);
            }
        }

        [Fact]
        public void LogFileNameIsFoundByTheLogCleanup()
        {
            // The name the log4net logger gives its file: application, UTC start time, process id.
            var name = string.Format(CultureInfo.InvariantCulture, LogConstants.LogFileFormat, "Shell Logging", new DateTime(2024, 3, 5, 23, 59, 58, DateTimeKind.Utc), 4321);

            // Only year, month abbreviation and day of the time appear, and InvariantCulture fixes
            // the English month name. The space in the application name is kept.
            Assert.Equal("Shell Logging_log_2024-Mar-05_4321.txt", name);
            // AccountService.CleanLogs lists "*log*" files and deletes those matching the regex.
            Assert.Matches(LogConstants.LogFileRegex, name);
            // A name without slashes, backslashes or colons is valid as a single file name on its
            // own.
            Assert.Equal(-1, name.IndexOfAny(new[] { '/', '\\', ':' }));
        }
    }
}
