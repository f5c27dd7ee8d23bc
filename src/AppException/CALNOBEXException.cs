/*
 * Appends an exception's text, prefixed with the local time, to a log file in the program's base
 * folder. A shared lock lets only one caller write at a time, and any failure while logging is
 * swallowed so the call never throws.
 */
using System;
using System.IO;

namespace AppException
{
    public static class CALNOBEXException
    {
        /// <summary>
        /// Static, so every caller in the process waits on this one lock.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>Appends the exception with the time to error.log beside the program.</summary>
        public static void WriteException(Exception ex)
        {
            try
            {
                lock (locker)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "error.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
