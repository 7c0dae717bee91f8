namespace V5LiteHelper
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Process-wide logger: callers enqueue formatted lines and a background thread appends them to
    /// the log file every 500 ms, rotating it by size.
    /// </summary>
    public sealed class Logging
    {
        private System.Collections.Queue logBuff = new System.Collections.Queue();
        private Level debugLevel = Level.INFO;
        private string libLogDir = "";
        private string libLogLevel = "";
        private string logFilePath = "";
        private Dictionary<string, string> logSettings = new Dictionary<string, string>();
        private Thread logWorkerThread;
        private static Logging singleton;
        private int rotateFileCount = 10;
        private int rotateFileSize = 500;
        private bool running;

        /// <summary>
        /// The static constructor builds the single instance, so settings are read and the worker
        /// thread starts on first use of Instance.
        /// </summary>
        static Logging()
        {
            singleton = new Logging();
        }

        private Logging()
        {
            this.LoadLogSettingFile();
            this.running = true;
            this.logWorkerThread = new Thread(new ThreadStart(this.LogWorker));
            this.logWorkerThread.Start();
        }

        /// <summary>
        /// Stops the worker and waits for it so queued lines are flushed; after this Instance
        /// returns null.
        /// </summary>
        public void Dispose()
        {
            if (singleton != null)
            {
                // The worker checks this flag only between sleeps, so Join may wait up to about
                // half a second.
                this.running = false;
                this.logWorkerThread.Join();
                singleton = null;
            }
        }

        public string GetLibLogDir()
        {
            return this.libLogDir;
        }

        public string GetLibLogLevel()
        {
            return this.libLogLevel;
        }

        private void LoadLogSettingFile()
        {
            // Config lines are "key=value"; lines starting with "//" are skipped, and lines with
            // an empty key or value are ignored.
            string path = System.Windows.Forms.Application.StartupPath + @"\HelperLogSetting.conf";
            if (File.Exists(path))
            {
                StreamReader reader = new StreamReader(path, Encoding.Default);
                while (reader.Peek() >= 0)
                {
                    string str2 = reader.ReadLine();
                    str2 = str2.Trim();
                    if (!str2.StartsWith("//"))
                    {
                        // Splitting on every '=' means a value that itself contains '=' keeps only
                        // the part before the second '='.
                        string[] strArray = str2.Split(new char[] { '=' });
                        if ((strArray[0] != "") && (strArray.Length > 1) && (strArray[1] != ""))
                        {
                            // Add throws on a repeated key, so each key may appear only once in
                            // the file.
                            this.logSettings.Add(strArray[0].Trim(), strArray[1].Trim());
                        }
                    }
                }
                reader.Close();
            }
            if (this.logSettings.ContainsKey("LOG_FILE_DIR"))
            {
                this.logFilePath = this.logSettings["LOG_FILE_DIR"];
            }
            // Tries to create the configured log file; if that fails the error is only queued, and
            // the check below falls back to the default path.
            if ((this.logFilePath != "") && !File.Exists(this.logFilePath))
            {
                try
                {
                    new StreamWriter(this.logFilePath).Close();
                }
                catch (Exception)
                {
                    this.Log(Level.ERROR, "Can't write in {0}", new object[] { this.logFilePath });
                }
            }
            // This also covers the case where no LOG_FILE_DIR was given, because an empty path
            // never exists.
            if (!File.Exists(this.logFilePath))
            {
                this.logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\V-CUBE\V5Lite\Log\" + "v5LiteHelper.log";
            }
            if (this.logSettings.ContainsKey("LOG_LEVEL"))
            {
                this.SetLogLevel(this.logSettings["LOG_LEVEL"]);
            }
            if (this.logSettings.ContainsKey("ROTATE_FILE_COUNT"))
            {
                // int.Parse throws on a non-numeric value, which would abort the static
                // constructor.
                this.rotateFileCount = int.Parse(this.logSettings["ROTATE_FILE_COUNT"]);
            }
            if (this.logSettings.ContainsKey("ROTATE_FILE_SIZE"))
            {
                this.rotateFileSize = int.Parse(this.logSettings["ROTATE_FILE_SIZE"]);
            }
            if (this.logSettings.ContainsKey("LIB_LOG_LEVEL"))
            {
                this.SetLibLogLevel(this.logSettings["LIB_LOG_LEVEL"]);
            }
            else
            {
                this.SetLibLogLevel("");
            }
            if (this.logSettings.ContainsKey("LIB_LOG_FILE_DIR"))
            {
                this.SetLibLogDir(this.logSettings["LIB_LOG_FILE_DIR"]);
            }
            else
            {
                this.SetLibLogDir("");
            }
        }

        /// <summary>
        /// Lines below the current level are dropped; with level NONE from an unknown LOG_LEVEL,
        /// every level passes this check.
        /// </summary>
        public void Log(Level level, string format, params object[] param)
        {
            if (level >= this.debugLevel)
            {
                string str = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff ");
                switch (level)
                {
                    case Level.DEBUG:
                        str = str + "[D] ";
                        break;

                    case Level.INFO:
                        str = str + "[I] ";
                        break;

                    case Level.WARNING:
                        str = str + "[W] ";
                        break;

                    case Level.ERROR:
                        str = str + "[E] ";
                        break;
                }
                str = str + string.Format("{0} ", Process.GetCurrentProcess().Id);
                str = str + string.Format("{0} ", Thread.CurrentThread.ManagedThreadId);
                // Without arguments the format string is written as is, so literal braces in it do
                // not need escaping.
                if (param.Length > 0)
                {
                    try
                    {
                        str = str + string.Format(format, param);
                    }
                    catch (FormatException)
                    {
                        // A bad format keeps the raw template, marked, instead of losing the line.
                        str = str + format + "[Invalid Log Format]";
                    }
                }
                else
                {
                    str = str + format;
                }
                str = str + "\n";
                // Only the enqueue is locked; the formatting above runs without holding the lock.
                lock (this.logBuff)
                {
                    this.logBuff.Enqueue(str);
                }
            }
        }

        private void LogWorker()
        {
            while (this.running)
            {
                this.OutputLog();
                Thread.Sleep(500);
            }
            // One last drain after running is cleared, so lines logged just before Dispose are
            // still written.
            this.OutputLog();
        }

        private void OutputLog()
        {
            string str = "";
            // Drains the whole queue under the lock, then writes outside it so callers are not
            // blocked by file I/O.
            lock (this.logBuff)
            {
                while (this.logBuff.Count > 0)
                {
                    str = str + ((string) this.logBuff.Dequeue());
                }
            }
            if (str != "")
            {
                if (!File.Exists(this.logFilePath))
                {
                    new StreamWriter(this.logFilePath).Close();
                }
                FileInfo info = new FileInfo(this.logFilePath);
                // rotateFileSize is in KB: the default 500 rotates once the file exceeds 512000
                // bytes, checked before each append.
                if (info.Length > (this.rotateFileSize * 0x400))
                {
                    this.RotateLogFiles();
                }
                // Appends in Shift_JIS, so characters outside that encoding are not kept as
                // written.
                StreamWriter writer2 = new StreamWriter(this.logFilePath, true, Encoding.GetEncoding("Shift_JIS"));
                writer2.Write(str);
                writer2.Close();
            }
        }

        /// <summary>
        /// Shifts numbered copies up by one, for example "v5LiteHelper-1.log" to "-2", and deletes
        /// the copy at rotateFileCount so at most that many remain.
        /// </summary>
        private void RotateLogFiles()
        {
            string str = this.logFilePath.Substring(0, this.logFilePath.LastIndexOf('\\') + 1);
            // Assumes the path has a '.' after the last backslash; the base name and extension are
            // split there.
            string str2 = this.logFilePath.Substring(this.logFilePath.LastIndexOf('\\') + 1, (this.logFilePath.LastIndexOf('.') - this.logFilePath.LastIndexOf('\\')) - 1);
            string str3 = this.logFilePath.Substring(this.logFilePath.LastIndexOf('.'), this.logFilePath.Length - this.logFilePath.LastIndexOf('.'));
            // Goes from highest to lowest so each move targets a name already freed.
            for (int i = this.rotateFileCount; i > 0; i--)
            {
                string path = str + str2 + "-" + i + str3;
                if (File.Exists(path))
                {
                    if (i == this.rotateFileCount)
                    {
                        File.Delete(path);
                    }
                    else
                    {
                        string destFileName = str + str2 + "-" + (i + 1) + str3;
                        File.Move(path, destFileName);
                    }
                }
            }
            File.Move(this.logFilePath, str + str2 + "-" + 1 + str3);
        }

        private void SetLibLogDir(string path)
        {
            if (path != "")
            {
                this.libLogDir = path;
            }
            else
            {
                this.libLogDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\V-CUBE\V5Lite\Log\";
            }
            if (!Directory.Exists(this.libLogDir))
            {
                Directory.CreateDirectory(this.libLogDir);
            }
        }

        /// <summary>
        /// An empty value falls back to "error".
        /// </summary>
        private void SetLibLogLevel(string level)
        {
            if (level != "")
            {
                this.libLogLevel = level;
            }
            else
            {
                this.libLogLevel = "error";
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any other string selects NONE.
        /// </summary>
        private void SetLogLevel(string logLevel)
        {
            if (logLevel == "INFO")
            {
                this.debugLevel = Level.INFO;
            }
            else if (logLevel == "WARNING")
            {
                this.debugLevel = Level.WARNING;
            }
            else if (logLevel == "ERROR")
            {
                this.debugLevel = Level.ERROR;
            }
            else if (logLevel == "DEBUG")
            {
                this.debugLevel = Level.DEBUG;
            }
            else
            {
                this.debugLevel = Level.NONE;
            }
        }

        public static Logging Instance
        {
            get
            {
                return singleton;
            }
        }

        public enum Level
        {
            NONE,
            DEBUG,
            INFO,
            WARNING,
            ERROR
        }
    }
}
