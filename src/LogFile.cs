/*
 * Appends timestamped, UTF-8 text entries to a per-day file in a folder under the application's
 * base directory. The static constructor captures that base directory and creates one shared lock.
 * Each write takes the lock, builds the folder and file paths, creates any that are missing, and
 * appends one entry. An entry has an optional exception message and stack trace and is followed by
 * a blank line. Exceptions thrown inside the write are caught and discarded, so a failed log write
 * never reaches the caller.
 */
namespace OCR340Library
{
    using System;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 日志记录类
    /// </summary>
    public class LogFile
    {
        /// <summary>
        /// 当前工作路径
        /// </summary>
        public static string ApplicationStartPath;

        /// <summary>
        /// 写日志时的同步锁
        /// </summary>
        private static object logLock;

        /// <summary>
        /// Runs once before first use, so every WriteLog call sees the same base path and the same
        /// lock object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LogFile()
        {
            ApplicationStartPath = AppDomain.CurrentDomain.BaseDirectory;
            logLock = new object();
        }

        /// <summary>
        /// 写程序发生异常时的日志文件
        /// </summary>
        /// <param name="strError">警告介绍</param>
        /// <param name="ex">抛出的异常信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLog(string strError, Exception ex)
        {
            byte[] bs;
            bool flag = false;
            try
            {
                // The ref flag is set only if the lock is really taken, and the finally block uses
                // it to decide whether to release.
                Monitor.Enter(logLock, ref flag);
                DateTime dt = DateTime.Now;
                // The file name is the current date formatted with a pattern from StringTable,
                // plus a fixed suffix, so all entries from one day go into the same file.
                string logDate = dt.ToString(StringTable.GetString(0)) + StringTable.GetString(20);
                string logDir = Path.Combine(ApplicationStartPath, StringTable.GetString(32));
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }

                string logFile = Path.Combine(logDir, logDate + StringTable.GetString(42));
                if (!File.Exists(logFile))
                {
                    File.Create(logFile).Dispose();
                }

                using (FileStream fs = new FileStream(logFile, FileMode.Append, FileAccess.Write))
                {
                    // The clock is read again for the entry's timestamp, so it can differ slightly
                    // from the date used to choose the file.
                    dt = DateTime.Now;
                    string context = dt.ToString(StringTable.GetString(54)) + StringTable.GetString(106) + strError;
                    if (ex != null)
                    {
                        // With an exception, the entry gains a labelled message line and a
                        // labelled stack trace on the lines that follow.
                        context = string.Concat(new string[]
                        {
                            context,
                            Environment.NewLine,
                            StringTable.GetString(116),
                            ex.Message,
                            Environment.NewLine,
                            StringTable.GetString(142),
                            Environment.NewLine,
                            ex.StackTrace
                        });
                    }

                    // GetBytes adds no byte-order mark, so repeated appends don't insert markers
                    // in the middle of the file.
                    bs = Encoding.UTF8.GetBytes(context + Environment.NewLine + Environment.NewLine);
                    fs.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
            }
            finally
            {
                // Exit is skipped when Enter never got the lock, because releasing a lock the
                // thread does not hold would throw.
                if (flag)
                {
                    Monitor.Exit(logLock);
                }
            }
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="strError">警告介绍</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLog(string strError)
        {
            // Passing null skips the exception section, so only the timestamp and message are
            // written.
            WriteLog(strError, null);
        }
    }
}
