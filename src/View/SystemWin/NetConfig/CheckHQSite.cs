/*
 * Times how long the server at a base URL takes to deliver one JSON file and reports the elapsed
 * milliseconds to the _BTClick callback. Start runs a Forms timer, a stopwatch and an async
 * download together. The completion handler or the timer's ten-second check reports, and IsTimeOut
 * stops the handler from reporting after a timeout.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using TradingSysUI.Helper;
using System.Net;

namespace TradingSysUI.View.SystemWin.NetConfig
{
    public class CheckHQSite
    {
        /// <summary>
        /// Created in Start, and read by both handlers.
        /// </summary>
        private Stopwatch watch;
        private Timer timer1;
        public BTClick _BTClick;
        /// <summary>
        /// Once set by the tick, the completion handler reports nothing.
        /// </summary>
        private bool IsTimeOut = false;
        private string url = "";
        private MyWebClient _WebClient;
        public CheckHQSite(string url1)
        {
            timer1 = new Timer();
            timer1.Tick += new EventHandler(timer1_Tick);
            url = url1;
        }
        public void Start()
        {
            timer1.Start();
            watch = new Stopwatch();
            watch.Start();
            _WebClient = new MyWebClient();
            _WebClient.Credentials = CredentialCache.DefaultCredentials;
            string fileUrl = "";
            if (Model.Global._SysProperty != null)
            {
                // For example, base "X/" with CatalogID 7 gives "X/constantly/7/o_7.json".
                fileUrl = url + "constantly/" + Model.Global._SysProperty.CatalogID + "/o_" + Model.Global._SysProperty.CatalogID + ".json";
            }
            else
            {
                // Without system properties, catalog 49 is requested.
                fileUrl = url + "constantly/49/o_49.json";
            }
            _WebClient.DownloadDataAsync(new Uri(fileUrl));
            _WebClient.DownloadDataCompleted += MyWebClient1_DownloadDataCompleted;
        }
        private void MyWebClient1_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                ((MyWebClient)sender).Dispose();
                if (!IsTimeOut)
                {
                    watch.Stop();
                    if (_BTClick != null)
                    {
                        try
                        {
                            // Reading e.Result throws when the download failed or was cancelled,
                            // so the catch reports 10000 instead of a timing.
                            int len = e.Result.Length;
                            _BTClick(url, watch.Elapsed.TotalMilliseconds.ToString());
                        }
                        catch
                        {
                            _BTClick(url, "10000");

                        }
                    }
                    timer1.Stop();
                }
            }
            catch (Exception ex)
            {
                AppException.CALNOBEXException.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Polls on each tick, every 100 ms by default. Past 10 seconds it stops everything and
        /// reports the elapsed time, just over 10000 ms.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (watch.Elapsed.TotalSeconds > 10)
                {
                    timer1.Stop();
                    timer1.Dispose();
                    watch.Stop();
                    // Set before cancelling, so the completion that the cancellation raises
                    // reports nothing.
                    IsTimeOut = true;
                    _WebClient.CancelAsync();
                    if (_BTClick != null)
                    {
                        _BTClick(url, watch.Elapsed.TotalMilliseconds.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                AppException.CALNOBEXException.WriteException(ex);
            }
        }
    }
}
