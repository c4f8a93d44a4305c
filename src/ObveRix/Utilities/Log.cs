/*
 * Appends timestamped lines to a per-day log file under the common application data folder. A
 * static lock serializes writes from threads in this process.
 */
using System;
using System.IO;
using digiCardResort;

namespace ObveRix.Utilities
{
    sealed class Log
    {
        static readonly object fileLock = new object();

        /// <summary>
        /// Writes the outer message, then each nested inner message from the outermost inward, and
        /// finally only the outer exception's stack trace.
        /// </summary>
        public static void WriteException(Exception ex)
        {
            WriteLine(ex.Message);
            Exception inner = ex.InnerException;
            while (inner != null)
            {
                WriteLine(inner.Message);
                inner = inner.InnerException;
            }
            WriteLine(ex.StackTrace);
        }

        public static void WriteLine (String text)
        {
            // The folder is created on first use.
            String folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationInfo.CompanyName, ApplicationInfo.Title);

            if(!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // The file name is the local date in year-month-day form, so writes after midnight go
            // to a new file.
            String logFilePath = Path.Combine(folder, String.Format("{0:yyyy-MM-dd}.log", DateTime.Now));

            lock(fileLock)
            {
                using(var f = new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.Read))
                {
                    var logFile = new StreamWriter(f);

                    logFile.WriteLine(String.Format("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, text));
                    logFile.Close();
                }
            }
        }
    }
}
