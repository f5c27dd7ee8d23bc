/*
 * Keeps a shared quote table filled from two sources. First, one encrypted Hessian request lists
 * the tradable packs and adds one row per pack. Then a background thread loops forever, starting a
 * BackgroundWorker that downloads zipped JSON quote files over HTTP. The worker's completion step
 * copies those lists into the matching rows by packid and refreshes the two trade panels.
 * DownLoadOK gates the loop so that a new download round starts only after the last one completes.
 * A one-second timer marks the quote connection lost when no fully successful round has happened
 * lately. GetAllPack must be called first, because it creates the worker, the thread and the
 * timer.
 */
using AppException;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Timers;
using com.valtetix.csClientService.entity;
using TradingSysUI.Model;
using TradingSysUI.Helper;

// Receive data from hq server
namespace TradingSysUI.View.hangqing
{
    /// <summary>
    /// The polling thread, the worker and the heartbeat timer all share this instance's fields; the
    /// catalog is read from Global._SysProperty.CatalogID on every request.
    /// </summary>
    public class HQ_Club_Json                                    // 行情数据接收线程类
    {
        /// <summary>
        /// Invoked with no arguments at the end of every completed download round, after the table
        /// rows are updated; while null, nothing is notified.
        /// </summary>
        public TradingSysUI.Helper.AlarmEventHandler _AlarmEventHandler;

        /// <summary>
        /// Base address for the quote files; it is static, so the constructor of any instance
        /// overwrites it for all of them. Download paths append "constantly/", the catalog id, then
        /// the file prefix and catalog id with ".json.zip".
        /// </summary>
        static public string filePath = "http://files.quote-host.example/quote/";
        private Thread td_Recv;
        private System.Windows.Forms.Timer time_Recv = new System.Windows.Forms.Timer(); 
        /// <summary>
        /// Heartbeat timer; as a System.Timers.Timer its Elapsed handler runs off the UI thread
        /// every 1000 ms once GetAllPack's callback starts it.
        /// </summary>
        private System.Timers.Timer time_Heart = new System.Timers.Timer();  
        private BackgroundWorker _Worker = null;
        /// <summary>
        /// Gate between the polling loop and the worker: the loop sets it false before starting a
        /// round, and only the completion handler or a failed start sets it back to true, so a new
        /// round does not start while one is running.
        /// </summary>
        private Boolean DownLoadOK = true;
        /// <summary>
        /// Time of the last round in which every attempted download succeeded; the heartbeat
        /// measures local elapsed time against it.
        /// </summary>
        private System.DateTime lastDevHeartTime = System.DateTime.Now;
        /// <summary>
        /// Results of the latest round: the loop clears them before each round, the worker replaces
        /// them on a successful download, and the completion handler reads them.
        /// </summary>
        private List<o_48> list_o = new List<o_48>();
        private List<t_48> list_t = new List<t_48>();
        private List<p_48> list_p = new List<p_48>();
        /// <summary>
        /// True until a round yields at least one p entry; while it is true, each round also
        /// downloads and applies the p file.
        /// </summary>
        Boolean IsFirst = true;
        /// <summary>
        /// Fixed 1 MB scratch buffers that each unzipped file is written into; they are zeroed
        /// before each use, and only the length returned by UnZipFile is decoded.
        /// </summary>
        private byte[] t_buffer = new byte[1024 * 1024];
        private byte[] o_buffer = new byte[1024 * 1024];
        private byte[] p_buffer = new byte[1024 * 1024];

        private TradingSysUI.Helper.MyWebClient MyWebClient12 = new TradingSysUI.Helper.MyWebClient();

        public HQ_Club_Json()
        {
            // Replaces the static base address with the HQURL app setting.
            filePath = ConfigurationManager.AppSettings["HQURL"];
        }

        /// <summary>
        /// Sends an encrypted goods-list request for the current catalog asynchronously and returns
        /// at once; all row building and the start of polling happen in the callback.
        /// </summary>
        public void GetAllPack()
        {
            #region 获取当前帐户权限下的客户交易商品信息

            // Asks for page 1 with rows set to 200 and isNeedHead "0". Only this one page is
            // requested, so a pack beyond it gets no row, and its later quote entries find no
            // match.
            PackList_Send pack = new PackList_Send();
            pack.catalogId = TradingSysUI.Model.Global._SysProperty.CatalogID.ToString();
            pack.isNeedHead = "0";
            pack.page = "1";
            pack.rows = "200";

            com.valtetix.csClientService.entity.HessianCommand _HessianCommand = new com.valtetix.csClientService.entity.HessianCommand();
            _HessianCommand.command = HessianRequestComand.GoodsList;
            // The request object is serialized to JSON and then encrypted with DESCryp before it
            // becomes the command body.
            _HessianCommand.commandJson = TradingSysUI.Helper.DESCryp.Encrypt(JsonConvert.SerializeObject(pack), TradingSysUI.Helper.DESCryp.key);

            HessianProxyAsync _HessianProxyAsync;

            _HessianProxyAsync = new HessianProxyAsync(TradingSysUI.Helper.HessianHelper.GetHessianHelper().HessianProxySync);
            // Runs when the asynchronous call ends. Any exception while ending, decrypting or
            // parsing is logged, and control falls through to start polling anyway; only an empty
            // successful list returns early.
            AsyncCallback callback = delegate(IAsyncResult asyResult)
            {
                try
                {
                    com.valtetix.csClientService.entity.HessianResult queryResult;
                    // EndInvoke rethrows any error from the remote call, which is then caught and
                    // logged below.
                    queryResult = _HessianProxyAsync.EndInvoke(asyResult);
                    //处理查询商品列表消息返回
                    if (TradingSysUI.Helper.HessianHelper.DecryptHessianResult(ref queryResult)) //对返回数据进行了解密
                    {
                        PackListResult _packlistresult = JsonConvert.DeserializeObject<PackListResult>(queryResult.body);
                        if (_packlistresult.success)
                        {
                            // Appends one table row per returned pack; the quote columns stay
                            // unset until the first download round fills them.
                            for (int i = 0; i < _packlistresult.payload.rows.Length; i++)
                            {
                                DataRow myrow = MainForm._CommonData.HangQingTable.NewRow();
                                myrow["packid"] = _packlistresult.payload.rows[i].id;
                                myrow["代码"] = _packlistresult.payload.rows[i].code;
                                myrow["名称"] = _packlistresult.payload.rows[i].name;
                                myrow["catalogid"] = _packlistresult.payload.rows[i].catalogId;
                                myrow["productid"] = _packlistresult.payload.rows[i].productId;
                                System.Int64 initiationTime = 0;
                                // A value that fails to parse leaves initiationTime at 0, which
                                // still goes through the date comparison below.
                                Int64.TryParse(_packlistresult.payload.rows[i].initiationTime, out initiationTime);
                                // IsNewPack marks packs whose initiation falls on the same
                                // calendar date as the server time; only the Date parts are
                                // compared, so the time of day is ignored.
                                if (DateTimeHelper.GetTime(initiationTime).Date == MainForm._CommonData.servertime.Date)
                                {
                                    myrow["IsNewPack"] = true;
                                }
                                else
                                {
                                    myrow["IsNewPack"] = false;
                                }
                                myrow["special"] = _packlistresult.payload.rows[i].special;
                                MainForm._CommonData.HangQingTable.Rows.Add(myrow);
                            }
                             // With no packs there is nothing to poll, so the quote connection is
                             // flagged as up, and the worker, thread and timer are never created.
                             if (_packlistresult.payload.rows.Length == 0)
                            {
                                MainForm._CommonData.IsConn_hangqing = true;
                                return;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    CALNOBEXException.WriteException(e);
                }

                // The worker must exist before the thread starts, because Recv_All_Impl calls
                // _Worker.RunWorkerAsync on its first pass.
                _Worker = new BackgroundWorker();
                _Worker.DoWork += new DoWorkEventHandler(_Worker_DoWork);
                _Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_Worker_RunWorkerCompleted);

                td_Recv = new Thread(new ThreadStart(Recv_All_Impl)); //主线程就启动一个接收数据的线程      
                // A background thread, so the endless loop does not keep the process alive once
                // the foreground threads end.
                td_Recv.IsBackground = true;
                td_Recv.Start();

                // Each second the heartbeat checks how long ago the last fully successful round
                // was.
                time_Heart.Elapsed += new ElapsedEventHandler(time_Heart_Tick);
                time_Heart.Interval = 1000;
                time_Heart.Start();
            };
            _HessianProxyAsync.BeginInvoke(_HessianCommand, callback, null);

            #endregion
        }

        #region 从HTTP接收所有商品行情数据线程
        /// <summary>
        /// Polling loop that never exits. Each pass picks a sleep time from the server hour and
        /// starts a worker round only if the previous round has completed.
        /// </summary>
        private void Recv_All_Impl()
        {
            int SleepTime = 1000;
            while (true)
            {
                try
                {
                    // Hours 8 through 16 inclusive, i.e. 08:00 to 16:59 server time, poll every
                    // 1000 ms. For example, at 16:45 Hour is 16, giving 1000 ms; at 17:00 Hour is
                    // 17, giving 300000 ms.
                    if (MainForm._CommonData.servertime.Hour <= 16 && MainForm._CommonData.servertime.Hour >= 8)// 8 - 16 点   1秒刷新一次数据
                    {
                        SleepTime = 1000;
                    }
                    else
                    {
                        SleepTime = 300000;  //其他时间 5分钟刷新一次
                    }

                    if (DownLoadOK == true)
                    {
                        // The gate is closed before the lists are cleared and the worker is
                        // started; it reopens only in _Worker_RunWorkerCompleted.
                        DownLoadOK = false;
                        // The lists are emptied so that a file which fails to download this round
                        // leaves nothing to apply, rather than old data being applied again.
                        list_o.Clear();  // 五档原油
                        list_t.Clear();  // 成交
                        list_p.Clear(); // 盘内可交易量
                        _Worker.RunWorkerAsync();
                    }
                }
                catch (System.Exception ex)
                {
                    // If starting the round throws, the gate reopens and the lists are replaced so
                    // the next pass can try again.
                    DownLoadOK = true;
                    list_o = new List<o_48>();
                    list_t = new List<t_48>();  
                    list_p = new List<p_48>();
                    CALNOBEXException.WriteException(ex);
                }
                // Sleeps whether or not a round was started, so during those hours the gate is
                // checked about once a second.
                Thread.Sleep(SleepTime);
            }
        }
        #endregion
        /// <summary>
        /// Downloads and unzips the o and t files every round, plus the p file while IsFirst is
        /// true. Each file has its own try, so one failure does not stop the others, but any
        /// failure sets IsOK to false.
        /// </summary>
        private void _Worker_DoWork(object sender, DoWorkEventArgs e)
        {            
            Boolean IsOK = true;
            TradingSysUI.Helper.MyWebClient baishan_webclient = new TradingSysUI.Helper.MyWebClient();
            // Sends the current user's default credentials with each request.
            baishan_webclient.Credentials = System.Net.CredentialCache.DefaultCredentials;

            //五档  o.json
            try
            {

           // Example: with CatalogID 7 the path is filePath followed by
           // "constantly/7/o_7.json.zip".
           byte [] _BodyO = baishan_webclient.DownloadData(filePath + "constantly/" + TradingSysUI.Model.Global._SysProperty.CatalogID + "/o_" + TradingSysUI.Model.Global._SysProperty.CatalogID + ".json.zip"); 
           // Zeroing the shared buffer first keeps bytes from a longer earlier file out of the
           // tail; only orealLen bytes are decoded.
           Array.Clear(o_buffer, 0, o_buffer.Length);
           int orealLen = TradingSysUI.Helper.CommonHelper.UnZipFile(_BodyO, o_buffer);
           String OData = Encoding.UTF8.GetString(o_buffer, 0, orealLen);
           // Replaces the list the loop cleared; if anything above throws, the list stays empty
           // for this round.
           list_o = JsonConvert.DeserializeObject<List<o_48>>(OData);
            }
            catch (System.Exception ex)
            {
                IsOK = false;
                CALNOBEXException.WriteException(ex);
            }

            //成交  t.json
            try
            {
                 Array.Clear(t_buffer, 0, t_buffer.Length);
           byte[] _BodyT = baishan_webclient.DownloadData(filePath + "constantly/" + TradingSysUI.Model.Global._SysProperty.CatalogID + "/t_" + TradingSysUI.Model.Global._SysProperty.CatalogID + ".json.zip");
           int trealLen = TradingSysUI.Helper.CommonHelper.UnZipFile(_BodyT, t_buffer);
           String TData = Encoding.UTF8.GetString(t_buffer, 0, trealLen);
           list_t = JsonConvert.DeserializeObject<List<t_48>>(TData);
            }
            catch (System.Exception ex)
            {
                IsOK = false;
                CALNOBEXException.WriteException(ex);
            }

            // 盘内可交易量  p.json (启动后加载，取到一次为止)
            if (IsFirst == true)
            {
                // Fetched only while IsFirst is true; the completion handler clears IsFirst once
                // this list is non-empty.
                try
                {
                    byte[] _BodyP = baishan_webclient.DownloadData(filePath + "constantly/" + TradingSysUI.Model.Global._SysProperty.CatalogID + "/p_" + TradingSysUI.Model.Global._SysProperty.CatalogID + ".json.zip");
                    Array.Clear(p_buffer, 0, p_buffer.Length);
                    int prealLen = TradingSysUI.Helper.CommonHelper.UnZipFile(_BodyP, p_buffer);
                    String PData = Encoding.UTF8.GetString(p_buffer, 0, prealLen);
                    list_p = JsonConvert.DeserializeObject<List<p_48>>(PData);
                }
                catch (System.Exception ex)
                {
                    IsOK = false;
                    CALNOBEXException.WriteException(ex);
                }
            }
            // Only a round in which every attempted file succeeded refreshes lastDevHeartTime and
            // flags the connection as up. A partial round leaves both unchanged, so repeated
            // partial failures let the heartbeat time out.
            if (IsOK == true)
            {
                lastDevHeartTime = System.DateTime.Now;
                MainForm._CommonData.IsConn_hangqing = true;
            }
        }

        /// <summary>
        /// Applies the lists to HangQingTable in the order t, o, p, each group in its own try so
        /// one failure does not skip the rest, then reopens the gate and raises the alarm event.
        /// </summary>
        private void _Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // 成交数据返回  t.json
                try
                {
                    for (int i = 0; i < list_t.Count; i++)
                    {
                        // Rows are found by a filter expression on packid, and only an exact
                        // single match is updated, so a missing or duplicated pack is skipped.
                        DataRow[] dr = MainForm._CommonData.HangQingTable.Select("packid=" + list_t[i].packId);
                        if (dr.Length == 1)
                        {
                            dr[0]["最新价"] = list_t[i].last;
                            dr[0]["今日挂牌价"] = list_t[i].openPrice;
                            dr[0]["最高价"] = list_t[i].high;
                            dr[0]["最低价"] = list_t[i].low;
                            // Change and change percent need both last and open to be non-zero;
                            // otherwise both show zero and no division by open takes place.
                            if (Convert.ToDouble(list_t[i].last) != 0 && Convert.ToDouble(list_t[i].openPrice) != 0)
                            {
                                dr[0]["涨跌值"] = (Convert.ToDouble(list_t[i].last) - Convert.ToDouble(list_t[i].openPrice)).ToString("N2");
                                // The percent is rounded to a whole number of hundredths, then
                                // divided by 100 to give two decimals. Example: last 10.25 and
                                // open 10.00 give 0.025 * 10000 = 250, shown as 2.50%.
                                // Convert.ToInt32 rounds to the nearest integer, with ties going
                                // to even.
                                int T_v = Convert.ToInt32((Convert.ToDouble(list_t[i].last) - Convert.ToDouble(list_t[i].openPrice)) / Convert.ToDouble(list_t[i].openPrice) * 10000);  
                                dr[0]["涨跌幅"] = (T_v / 100.00).ToString("N2") + "%";
                            }
                            else
                            {
                                dr[0]["涨跌值"] = "0.00";
                                dr[0]["涨跌幅"] = "0.00%";
                            }
                            if (Convert.ToDouble(list_t[i].high) != 0 && Convert.ToDouble(list_t[i].low) != 0 && Convert.ToDouble(list_t[i].openPrice) != 0)
                            {
                                // Amplitude uses (high - low) / open in the same way: high 10.5,
                                // low 9.8 and open 10 give 0.07 * 10000 = 700, shown as 7.00%.
                                int T_v = Convert.ToInt32((Convert.ToDouble(list_t[i].high) - Convert.ToDouble(list_t[i].low)) / Convert.ToDouble(list_t[i].openPrice) * 10000);
                                dr[0]["振幅"] = (T_v / 100.00).ToString("N2") + "%";
                            }
                            else
                            {
                                dr[0]["振幅"] = "0.00%";
                            }
                            dr[0]["成交总额"] = list_t[i].turnover;
                            dr[0]["成交总量"] = list_t[i].shareVolumn;
                            dr[0]["现量"] = list_t[i].lastVolumn;
                            dr[0]["special"] = list_t[i].special;
                            dr[0]["bamount"] = list_t[i].bamount;
                            dr[0]["samount"] = list_t[i].samount;
                        };

                        // Refreshes a trade panel whenever its pack appears in the list, even if
                        // no table row matched; t packId is a string and is compared as it is.
                        if (list_t[i].packId == MainForm._CommonData._Tradepanel.PackID)
                        {
                            MainForm._CommonData.UpdateTradepanel_BuySell(MainForm._CommonData._Tradepanel, MainForm._CommonData._Tradepanel.PackID);
                        }
                        if (list_t[i].packId == MainForm._CommonData._Tradepanel_HQ.PackID)
                        {
                            MainForm._CommonData.UpdateTradepanel_BuySell_HQ(MainForm._CommonData._Tradepanel_HQ, MainForm._CommonData._Tradepanel_HQ.PackID);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }

                // o.json 原油数据返回   买五卖五  
                try
                {
                    for (int i = 0; i < list_o.Count; i++)
                    {
                        DataRow[] dr = MainForm._CommonData.HangQingTable.Select("packid=" + list_o[i].packId);
                        if (dr.Length == 1)
                        {
                            // A missing level is written as zeros so that a price from an earlier
                            // round does not stay on screen; only level 1 also records the order
                            // id.
                            if (list_o[i].buy1 != null)
                            {
                                dr[0]["买1价"] = list_o[i].buy1.price;
                                dr[0]["买1量"] = list_o[i].buy1.amount;
                                dr[0]["buyorderid"] = list_o[i].buy1.orderID;
                            }
                            else
                            {
                                dr[0]["买1价"] = 0;
                                dr[0]["买1量"] = 0;
                                dr[0]["buyorderid"] = 0;
                            }
                            if (list_o[i].sell1 != null)
                            {
                                dr[0]["卖1价"] = list_o[i].sell1.price;
                                dr[0]["卖1量"] = list_o[i].sell1.amount;
                                dr[0]["sellorderid"] = list_o[i].sell1.orderID;
                            }
                            else
                            {
                                dr[0]["卖1价"] = 0;
                                dr[0]["卖1量"] = 0;
                                dr[0]["sellorderid"] = 0;
                            }
                            if (list_o[i].buy2 != null)
                            {
                                dr[0]["买2价"] = list_o[i].buy2.price;
                                dr[0]["买2量"] = list_o[i].buy2.amount;
                            }
                            else
                            {
                                dr[0]["买2价"] = 0;
                                dr[0]["买2量"] = 0;
                            }
                            if (list_o[i].sell2 != null)
                            {
                                dr[0]["卖2价"] = list_o[i].sell2.price;
                                dr[0]["卖2量"] = list_o[i].sell2.amount;
                            }
                            else
                            {
                                dr[0]["卖2价"] = 0;
                                dr[0]["卖2量"] = 0;
                            }
                            if (list_o[i].buy3 != null)
                            {
                                dr[0]["买3价"] = list_o[i].buy3.price;
                                dr[0]["买3量"] = list_o[i].buy3.amount;
                            }
                            else
                            {
                                dr[0]["买3价"] = 0;
                                dr[0]["买3量"] = 0;
                            }
                            if (list_o[i].sell3 != null)
                            {
                                dr[0]["卖3价"] = list_o[i].sell3.price;
                                dr[0]["卖3量"] = list_o[i].sell3.amount;
                            }
                            else
                            {
                                dr[0]["卖3价"] = 0;
                                dr[0]["卖3量"] = 0;
                            }
                            if (list_o[i].buy4 != null)
                            {
                                dr[0]["买4价"] = list_o[i].buy4.price;
                                dr[0]["买4量"] = list_o[i].buy4.amount;
                            }
                            else
                            {
                                dr[0]["买4价"] = 0;
                                dr[0]["买4量"] = 0;
                            }
                            if (list_o[i].sell4 != null)
                            {
                                dr[0]["卖4价"] = list_o[i].sell4.price;
                                dr[0]["卖4量"] = list_o[i].sell4.amount;
                            }
                            else
                            {
                                dr[0]["卖4价"] = 0;
                                dr[0]["卖4量"] = 0;
                            }
                            if (list_o[i].buy5 != null)
                            {
                                dr[0]["买5价"] = list_o[i].buy5.price;
                                dr[0]["买5量"] = list_o[i].buy5.amount;
                            }
                            else
                            {
                                dr[0]["买5价"] = 0;
                                dr[0]["买5量"] = 0;
                            }
                            if (list_o[i].sell5 != null)
                            {
                                dr[0]["卖5价"] = list_o[i].sell5.price;
                                dr[0]["卖5量"] = list_o[i].sell5.amount;
                            }
                            else
                            {
                                dr[0]["卖5价"] = 0;
                                dr[0]["卖5量"] = 0;
                            }
                        }

                        // o packId is an int, so it is turned into a string before it is compared
                        // with the panel's PackID.
                        if (list_o[i].packId.ToString() == MainForm._CommonData._Tradepanel.PackID)
                        {
                            MainForm._CommonData.UpdateTradepanel_BuySell(MainForm._CommonData._Tradepanel, MainForm._CommonData._Tradepanel.PackID);
                        }
                        if (list_o[i].packId.ToString() == MainForm._CommonData._Tradepanel_HQ.PackID)
                        {
                            MainForm._CommonData.UpdateTradepanel_BuySell_HQ(MainForm._CommonData._Tradepanel_HQ, MainForm._CommonData._Tradepanel_HQ.PackID);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }

                // 盘内可交易量
                if (IsFirst == true)
                {
                    try
                    {
                        for (int i = 0; i < list_p.Count; i++)
                        {
                            DataRow[] dr = MainForm._CommonData.HangQingTable.Select("packid=" + list_p[i].packId);
                            if (dr.Length == 1)
                            {
                                dr[0]["盘内可交易量"] = list_p[i].capability;
                            }
                        }
                        // IsFirst stays true only while the p list comes back empty, so the p file
                        // is fetched and applied every round until a round returns at least one
                        // entry.
                        IsFirst = list_p.Count == 0;
                    }
                    catch (System.Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                }

                // Each inner group catches its own errors, so a failed group still reaches this
                // line, which lets the polling loop start the next round on its next pass.
                DownLoadOK = true;
                if (_AlarmEventHandler != null) _AlarmEventHandler();//触发报警事件
            }
            catch (System.Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        /// <summary>
        /// Only while the connection is flagged up, compares local time since lastDevHeartTime with
        /// a limit chosen by the server hour, and flags the connection down when the limit is
        /// exceeded; it never sets the flag back to up.
        /// </summary>
        private void time_Heart_Tick(object sender, EventArgs e)
        {
            try
            {
                if (MainForm._CommonData.IsConn_hangqing == true)
                {
                    try
                    {

                        int s_time = 1000;
                        if (MainForm._CommonData.servertime.Hour <= 16 && MainForm._CommonData.servertime.Hour >= 8)
                        {
                            // From 8 to 16 o'clock the limit is 30 seconds. Example: a last
                            // success at 10:00:00 and a tick at 10:00:31 give 31 > 30, so the flag
                            // drops. Outside those hours the limit is 100000 seconds.
                            s_time = 30;  // 8 - 16 点   每1秒刷新一次数据   300秒超时（5分钟没数据）
                        }
                        else
                        {
                            s_time = 100000;  //其他时间 5分钟刷新一次 1000秒超时（300秒就算超时，增加点冗余） 
                        }

                        TimeSpan ts = System.DateTime.Now.Subtract(lastDevHeartTime);
                        if (ts.TotalSeconds > s_time)
                        {
                            MainForm._CommonData.IsConn_hangqing = false;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }
    }
}
