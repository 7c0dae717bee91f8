/*
 * A process-wide logger that formats lines on the calling thread, queues them, and lets a
 * background thread append them to a file about every 500 ms. Settings read once at construction
 * from HelperLogSetting.conf beside the executable choose the log file, level threshold, rotation
 * count and size. They also choose the directory and level handed out for a separate library log.
 * Log enqueues under a lock on the queue. OutputLog drains the queue under the same lock and
 * writes outside it, rotating first when the file exceeds the size limit. Dispose stops the worker
 * after one last flush.
 */
namespace V5LiteHelper
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;

    public sealed class Logging
    {
        /// <summary>
        /// Non-generic queue of finished log lines; it is also the lock object shared by Log and
        /// OutputLog.
        /// </summary>
        private System.Collections.Queue logBuff = new System.Collections.Queue();
        private Level debugLevel = Level.INFO;
        private string libLogDir = "";
        private string libLogLevel = "";
        private string logFilePath = "";
        private Dictionary<string, string> logSettings = new Dictionary<string, string>();
        private Thread logWorkerThread;
        private static Logging singleton;
        /// <summary>
        /// Number of numbered backup files kept by RotateLogFiles.
        /// </summary>
        private int rotateFileCount = 10;
        /// <summary>
        /// Size limit in kilobytes; the default 500 rotates once the file is larger than 500 * 1024
        /// = 512000 bytes.
        /// </summary>
        private int rotateFileSize = 500;
        private bool running;

        /// <summary>
        /// Runs once, on first use of the type, so settings loading and the worker thread start
        /// happen at that moment.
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
        /// Clearing running lets the worker leave its loop after its current sleep, and Join waits
        /// for its final flush, so this can block for about 500 ms plus the write. Instance returns
        /// null afterwards.
        /// </summary>
        public void Dispose()
        {
            if (singleton != null)
            {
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

        /// <summary>
        /// Lines starting with // are skipped, and the rest are split at '='. Only the first two
        /// pieces are used, so "A=b=c" stores A -&gt; b. A line with an empty key or value is
        /// ignored, and a repeated key makes Dictionary.Add throw.
        /// </summary>
        private void LoadLogSettingFile()
        {
            string path = System.Windows.Forms.Application.StartupPath + @"\HelperLogSetting.conf";
            if (File.Exists(path))
            {
                // Encoding.Default reads the file in the system's ANSI code page.
                StreamReader reader = new StreamReader(path, Encoding.Default);
                while (reader.Peek() >= 0)
                {
                    string line = reader.ReadLine();
                    line = line.Trim();
                    if (!line.StartsWith("//"))
                    {
                        string[] keyValue = line.Split(new char[] { '=' });
                        if ((keyValue[0] != "") && (keyValue.Length > 1) && (keyValue[1] != ""))
                        {
                            this.logSettings.Add(keyValue[0].Trim(), keyValue[1].Trim());
                        }
                    }
                }
                reader.Close();
            }
            if (this.logSettings.ContainsKey("LOG_FILE_DIR"))
            {
                this.logFilePath = this.logSettings["LOG_FILE_DIR"];
            }
            // Creating an empty file tests whether the configured path is writable. On failure the
            // error is only queued: the threshold is still the default INFO here and the worker
            // has not started, so it reaches the fallback file later.
            if ((this.logFilePath != "") && !File.Exists(this.logFilePath))
            {
                try
                {
                    new StreamWriter(this.logFilePath).Close();
                }
                catch (Exception)
                {
                    this.Log(Level.ERROR, "Can't write in {0}", this.logFilePath);
                }
            }
            // Covers both an unset LOG_FILE_DIR (File.Exists("") is false) and a path that could
            // not be created.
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
                // int.Parse throws FormatException on a non-numeric value, which aborts
                // construction of the singleton.
                this.rotateFileCount = int.Parse(this.logSettings["ROTATE_FILE_COUNT"]);
            }
            if (this.logSettings.ContainsKey("ROTATE_FILE_SIZE"))
            {
                this.rotateFileSize = int.Parse(this.logSettings["ROTATE_FILE_SIZE"]);
            }
            // The library settings always get a value; empty strings make the setters choose their
            // defaults.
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
        /// Levels compare by enum order NONE &lt; DEBUG &lt; INFO &lt; WARNING &lt; ERROR. A
        /// WARNING message passes an INFO threshold, while a NONE threshold, which any unknown
        /// LOG_LEVEL produces, lets every level through, including DEBUG.
        /// </summary>
        public void Log(Level level, string format, params object[] param)
        {
            if (level >= this.debugLevel)
            {
                // Each line is a timestamp with milliseconds, a one-letter level tag, the process
                // id, the managed thread id, then the message. A Level.NONE message gets no tag.
                string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff ");
                switch (level)
                {
                    case Level.DEBUG:
                        line = line + "[D] ";
                        break;

                    case Level.INFO:
                        line = line + "[I] ";
                        break;

                    case Level.WARNING:
                        line = line + "[W] ";
                        break;

                    case Level.ERROR:
                        line = line + "[E] ";
                        break;
                }
                line = line + string.Format("{0} ", Process.GetCurrentProcess().Id);
                line = line + string.Format("{0} ", Thread.CurrentThread.ManagedThreadId);
                // Formatting runs only when arguments are given, so braces in an argument-less
                // message are written literally. A format that does not match its arguments is
                // written raw with a marker instead of throwing.
                if (param.Length > 0)
                {
                    try
                    {
                        line = line + string.Format(format, param);
                    }
                    catch (FormatException)
                    {
                        line = line + format + "[Invalid Log Format]";
                    }
                }
                else
                {
                    line = line + format;
                }
                line = line + "\n";
                lock (this.logBuff)
                {
                    this.logBuff.Enqueue(line);
                }
            }
        }

        /// <summary>
        /// The call after the loop flushes lines queued during the last sleep before Dispose's Join
        /// returns.
        /// </summary>
        private void LogWorker()
        {
            while (this.running)
            {
                this.OutputLog();
                Thread.Sleep(500);
            }
            this.OutputLog();
        }

        /// <summary>
        /// All queued lines are joined under the lock and written after releasing it, so callers of
        /// Log never wait on file I/O.
        /// </summary>
        private void OutputLog()
        {
            string lines = "";
            lock (this.logBuff)
            {
                while (this.logBuff.Count > 0)
                {
                    lines = lines + ((string) this.logBuff.Dequeue());
                }
            }
            if (lines != "")
            {
                if (!File.Exists(this.logFilePath))
                {
                    new StreamWriter(this.logFilePath).Close();
                }
                FileInfo info = new FileInfo(this.logFilePath);
                // The size is checked before appending, so one large batch can push the file past
                // the limit; rotation then happens on the next flush.
                if (info.Length > (this.rotateFileSize * 1024))
                {
                    this.RotateLogFiles();
                }
                // Appends in Shift_JIS, whatever encoding was used to read the settings.
                StreamWriter writer = new StreamWriter(this.logFilePath, true, Encoding.GetEncoding("Shift_JIS"));
                writer.Write(lines);
                writer.Close();
            }
        }

        /// <summary>
        /// The path is split at its last '\' and last '.'. With dir\app.log and a count of 10,
        /// app-10.log is deleted, then app-9.log moves to app-10.log and so on down to app-1.log
        /// moving to app-2.log, and finally app.log becomes app-1.log. The descending order frees
        /// each target name before it is used.
        /// </summary>
        private void RotateLogFiles()
        {
            string directory = this.logFilePath.Substring(0, this.logFilePath.LastIndexOf('\\') + 1);
            string baseName = this.logFilePath.Substring(this.logFilePath.LastIndexOf('\\') + 1, (this.logFilePath.LastIndexOf('.') - this.logFilePath.LastIndexOf('\\')) - 1);
            string extension = this.logFilePath.Substring(this.logFilePath.LastIndexOf('.'), this.logFilePath.Length - this.logFilePath.LastIndexOf('.'));
            for (int i = this.rotateFileCount; i > 0; i--)
            {
                string path = directory + baseName + "-" + i + extension;
                if (File.Exists(path))
                {
                    if (i == this.rotateFileCount)
                    {
                        File.Delete(path);
                    }
                    else
                    {
                        string destFileName = directory + baseName + "-" + (i + 1) + extension;
                        File.Move(path, destFileName);
                    }
                }
            }
            File.Move(this.logFilePath, directory + baseName + "-" + 1 + extension);
        }

        /// <summary>
        /// Falls back to a Log folder under the user's local application data. The directory is
        /// created if missing, so callers of GetLibLogDir can write there directly.
        /// </summary>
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
        /// An empty level becomes "error"; any other string is kept as given, without checking it.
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
        /// Matching is exact and case-sensitive, so "info" ends up as NONE, which logs everything.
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

        /// <summary>
        /// Returns null after Dispose; callers must not assume a live instance.
        /// </summary>
        public static Logging Instance
        {
            get
            {
                return singleton;
            }
        }

        /// <summary>
        /// The declaration order is the severity order that Log compares against.
        /// </summary>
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
