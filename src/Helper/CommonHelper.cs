using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace TradingSysUI.Helper
{
    public delegate void BTClick(string a, string b);

    public delegate void AlarmEventHandler();

    public enum ShowWindowCommand
    {
        SW_SHOWNORMAL = 1,
        SW_RESTORE = 9
    }

    public class MyWebClient : WebClient
    {
    }

    /// <summary>A grid source over a list.</summary>
    public class BindingCollection<T> : BindingList<T>
    {
        public BindingCollection(List<T> list) : base(list)
        {
        }
    }

    public static class CommonHelper
    {
        /// <summary>Unpacks the single entry of a zip archive into buffer and returns its length.</summary>
        public static int UnZipFile(byte[] zip, byte[] buffer)
        {
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
            using (Stream entry = archive.Entries[0].Open())
            {
                int total = 0, read;
                while (total < buffer.Length && (read = entry.Read(buffer, total, buffer.Length - total)) > 0)
                    total += read;
                return total;
            }
        }
    }

    public static class DateTimeHelper
    {
        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Local time of a Unix-epoch millisecond stamp.</summary>
        public static DateTime GetTime(long ms)
        {
            return epoch.AddMilliseconds(ms).ToLocalTime();
        }

        /// <summary>Unix-epoch millisecond stamp of a local time.</summary>
        public static long ConvertDateTimeInt(DateTime time)
        {
            return (long)(time.ToUniversalTime() - epoch).TotalMilliseconds;
        }
    }
}
