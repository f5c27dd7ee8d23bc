/*
 * Charts the product in the selected row of the shared quote table as candles with indicator
 * panes, with an order-book side panel beside the chart. Setting _SelectRowIndex reads that row's
 * pack id, fills _GetHQData for the chosen period (or the intraday "fenshi" view) and hands the
 * matching series to drawingCanvas1. While the control is visible, two timers download history and
 * real-time data for the current product and period, save them encrypted under
 * .\hqdata\<period>\<packid>_h and _r, and LoadKLineData reads both files back and redraws. Set
 * _Period and _IsFenShi before _SelectRowIndex, because the row setter reads both when it loads
 * data. Menu clicks leave the control through the _BTClick callback.
 */
using System.Text;
using System.Windows.Forms;
using StockTech;
using System.IO;
using System.Net;
using System;
using TradingSysUI.Helper;

namespace TradingSysUI.View.hangqing
{
    public partial class HQKline : UserControl
    {
        /// <summary>
        /// Callback for menu actions, called with an action tag ("dapan", "fenshi", "kline" or
        /// "packinfo") and the current pack id or an empty string.
        /// </summary>
        public BTClick _BTClick;
        /// <summary>
        /// Callback raised on every visibility change with Visible as "True" or "False" and the
        /// control name "HQKline".
        /// </summary>
        public BTClick _VisibleChanged;
        /// <summary>
        /// Holds the loaded series in _All_Data, indexed first by pack id and then by the int value
        /// of a KlineDataPeriod; GetKlineData or ReadJson must fill a slot before it is read.
        /// </summary>
        private GetHQData _GetHQData = new GetHQData();

        private string packid = "";
        public string _PackID
        {
            get { return packid; }
            set
            {
                // Only a real change of product is copied to the shared trade panel, so reloading
                // the same row does not push it again.
                if (!packid.Equals(value))
                {
                    packid = value;
                    MainForm._CommonData._Tradepanel_HQ.PackID = packid;
                }
            }
        }
        private string period = "";
        public string _Period
        {
            get { return period; }
            set 
            { 
                period = value;
                // Changes only the history refresh interval and the bar width and gap; it does not
                // reload data, so the new period is used from the next row selection or timer
                // tick. A value not listed here, including the initial empty string, leaves the
                // interval and bar sizes as they were.
                switch (_Period)
                {
                    case "m1":
                        timer_his.Interval = 30000;//最小执行时间间隔  半分钟
                        drawingCanvas1._itemWidth = 4f;
                        drawingCanvas1._itemSpace = 2f;
                        break;
                    case "m5":
                        timer_his.Interval = 120000;//最小执行时间间隔  2分钟
                        drawingCanvas1._itemWidth = 4f;
                        drawingCanvas1._itemSpace = 2f;
                        break;
                    case "m15":
                        timer_his.Interval = 300000;//最小执行时间间隔  5分钟
                        drawingCanvas1._itemWidth = 4f;
                        drawingCanvas1._itemSpace = 2f;
                        break;
                    case "m30":
                        timer_his.Interval = 600000;//最小执行时间间隔  10分钟
                        drawingCanvas1._itemWidth = 4f;
                        drawingCanvas1._itemSpace = 2f;
                        break;
                    case "h":
                        timer_his.Interval = 1800000;//最小执行时间间隔  30分钟
                        drawingCanvas1._itemWidth = 4f;
                        drawingCanvas1._itemSpace = 2f;
                        break;
                    case "d":
                        // Daily and longer periods draw wider bars: each step doubles width and
                        // gap, from 10/5 for "d" to 40/20 for "m", while every minute and hour
                        // period shares 4/2.
                        timer_his.Interval = 36000000;//最小执行时间间隔  10小时
                        drawingCanvas1._itemWidth = 10f;
                        drawingCanvas1._itemSpace = 5f;
                        break;
                    case "w":
                        timer_his.Interval = 86400000;//最小执行时间间隔  24小时
                        drawingCanvas1._itemWidth = 20f;
                        drawingCanvas1._itemSpace = 10f;
                        break;
                    case "m":
                        timer_his.Interval = 864000000;//最小执行时间间隔  10天
                        drawingCanvas1._itemWidth = 40f;
                        drawingCanvas1._itemSpace = 20f;
                        break;
                }
            }
        }
        private int selectRowIndex = 0;
        public int _SelectRowIndex
        {
            get { return selectRowIndex; }
            set
            {
                selectRowIndex = value;
                // Skipped in the designer, where the shared quote table is not available.
                if (!this.DesignMode)
                {
                    if (MainForm._CommonData.HangQingTable_Now.Rows.Count > 0)
                    {

                        // There is no try block here, so an error from the row lookup,
                        // GetKlineData or the price conversion reaches the caller that set the
                        // index.
                        _PackID = MainForm._CommonData.HangQingTable_Now.Rows[selectRowIndex]["packid"].ToString();
                        KlineDataPeriod kp = KlineDataPeriod.day;
                        // Intraday mode ignores the period when choosing the slot and passes the
                        // row's listed price for today, read from its text, to the loader.
                        if (IsFenShi)
                        {
                            kp = KlineDataPeriod.fenshi;
                            _GetHQData.GetKlineData(_PackID, (int)kp, _Period,
                                                    Convert.ToDouble(MainForm._CommonData.HangQingTable_Now.Rows[
                                                        selectRowIndex]["今日挂牌价"].ToString()));
                        }
                        else
                        {
                            switch (_Period)
                            {
                                case "m1":
                                    kp = KlineDataPeriod.min1;
                                    break;
                                case "m5":
                                    kp = KlineDataPeriod.min5;
                                    break;
                                case "m15":
                                    kp = KlineDataPeriod.min15;
                                    break;
                                case "m30":
                                    kp = KlineDataPeriod.min30;
                                    break;
                                case "h":
                                    kp = KlineDataPeriod.min60;
                                    break;
                                case "d":
                                    kp = KlineDataPeriod.day;
                                    break;
                                case "w":
                                    kp = KlineDataPeriod.week;
                                    break;
                                case "m":
                                    kp = KlineDataPeriod.month;
                                    break;
                            }
                            // The listed price is passed as 0 for K-line periods; an unmatched
                            // _Period keeps kp at day, so data loads into and is read from the day
                            // slot.
                            _GetHQData.GetKlineData(_PackID, (int)kp, _Period, 0);
                        }
                        // Refreshes the side panel first; the chart then draws the slot filled
                        // above for kp.
                        UpdateFenshi();
                        drawingCanvas1.LoadData(_PackID, _GetHQData._All_Data[_PackID][(int)kp], kp);
                        drawingCanvas1._period = kp;
                        drawingCanvas1.AddObj();
                    }
                }

            }
        }

        /// <summary>
        /// Separate clients for the history and real-time feeds, each with its own completion
        /// handler and target file.
        /// </summary>
        MyWebClient MyWebClient_h = new MyWebClient();
        MyWebClient MyWebClient_r = new MyWebClient();
        /// <summary>
        /// Reused 1 MiB (1024 * 1024 bytes) output buffer for unzipping history downloads; it is
        /// cleared before each use.
        /// </summary>
        byte[] h_buffer = new byte[1048576];

        public string filepath_h
        {
            // Built from the current period and product at each call and relative to the working
            // directory; for example period "d" and pack id "A1" give .\hqdata\d\A1_h.
            get { return ".\\hqdata\\" + _Period + "\\" + _PackID + "_h"; }
        }
        public string filepath_r
        {
            get { return ".\\hqdata\\" + _Period + "\\" + _PackID + "_r"; }
        }

        /// <summary>
        /// Only swaps the chart's context menu; the data switch to the fenshi slot happens on the
        /// next row selection or download.
        /// </summary>
        private bool IsFenShi = false;
        public bool _IsFenShi
        {
            get { return IsFenShi; }
            set { IsFenShi = value; drawingCanvas1.ContextMenuStrip = value ? contextMenuStrip2 : contextMenuStrip1; }
        }

        public HQKline()
        {
            InitializeComponent();
            // Both clients send the process's default credentials. The completion handlers are
            // attached only once, here, and serve every later download of their client.
            MyWebClient_h.Credentials = CredentialCache.DefaultCredentials;
            MyWebClient_r.Credentials = CredentialCache.DefaultCredentials;
            MyWebClient_h.DownloadDataCompleted += MyWebClient_h_DownloadDataCompleted;
            MyWebClient_r.DownloadDataCompleted += MyWebClient_r_DownloadDataCompleted;
        }
        private void HQKline_Load(object sender, EventArgs e)
        {
            try
            {

            }
            catch (Exception ex)
            {
                AppException.CALNOBEXException.WriteException(ex);
            }
        }
        public void ZoomIn()
        {
            try
            {
                // Widths from 1 to 50 grow by 1 (4 becomes 5), widths under 1 double (0.5 becomes
                // 1), and widths above 50 stay as they are. The gap is reset to half the width in
                // every case, so 5 gives 2.5.
                if (drawingCanvas1._itemWidth <= 50f && drawingCanvas1._itemWidth >= 1f)
                {
                    drawingCanvas1._itemWidth += 1;
                }
                else if (drawingCanvas1._itemWidth < 1f)
                {
                    drawingCanvas1._itemWidth *= 2;
                }
                drawingCanvas1._itemSpace = (drawingCanvas1._itemWidth / 2);
                drawingCanvas1.Refresh();
            }
            catch (Exception ex)
            {

                AppException.CALNOBEXException.WriteException(ex);
            }
        }
        public void ZoomOut()
        {
            try
            {
                // Widths above 1 shrink by 1, widths above 0.5 up to 1 are halved (1 becomes 0.5),
                // and at 0.5 or less nothing changes and the chart is not redrawn.
                if (drawingCanvas1._itemWidth > 0.5)
                {
                    if (drawingCanvas1._itemWidth > 1)
                    {
                        drawingCanvas1._itemWidth -= 1;
                    }
                    else
                    {
                        drawingCanvas1._itemWidth *= 0.5f;
                    }
                    drawingCanvas1._itemSpace = (drawingCanvas1._itemWidth / 2);
                    drawingCanvas1.Refresh();
                }
            }
            catch (Exception ex)
            {

                AppException.CALNOBEXException.WriteException(ex);
            }
        }
        public void ChangePack(int delta)
        {
            // A positive delta moves to the previous row and wraps from the first row to the last;
            // a negative delta moves to the next row and wraps from the last to row 0; zero does
            // nothing. Each assignment goes through the _SelectRowIndex setter and reloads the
            // chart.
            if (delta > 0)
            {
                if (_SelectRowIndex > 0) _SelectRowIndex = _SelectRowIndex - 1;
                else _SelectRowIndex = MainForm._CommonData.HangQingTable_Now.Rows.Count - 1;
            }
            if (delta < 0)
            {
                if (_SelectRowIndex < MainForm._CommonData.HangQingTable_Now.Rows.Count - 1) _SelectRowIndex = _SelectRowIndex + 1;
                else _SelectRowIndex = 0;
            }
        }
        public void PressF10()
        {
            // Reuses the "packinfo" branch by passing that menu item as the sender; the event args
            // are not read.
            toolStripMenuItem7_Click(toolStripMenuItem5, null);
        }
        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem it = sender as ToolStripMenuItem;
                string Tag = it.Tag.ToString();
                if (Tag != null)
                {
                    // Only "fenshi" and "kline" send the current pack id; "dapan" and "packinfo"
                    // send an empty string, and any other tag does nothing.
                    switch (Tag)
                    {
                        case "dapan":
                            if (_BTClick != null) _BTClick("dapan", "");
                            break;
                        case "fenshi":
                            if (_BTClick != null) _BTClick("fenshi", _PackID);
                            break;
                        case "kline":
                            if (_BTClick != null) _BTClick("kline", _PackID);
                            break;
                        case "packinfo":
                            if (_BTClick != null)
                            {
                                _BTClick("packinfo", "");
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {

                AppException.CALNOBEXException.WriteException(ex);
            }
        }


        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            // Both context menus share one handler; the chart menu's Tags are dapan, fenshi and
            // packinfo, and the intraday menu's are dapan, kline and packinfo.
            toolStripMenuItem7_Click(sender, e);
        }

        private void toolStripMenuItem15_Click(object sender, EventArgs e)
        {
            try
            {
                // The item's Tag names the indicator that the chart's third part shows from now on.
                ToolStripMenuItem it = sender as ToolStripMenuItem;
                // A Tag that is not a DrawType name makes Enum.Parse throw, which is logged and
                // leaves the current indicator in place.
                drawingCanvas1._DrawTypes[2] = (DrawType)Enum.Parse(typeof(DrawType), it.Tag.ToString());
                // Rebuilds the chart's drawing objects so the new indicator appears without
                // reloading data.
                drawingCanvas1.AddObj();
            }
            catch (Exception ex)
            {
                AppException.CALNOBEXException.WriteException(ex);
            }
        }



        private void HQKline_VisibleChanged(object sender, EventArgs e)
        {
            // The callback is invoked before the timers change, and outside the try block.
            if (_VisibleChanged != null) _VisibleChanged(this.Visible.ToString(), "HQKline");

            try
            {
                // Both feeds poll only while the control is visible. A Windows Forms timer first
                // fires one full interval after Start, so after showing the control the first
                // real-time download starts 10 s later and the first history download, for "m1",
                // 30 s later.
                if (this.Visible) { timer_his.Start(); timer_real.Start(); }
                else { timer_his.Stop(); timer_real.Stop(); }
            }
            catch (Exception ex)
            {

                AppException.CALNOBEXException.WriteException(ex);
            }
        }


        private void timer_his_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each tick builds the history address from the current product and period, so a
                // change of product or period takes effect on the next tick without restarting the
                // timer. The file of that product and period goes along as the download's token.
                MyWebClient_h.DownloadDataAsync(new Uri(HQ_Club_Json.filePath + "history/" + Model.Global._SysProperty.CatalogID + "/" + _PackID + "/" + _Period + "/k.json.zip"), filepath_h);
            }
            catch (Exception ex)
            {

                AppException.CALNOBEXException.WriteException(ex);
            }
        }

        void MyWebClient_h_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                // Clearing first keeps bytes from a longer earlier payload out of this one, though
                // only the first count bytes are decoded.
                Array.Clear(h_buffer, 0, h_buffer.Length);
                // Reading e.Result throws when the download failed or was cancelled, so nothing is
                // written and the error is logged.
                int count = CommonHelper.UnZipFile(e.Result, h_buffer);
                string str = Encoding.Default.GetString(h_buffer, 0, count);
                // The history file of the product and period the download was started for is
                // rewritten on every completed download, so the copy on disk always matches the
                // last payload that unpacked without error; a failed download or unzip throws
                // before this line and leaves the previous file in place.
                System.IO.File.WriteAllText((string)e.UserState, DESCryp.Encrypt(str, DESCryp.key), Encoding.Default);
                LoadKLineData();
            }
            catch (Exception ex)
            {
                AppException.CALNOBEXException.WriteException(ex);
            }
        }

        private void timer_real_Tick(object sender, EventArgs e)
        {
            try
            {
                // The real-time feed polls every 10 s whatever the period, because the period
                // setter changes only the history timer; it is a plain JSON file, not a zip, and
                // its file goes along as the token.
                MyWebClient_r.DownloadDataAsync(new Uri(HQ_Club_Json.filePath + "constantly/" + Model.Global._SysProperty.CatalogID + "/" + _PackID + "/" + _Period + "/k.json"), filepath_r);
            }
            catch (Exception ex)
            {

                AppException.CALNOBEXException.WriteException(ex);
            }
        }

        void MyWebClient_r_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                // Decoded with the system's default code page and stored encrypted just like the
                // history file, so ReadJson can read both files the same way.
                string str = Encoding.Default.GetString(e.Result);
                System.IO.File.WriteAllText((string)e.UserState, DESCryp.Encrypt(str, DESCryp.key), Encoding.Default);
                LoadKLineData();
            }
            catch (Exception ex)
            {
                AppException.CALNOBEXException.WriteException(ex);
            }
        }


        private void LoadKLineData()
        {
            try
            {
                // Uses the selectRowIndex field rather than the property, so a redraw triggered by
                // a download does not start another load.
                if (MainForm._CommonData.HangQingTable_Now.Rows.Count > 0)
                {
                    // The pack id is read again from the row, so if the table's rows change, the
                    // chart follows whatever product is now at that index.
                    _PackID = MainForm._CommonData.HangQingTable_Now.Rows[selectRowIndex]["packid"].ToString();
                    KlineDataPeriod kp = KlineDataPeriod.day;
                    if (IsFenShi)
                    {
                        kp = KlineDataPeriod.fenshi;
                        // Unlike the row setter, this reads the two saved files instead of calling
                        // GetKlineData, and it does not refresh the side panel.
                        _GetHQData.ReadJson(filepath_h, filepath_r, _PackID, (int)kp, _Period,
                                            Convert.ToDouble(
                                                MainForm._CommonData.HangQingTable_Now.Rows[selectRowIndex]["今日挂牌价"].ToString()));
                    }
                    else
                    {
                        switch (_Period)
                        {
                            case "m1":
                                kp = KlineDataPeriod.min1;
                                break;
                            case "m5":
                                kp = KlineDataPeriod.min5;
                                break;
                            case "m15":
                                kp = KlineDataPeriod.min15;
                                break;
                            case "m30":
                                kp = KlineDataPeriod.min30;
                                break;
                            case "h":
                                kp = KlineDataPeriod.min60;
                                break;
                            case "d":
                                kp = KlineDataPeriod.day;
                                break;
                            case "w":
                                kp = KlineDataPeriod.week;
                                break;
                            case "m":
                                kp = KlineDataPeriod.month;
                                break;
                        }
                        _GetHQData.ReadJson(filepath_h, filepath_r, _PackID, (int)kp, _Period, 0);
                    }

                    // Rebuilds the canvas from the slot ReadJson just filled.
                    drawingCanvas1.LoadData(_PackID, _GetHQData._All_Data[_PackID][(int)kp], kp);
                    drawingCanvas1._period = kp;
                    drawingCanvas1.AddObj();
                }

            }
            catch (Exception ex)
            {

                AppException.CALNOBEXException.WriteException(ex);
            }
        }

        private void buy5Sell5_Full1_SizeChanged(object sender, EventArgs e)
        {

        }

        private void UpdateFenshi()
        {
            try
            {
                if (MainForm._CommonData.HangQingTable_Now.Rows.Count > 0)
                {
                    // Runs for every row selection, in chart and intraday mode alike, so the side
                    // panel always follows the selected product.
                    _PackID = MainForm._CommonData.HangQingTable_Now.Rows[selectRowIndex]["packid"].ToString();

                    // The fenshi slot is paired with "m1" here and read back below for the
                    // depth-of-book side panel.
                    _GetHQData.GetKlineData(_PackID, (int)KlineDataPeriod.fenshi, "m1",
                                        Convert.ToDouble(
                                            MainForm._CommonData.HangQingTable_Now.Rows[selectRowIndex]["今日挂牌价"].ToString()));

                    // Passes the fenshi series directly to the side panel, separate from the
                    // chart's own slot.
                    buy5Sell5_Full1.UpdateFenshi(_GetHQData._All_Data[_PackID][(int)KlineDataPeriod.fenshi]);
                }

            }
            catch (Exception ex)
            {

                AppException.CALNOBEXException.WriteException(ex);
            }
        }

    }
}
