/*
 * Builds chart series for one instrument and period and caches them in All_Data. GetKlineData
 * derives two cache paths under .\hqdata\<period>\ and hands them to ReadJson. ReadJson refreshes
 * a zipped history file and a live file from HQ_Club_Json.filePath, stores both DES-encrypted,
 * reads them back, merges the live bar and lays the bars out as named double arrays. For
 * candlestick periods, the ema, diff, kdj and Calc* helpers then add indicator series to the same
 * dictionary, most by wrapping TA-Lib's Core and realigning through GetOutDouble before addArray
 * stores them. ReadTXT fills All_Data the same way from a whitespace-separated text file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using StockTech;
using TradingSysUI.Helper;
using TradingSysUI.Model;
using AppException;
using System.Windows.Forms;
using System.Data;

using ModelHelper;
using TicTacTec.TA.Library;

namespace TradingSysUI.View.hangqing
{
    public class GetHQData
    {
        /// <summary>
        /// Per-instrument cache: pack id, then the int value of a KlineDataPeriod, then the
        /// PriceList built for that pair. ReadJson replaces an existing entry for the same pair,
        /// while ReadTXT leaves an existing one untouched.
        /// </summary>
        Dictionary<string, Dictionary<int, PriceList>> All_Data = new Dictionary<string, Dictionary<int, PriceList>>();

        public Dictionary<string, Dictionary<int, PriceList>> _All_Data
        {
            get { return All_Data; }            
        }

        /// <summary>
        /// Holds keys shaped "&lt;pack&gt;_&lt;period&gt;_h" and "&lt;pack&gt;_&lt;period&gt;_r",
        /// added after the history or live file is written. A missing "_h" key makes ReadJson
        /// download history again. Nothing in this class removes keys, so they last as long as this
        /// object.
        /// </summary>
        public List<string> todayHasUpdate = new List<string>();

        string dealtime1_1="09:30";//半天
        string dealtime1_2 = "11:30";//结束时间
        string dealtime2_1 = "13:00";//开始时间
        string dealtime2_2 = "15:00";//结束时间
        /// <summary>
        /// Slot count of the intraday layout: 120 one-minute slots for 09:30–11:30 plus 120 for
        /// 13:00–15:00, matching the dealtime fields above. ReadJson always allocates this many
        /// points for the fenshi period and fills the slots after today's bars with NaN.
        /// </summary>
        int fenshipointnum = 240;

        /// <summary>
        /// 1 MiB unzip target reused by every history download. ReadJson clears it before each
        /// unzip and decodes only the byte count that CommonHelper.UnZipFile returns.
        /// </summary>
        byte[] h_buffer = new byte[1 * 1024 * 1024];

        #region 初始化K线数据，并调用计算方法

        /// <summary>
        /// 在主页面 里面调方法
        /// </summary>
        /// <param name="_PackID"></param>
        /// <param name="_KlineDataPeriod"></param>
        /// <param name="_Period"></param>
        public void GetKlineData(string _PackID, int _KlineDataPeriod, string _Period,double open)
        {
            // ReadJson has no catch around its live download, decryption or JSON parsing, so this
            // catch is what logs those failures. All_Data then keeps whatever it held before the
            // call.
            try
            {
                // Each cache name is the pack id plus an _h (history) or _r (live) suffix, in a
                // folder named after the period string; e.g. pack "A" with period "day" gives
                // .\hqdata\day\A_h and .\hqdata\day\A_r.
                string filepath_h = ".\\hqdata\\" + _Period + "\\" + _PackID + "_h";
                string filepath_r = ".\\hqdata\\" + _Period + "\\" + _PackID + "_r";
                ReadJson(filepath_h, filepath_r, _PackID, _KlineDataPeriod, _Period, open);
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// 读取历史数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="packid"></param>
        public void ReadTXT(string fileName, string packid,bool iskline, int _KlineDataPeriod,double open)
        {

            // Parses one bar per line into arrays, adds indicators for candlesticks and stores a
            // PriceList under packid and the given period. Any open or parse failure is logged,
            // and nothing is stored for that call.
            try
            {


                using (Stream s = new FileStream(fileName, FileMode.Open))
                {
                    using (StreamReader sr = new StreamReader(s))
                    {
                        //读取数据
                        string all = sr.ReadToEnd();

                        //按行分割
                        var dataList = all.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);//分析行


                        //处理空值和节假日数据
                        List<string> RightHistoryData = new List<string>();
                        // Lines made only of CR, LF or spaces are dropped. Tabs in kept lines
                        // become spaces, so the tab split below yields one field and every row is
                        // re-split on single spaces.
                        foreach (var item in dataList)
                        {
                            if (item.Replace("\r", "").Replace("\n", "").Trim().Length != 0)
                            {
                                RightHistoryData.Add(item.Replace("\t", " "));
                            }
                        }
                        int length = RightHistoryData.Count;  //获得数据长度


                        DateTime[] times = new DateTime[length];

                        Dictionary<string, double[]> arrays = new Dictionary<string, double[]>();

                        #region K线
                        // Candlestick rows need nine fields: a date-time token with "_" between
                        // date and time, then open, high, low, close, vol, amount, avg and kucun
                        // in that order.
                        if (iskline)
                        {
                            arrays.Add("open", new double[length]);
                            arrays.Add("high", new double[length]);
                            arrays.Add("low", new double[length]);
                            arrays.Add("close", new double[length]);
                            arrays.Add("vol", new double[length]);
                            arrays.Add("amount", new double[length]);
                            arrays.Add("avg", new double[length]);
                            arrays.Add("kucun", new double[length]);

                            for (int i = 0; i < RightHistoryData.Count; i++)
                            {
                                string line = RightHistoryData[i];
                                string[] strArray = line.Split('\t');
                                if (strArray.Length < 9) strArray = line.Split(' ');

                                int pointindex = i;

                                // The underscore is turned back into a space so DateTime.Parse
                                // sees date and time as one string.
                                times[pointindex] = DateTime.Parse(strArray[0].Replace("_", " "));
                                arrays["open"][pointindex] = double.Parse(strArray[1]);
                                arrays["high"][pointindex] = double.Parse(strArray[2]);
                                arrays["low"][pointindex] = double.Parse(strArray[3]);
                                arrays["close"][pointindex] = double.Parse(strArray[4]);
                                arrays["vol"][pointindex] = double.Parse(strArray[5]);
                                arrays["amount"][pointindex] = double.Parse(strArray[6]);
                                arrays["avg"][pointindex] = double.Parse(strArray[7]);
                                arrays["kucun"][pointindex] = double.Parse(strArray[8]);
                            }
                            #region 初始化K线的指标

                            // Indicators run only after every row is parsed, since each reads
                            // whole arrays by label and adds its own label. Unlike ReadJson, this
                            // path adds no RSI series.
                            CalcSMA(arrays, 5, "ma5");
                            CalcSMA(arrays, 10, "ma10");
                            CalcSMA(arrays, 20, "ma20");
                            CalcSMA(arrays, 30, "ma30");
                            CalcSMA(arrays, 60, "ma60");
                            CalcSMA(arrays, 120, "ma120");

                            // MACD is assembled step by step: 12- and 26-period EMAs of close,
                            // emaDiff from those two, a 9-period EMA of emaDiff as dea, then
                            // macdDiff from emaDiff and dea. Each step reads the label the
                            // previous step wrote, so the order cannot change; a step whose input
                            // label is missing is skipped without a log.
                            ema(arrays, "close", 12, "emaFast");
                            ema(arrays, "close", 26, "emaSlow");
                            diff(arrays, "emaFast", "emaSlow", "emaDiff", 1);
                            ema(arrays, "emaDiff", 9, "dea");
                            diff(arrays, "emaDiff", "dea", "macdDiff", 2);

                            
                            CalcCCI(arrays, 14, "CCI(14)");
                            CalcOBV(arrays, "OBV");
                            CalcMFI(arrays, "MFI(14)", 14);
                            CalcROC(arrays, "ROC(12)", 12);
                            CalcAD(arrays, "AD");
                            CalcBBrand(arrays, 26, 2, 2);


                            kdj(arrays, "close", "high", "low", 9, "kdj_k", "kdj_d", "kdj_j");


                            #endregion
                            #endregion

                            #region 分时

                        }
                        else
                        {
                            // Intraday rows keep only close, vol, amount and avg from fields 4–7,
                            // so a row still needs at least eight fields. Open is the caller's
                            // value repeated on every row.
                            arrays.Add("open", new double[length]);
                            arrays.Add("close", new double[length]);
                            arrays.Add("vol", new double[length]);
                            arrays.Add("amount", new double[length]);
                            arrays.Add("avg", new double[length]);

                            for (int i = 0; i < RightHistoryData.Count; i++)
                            {
                                string line = RightHistoryData[i];
                                string[] strArray = line.Split('\t');
                                if (strArray.Length < 9) strArray = line.Split(' ');

                                int pointindex = i;

                                times[pointindex] = DateTime.Parse(strArray[0].Replace("_", " "));
                                arrays["open"][pointindex] = open;
                                arrays["close"][pointindex] = double.Parse(strArray[4]);
                                arrays["vol"][pointindex] = double.Parse(strArray[5]);
                                arrays["amount"][pointindex] = double.Parse(strArray[6]);
                                arrays["avg"][pointindex] = double.Parse(strArray[7]);
                            }

                        }

                        #endregion

                        // An entry already present for this pack and period wins, and the newly
                        // parsed arrays are discarded.
                        if (All_Data.ContainsKey(packid))
                        {
                            if (All_Data[packid].ContainsKey(_KlineDataPeriod))
                            {                                
                            }
                            else
                            {
                                All_Data[packid].Add(_KlineDataPeriod, new PriceList(times, (KlineDataPeriod)_KlineDataPeriod, arrays, length));
                            }
                        }
                        else
                        {
                            var datas = new Dictionary<int, PriceList>();
                            datas.Add(_KlineDataPeriod, new PriceList(times, (KlineDataPeriod)_KlineDataPeriod, arrays, length));
                            All_Data.Add(packid, datas);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        #endregion


        /// <summary>
        /// 读取json数据
        /// </summary>
        /// <param name="filepath_h"></param>
        /// <param name="filepath_r"></param>
        /// <param name="_PackID"></param>
        /// <param name="_KlineDataPeriod"></param>
        /// <param name="_Period"></param>
        /// <param name="open"></param>
        public void ReadJson(string filepath_h, string filepath_r, string _PackID, int _KlineDataPeriod, string _Period, double open)
        {

            // Age threshold in seconds for the history cache, chosen by period: e.g. Line_5 gives
            // 120 and Line_60 gives 1800, while day, week and month all give 3600. Periods not
            // listed, fenshi among them, keep the default of 30.
            int second = 30;
            switch ((KlineDataPeriod)_KlineDataPeriod)
            {
                case KlineDataPeriod.dapan_1:
                    second = 30;
                    break;
                case KlineDataPeriod.Line_5:
                    second = 120;
                    break;
                case KlineDataPeriod.Line_15:
                    second = 300;
                    break;
                case KlineDataPeriod.Line_30:
                    second = 600;
                    break;
                case KlineDataPeriod.Line_60:
                    second = 1800;
                    break;
                case KlineDataPeriod.Line_Day:
                    second = 3600;
                    break;
                case KlineDataPeriod.Line_Week:
                    second = 3600;
                    break;
                case KlineDataPeriod.Line_Month:
                    second = 3600;
                    break;

            }

            // History is fetched when this pack and period has no "_h" key yet, when the file is
            // absent, or when server time is no more than `second` seconds past the file's last
            // write time. Because || short-circuits, the file's timestamp is read only once the
            // file is known to exist.
            if (!todayHasUpdate.Contains(_PackID + "_" + _Period + "_h") || !File.Exists(filepath_h) || (MainForm._CommonData.servertime.Subtract(new System.IO.FileInfo(filepath_h).LastWriteTime).TotalSeconds <= second))
            {
                try
                {

                    // The history URL is <filePath>history/<CatalogID>/<pack>/<period>/k.json.zip.
                    // Any download, unzip or write failure is swallowed by the empty catch,
                    // leaving the older file in place. If no history file exists at all, the
                    // ReadAllText below throws to the caller.
                    MyWebClient client = new MyWebClient();
                    client.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    var url = HQ_Club_Json.filePath + "history/" + Model.Global._SysProperty.CatalogID + "/" + _PackID + "/" + _Period + "/k.json.zip";


                    var buffer = client.DownloadData(url);

                    // The shared buffer still holds the previous download, so it is zeroed before
                    // the new archive is unpacked into it.
                    Array.Clear(h_buffer, 0, h_buffer.Length);
                    int len = CommonHelper.UnZipFile(buffer, h_buffer);
                    var result = System.Text.Encoding.Default.GetString(h_buffer, 0, len);

                    // Text is written DES-encrypted with Encoding.Default and read back with the
                    // same key below, so both sides must agree on key and encoding.
                    // File.WriteAllText does not create folders, so .\hqdata\<period> must already
                    // exist.
                    File.WriteAllText(filepath_h, DESCryp.Encrypt(result, DESCryp.key), System.Text.Encoding.Default);

                    // The key is recorded only after a successful write, so a failed download is
                    // tried again on the next call.
                    if (!todayHasUpdate.Contains(_PackID + "_" + _Period + "_h")) todayHasUpdate.Add(_PackID + "_" + _Period + "_h");
                }
                catch { };
            }

            // The live file is fetched on every call, with no age check and no local catch. A
            // failure here ends ReadJson before All_Data changes.
            MyWebClient jsclient = new MyWebClient();
            jsclient.Credentials = System.Net.CredentialCache.DefaultCredentials;

            // Same URL scheme as history, under "constantly/" and as plain k.json with no zip
            // step.
            var jsurl = HQ_Club_Json.filePath + "constantly/" + Model.Global._SysProperty.CatalogID + "/" + _PackID + "/" + _Period + "/k.json";

            var jsbuffer = jsclient.DownloadData(jsurl);

            var jsresult = System.Text.Encoding.Default.GetString(jsbuffer);

            File.WriteAllText(filepath_r, DESCryp.Encrypt(jsresult, DESCryp.key), System.Text.Encoding.Default);

            if (!todayHasUpdate.Contains(_PackID + "_" + _Period + "_r")) todayHasUpdate.Add(_PackID + "_" + _Period + "_r");
            

            // Both lists are read back from the files just written rather than from the downloaded
            // bytes. A history download that failed therefore still yields the previous cached
            // history.
            List<KLineData> klineHiData = Newtonsoft.Json.JsonConvert.DeserializeObject<List<KLineData>>(DESCryp.Decrypt(File.ReadAllText(filepath_h), DESCryp.key));
            List<KLineData> klineData = Newtonsoft.Json.JsonConvert.DeserializeObject<List<KLineData>>(DESCryp.Decrypt(File.ReadAllText(filepath_r), DESCryp.key));


            // The live bar is merged only when exactly one arrives: if its tradeDate matches the
            // last history bar it replaces that bar (an update to the running bar), otherwise it
            // is appended as a new bar, as it is to an empty history.
            if (klineData.Count == 1)
            {
                if (klineHiData.Count > 0 && klineData[0].tradeDate == klineHiData[klineHiData.Count - 1].tradeDate)
                {
                    klineHiData[klineHiData.Count-1] = klineData[0];
                }
                else
                {
                    klineHiData.Add(klineData[0]);
                }
            }

            Dictionary<string, double[]> arrays = new Dictionary<string, double[]>();

            int length = 0;
            DateTime[] times;
            // The fenshi period selects the intraday layout; every other period builds candlesticks.
            if (_KlineDataPeriod != (int)KlineDataPeriod.fenshi)
            {
                #region K线

                // Candlestick layout: one slot per merged bar, in list order, so the live bar is
                // always last.
                length = klineHiData.Count;//长度

                times = new DateTime[klineHiData.Count];

                arrays.Add("open", new double[klineHiData.Count]);
                arrays.Add("high", new double[klineHiData.Count]);
                arrays.Add("low", new double[klineHiData.Count]);
                arrays.Add("close", new double[klineHiData.Count]);
                arrays.Add("vol", new double[klineHiData.Count]);
                arrays.Add("amount", new double[klineHiData.Count]);
                arrays.Add("avg", new double[klineHiData.Count]);
                arrays.Add("kucun", new double[klineHiData.Count]);

                for (int i = 0; i < klineHiData.Count; i++)
                {

                    int pointindex = i;

                    // tradeDate is a millisecond timestamp converted through DateTimeHelper.
                    times[pointindex] = DateTimeHelper.GetTime(klineHiData[i].tradeDate);

                    arrays["open"][pointindex] = klineHiData[i].openPrice;
                    arrays["high"][pointindex] = klineHiData[i].highPrice;
                    arrays["low"][pointindex] = klineHiData[i].lowPrice;
                    arrays["close"][pointindex] = klineHiData[i].closePrice;
                    // vol takes the bar's totalAmount and amount takes its totalMoney.
                    arrays["vol"][pointindex] = klineHiData[i].totalAmount;
                    arrays["amount"][pointindex] = klineHiData[i].totalMoney;
                    // A zero balancePrice is treated as absent: the first bar falls back to the
                    // caller's open and later bars repeat the previous avg. E.g. with open 10 and
                    // balance prices 0, 0, 12, 0, the avg series is 10, 10, 12, 12.
                    if (klineHiData[i].balancePrice == 0)
                    {
                        if (i == 0)
                        {
                            arrays["avg"][pointindex] = open;
                        }
                        else 
                        {
                            arrays["avg"][pointindex] = arrays["avg"][pointindex-1];
                        }
                    }
                    else
                    {
                        arrays["avg"][pointindex] = klineHiData[i].balancePrice;
                    }
                    arrays["kucun"][pointindex] = klineHiData[i].reserveCount;
                }

                #region 初始化K线的指标

                // Same indicator chain as in ReadTXT, plus RSI at 6, 12 and 24. Long windows such
                // as ma120 leave their leading slots NaN through GetOutDouble.
                CalcSMA(arrays, 5, "ma5");
                CalcSMA(arrays, 10, "ma10");
                CalcSMA(arrays, 20, "ma20");
                CalcSMA(arrays, 30, "ma30");
                CalcSMA(arrays, 60, "ma60");
                CalcSMA(arrays, 120, "ma120");

                ema(arrays, "close", 12, "emaFast");
                ema(arrays, "close", 26, "emaSlow");
                diff(arrays, "emaFast", "emaSlow", "emaDiff", 1);
                ema(arrays, "emaDiff", 9, "dea");
                diff(arrays, "emaDiff", "dea", "macdDiff", 2);


                CalcRSI(arrays, "RSI(6)", 6);
                CalcRSI(arrays, "RSI(12)", 12);
                CalcRSI(arrays, "RSI(24)", 24);


                CalcCCI(arrays, 14, "CCI(14)");
                CalcOBV(arrays, "OBV");
                CalcMFI(arrays, "MFI(14)", 14);
                CalcROC(arrays, "ROC(12)", 12);
                CalcAD(arrays, "AD");
                CalcBBrand(arrays, 26, 2, 2);

                kdj(arrays, "close", "high", "low", 9, "kdj_k", "kdj_d", "kdj_j");

                #endregion
                #endregion
            }
            else
            {
                #region 分时

                // nowdate is local midnight in the same numeric form as tradeDate, so the scan
                // finds the first bar stamped after the start of today.
                var nowdate = DateTimeHelper.ConvertDateTimeInt(DateTime.Now.Date);
                // If no bar is after midnight, nothing has traded today and every slot stays empty.
                int beginindex = klineHiData.Count;
                for (int i = 0; i < klineHiData.Count; i++)
                {
                    if (klineHiData[i].tradeDate > nowdate)
                    {
                        beginindex = i;
                        break;
                    }
                }
                // The intraday layout always has fenshipointnum slots, whatever the bar count.
                // Today's bars fill the front starting at slot 0, and earlier bars are ignored.
                length = fenshipointnum;//长度

                times = new DateTime[length];

                arrays.Add("open", new double[length]);
                arrays.Add("close", new double[length]);
                arrays.Add("vol", new double[length]);
                arrays.Add("amount", new double[length]);
                arrays.Add("avg", new double[length]);

                // Running totals for the session's volume-weighted average.
                double allbVol = 0;
                double allAmount = 0;

                for (int i = beginindex; i < klineHiData.Count; i++)
                {
                    int pointindex = i-beginindex;

                    times[pointindex] = DateTimeHelper.GetTime(klineHiData[i].tradeDate);
                    arrays["open"][pointindex] = open;
                    arrays["close"][pointindex] = klineHiData[i].closePrice;
                    arrays["vol"][pointindex] = klineHiData[i].totalAmount;
                    arrays["amount"][pointindex] = klineHiData[i].totalMoney;
                    allbVol += klineHiData[i].totalAmount;
                    allAmount += klineHiData[i].totalMoney;
                    // avg is cumulative money over cumulative volume, rounded to two decimals;
                    // until any volume has traded it is the caller's open. E.g. bars with volume
                    // 10 and 20 and money 1000 and 2100 give 100.00, then 3100/30 = 103.33.
                    if (allbVol == 0)
                    {
                        arrays["avg"][pointindex] = open;
                    }
                    else
                    {
                        arrays["avg"][pointindex] = Convert.ToDouble((allAmount / allbVol).ToString("N2"));
                    }
                }

                // The remaining slots get extrapolated minute times and NaN values, so the chart
                // has a full session axis with nothing drawn past the last bar. Slot 0 is only
                // ever set from data, because each step needs a previous slot.
                int lastindex = klineHiData.Count - beginindex;
                for (int i = lastindex; i < fenshipointnum; i++)
                {
                    if (i > 0)
                    {
                        // The minute after 11:29 jumps to 13:00 today, skipping the break; e.g.
                        // 11:28 and 11:29 are followed by 13:00 and 13:01.
                        if (times[i - 1].ToString("HH:mm").Equals("11:29"))
                        {
                            times[i] = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 13, 0, 0);
                        }
                        else 
                        {
                            times[i] = times[i - 1].AddMinutes(1);
                        }
                    }
                    arrays["open"][i] = double.NaN;
                    arrays["close"][i] = double.NaN;
                    arrays["vol"][i] = double.NaN;
                    arrays["amount"][i] = double.NaN;
                    arrays["avg"][i] = double.NaN;
                }

                #endregion
            }


            // Unlike ReadTXT, an existing entry for this pack and period is removed and rebuilt,
            // so each call publishes the latest merge.
            if (All_Data.ContainsKey(_PackID))
            {
                if (All_Data[_PackID].ContainsKey(_KlineDataPeriod))
                {
                    All_Data[_PackID].Remove(_KlineDataPeriod);
                }
                All_Data[_PackID].Add(_KlineDataPeriod, new PriceList(times, (KlineDataPeriod)_KlineDataPeriod, arrays, length));
            }
            else
            {
                var datas = new Dictionary<int, PriceList>();
                datas.Add(_KlineDataPeriod, new PriceList(times, (KlineDataPeriod)_KlineDataPeriod, arrays, length));
                All_Data.Add(_PackID, datas);
            }

        }

        
        //指数移动平均
        public void ema(Dictionary<string, double[]> arrays, string label, double days, string outLabel)
        {
            // Stores MathUtil.calcEMA of the labelled series under outLabel, replacing any earlier
            // series with that name. A missing input label does nothing.
            try
            {
                if (arrays.ContainsKey(label))
                {
                    double[] closes = arrays[label];
                    double[] emaVal = MathUtil.calcEMA(closes, days);
                    addArray(arrays, outLabel, emaVal);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// 计算均值 单位 N
        /// </summary>
        /// <param name="arrays"></param>
        /// <param name="label"></param>
        /// <param name="days"></param>
        /// <param name="outLabel"></param>
        public void ma(Dictionary<string, double[]> arrays, string label, int days, string outLabel)
        {
            // With days of 1 the output label refers to the same array as the input, so a later
            // write through either name changes both. Otherwise the stored series is
            // MathUtil.calcMA's result.
            try
            {
                if (arrays.ContainsKey(label))
                {
                    if (days == 1)
                    {
                        this.addArray(arrays, outLabel, arrays[label]);
                    }
                    else
                    {
                        double[] closes = arrays[label];
                        double[] val = MathUtil.calcMA(closes, days);
                        double[] val1 = new double[arrays[label].Length];
                        int outBeg;
                        int outNBElement;
                        Core.Sma(0, closes.Length - 1, closes, days, out outBeg, out outNBElement, val1);
                        this.addArray(arrays, outLabel, val);
                    }
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// SMA through TA-Lib, rounded to two decimals and shifted so each value sits on the bar
        /// that ends its window. E.g. days 3 over 5 closes gives outBeg 2: slots 0–1 are NaN and
        /// slots 2–4 take val1[0..2]. With days of 1 the input array itself is stored under
        /// outLabel.
        /// </summary>
        public void ma1(Dictionary<string, double[]> arrays, string label, int days, string outLabel)
        {
            try
            {
                if (arrays.ContainsKey(label))
                {
                    if (days == 1)
                    {
                        this.addArray(arrays, outLabel, arrays[label]);
                    }
                    else
                    {
                        double[] closes = arrays[label];
                        double[] close = new double[closes.Length];
                        double[] val1 = new double[closes.Length];
                        int outBeg;
                        int outNBElement;
                        Core.Sma(0, closes.Length - 1, closes, days, out outBeg, out outNBElement, val1);

                        for (int j = 0; j < val1.Length; j++)
                        {
                            // "N2" formatting followed by parsing rounds each value to two
                            // decimals.
                            val1[j] = Convert.ToDouble(val1[j].ToString("N2"));
                        }

                        for (int j = 0; j < val1.Length; j++)
                        {
                            // Slots before outBeg have no complete window, so they are NaN and the
                            // chart draws nothing there.
                            if (j < outBeg)
                            {
                                close[j] = double.NaN;
                            }
                            else 
                            {
                                close[j] = val1[j - outBeg];
                            }
                        }
                        this.addArray(arrays, outLabel, close);
                    }
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        //差离值差值计算
        public void diff(Dictionary<string, double[]> arrays, string label0, string label1, string outLabel, double p)
        {
            // Passes both series and p to MathUtil.calcDiff and stores the result under outLabel.
            // Both input labels must exist, or nothing happens.
            try
            {
                if (arrays.ContainsKey(label0) && arrays.ContainsKey(label1))
                {
                    double[] closes1 = arrays[label0];
                    double[] closes2 = arrays[label1];
                    double[] diffVal = MathUtil.calcDiff(closes1, closes2, p);
                    addArray(arrays, outLabel, diffVal);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Feeds close, high and low to MathUtil.calcKDJ with the window cast to int and the close
        /// length as the bar count. The three ref outputs are stored under the k, d and j labels,
        /// and all three inputs must be present.
        /// </summary>
        public void kdj(Dictionary<string, double[]> arrays, string close, string high, string low, double days, string k, string d, string j)
        {
            try
            {
                if (arrays.ContainsKey(close) && arrays.ContainsKey(high) && arrays.ContainsKey(low))
                {
                    double[] closes = arrays[close];
                    double[] highs = arrays[high];
                    double[] lows = arrays[low];
                    double[] kVal = null; double[] dVal = null; double[] jVal = null;
                    int len = arrays[close].Length;//K线长度
                    MathUtil.calcKDJ((int)days, closes, highs, lows, ref kVal, ref dVal, ref jVal, len);
                    addArray(arrays, k, kVal);
                    addArray(arrays, d, dVal);
                    addArray(arrays, j, jVal);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Inserts or overwrites the series under label, so recomputing an indicator replaces its
        /// old array instead of throwing on a duplicate key. The array is stored by reference, not
        /// copied.
        /// </summary>
        public void addArray(Dictionary<string, double[]> arrays, string label, double[] values)
        {
            try
            {
                if (arrays.ContainsKey(label))
                {
                    arrays[label] = values;
                    return;
                }
                arrays.Add(label, values);
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// 所有计算指标的数据，方法中，如果公式有可以变化的参数，则写到方法的参数中
        /// </summary>
        /// <param name="length"></param>
        /// <param name="begin"></param>
        /// <param name="outNBElement"></param>
        /// <param name="out1"></param>
        /// <returns></returns>
        public double[] GetOutDouble(int length, int begin, int outNBElement, double[] out1)
        {
            // TA-Lib writes results from index 0 and reports in begin the bar where the first one
            // belongs. This method spreads them back onto the bar axis, with NaN before begin and
            // each value rounded to two decimals. E.g. length 10, begin 4, outNBElement 6: slots
            // 0–3 are NaN, slot 4 is out1[0] and slot 9 is out1[5]. Slots past begin +
            // outNBElement keep 0.
            double[] outlist = new double[length];

            for (int i = 0; i < outlist.Length; i++)
            {
                if (i < begin)
                {
                    outlist[i] = double.NaN;
                }
                else
                {
                    if (i - begin < outNBElement)
                        outlist[i] = Convert.ToDouble(out1[i - begin].ToString("N2"));
                }
            }

            return outlist;
        }


        //MACD
        public void CalcMACD(Dictionary<string, double[]> arrays, string label, int Fast, int Slow, int Diff)
        {
            // Runs TA-Lib MACD with the given fast, slow and signal periods on the labelled
            // series. Its three outputs share one begin index and count, so each is realigned by
            // GetOutDouble with the same values.
            try
            {
                if (arrays.ContainsKey(label))
                {
                    double[] closes = arrays[label];
                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[closes.Length];
                    double[] val2 = new double[closes.Length];
                    double[] val3 = new double[closes.Length];
                    Core.Macd(0, closes.Length - 1, closes, Fast, Slow, Diff, out outBeg, out outNBElement, val1, val2, val3);

                    double[] chajia = GetOutDouble(val1.Length, outBeg, outNBElement, val1);
                    double[] eidea = GetOutDouble(val1.Length, outBeg, outNBElement, val2);
                    double[] zhuzhuangtu = GetOutDouble(val1.Length, outBeg, outNBElement, val3);

                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Always averages the close series, whatever outLabel says; e.g. days 5 leaves the first
        /// four slots NaN. Without a close label it does nothing.
        /// </summary>
        public void CalcSMA(Dictionary<string, double[]> arrays, int days, string outLabel)
        {
            try
            {
                if (arrays.ContainsKey("close"))
                {
                    double[] closes = arrays["close"];
                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[closes.Length];
                    Core.Sma(0, closes.Length - 1, closes, days, out outBeg, out outNBElement, val1);
                    double[] valSMA = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valSMA);

                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Commodity channel index from high, low and close over days. It takes its range from the
        /// high array, so the three series must have equal length, as both readers build them.
        /// </summary>
        public void CalcCCI(Dictionary<string, double[]> arrays, int days,string outLabel)
        {
            try
            {
                if (arrays.ContainsKey("high") && arrays.ContainsKey("low") && arrays.ContainsKey("close"))
                {
                    double[] high = arrays["high"];
                    double[] low = arrays["low"];
                    double[] close = arrays["close"];

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[high.Length];
                    Core.Cci(0, high.Length - 1, high, low, close, days, out outBeg, out outNBElement, val1);
                    double[] valCCI = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valCCI);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Works on a copy of vol with the first volume set to 0, leaving the stored vol untouched.
        /// On an empty series the write to index 0 throws, which is logged, and no OBV label is
        /// added.
        /// </summary>
        public void CalcOBV(Dictionary<string, double[]> arrays, string outLabel)
        {
            try
            {
                if (arrays.ContainsKey("vol") && arrays.ContainsKey("close"))
                {
                    double[] vol1 = new double[(arrays["vol"]).Length];
                    vol1[0] = 0;
                    for (int i = 1; i < arrays["vol"].Length; i++)
                    {
                        vol1[i] = arrays["vol"][i];
                    }

                    double[] close = arrays["close"];

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    Core.Obv(0, close.Length - 1, close, vol1, out outBeg, out outNBElement, val1);
                    double[] valOBV = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valOBV);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// RSI of close over days, realigned to the bar axis by GetOutDouble.
        /// </summary>
        public void CalcRSI(Dictionary<string, double[]> arrays,string outLabel,int days)
        {
            try
            {
                if (arrays.ContainsKey("close"))
                {
                    double[] close = (arrays["close"]);

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    Core.Rsi(0, close.Length - 1, close, days, out outBeg, out outNBElement, val1);
                    double[] valRSI = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valRSI);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Money flow index needs high, low, close and vol, and is skipped when any of them is
        /// absent.
        /// </summary>
        public void CalcMFI(Dictionary<string, double[]> arrays, string outLabel,int days)
        {
            try
            {
                if (arrays.ContainsKey("high") && arrays.ContainsKey("low") && arrays.ContainsKey("close") && arrays.ContainsKey("vol"))
                {
                    double[] high = arrays["high"];
                    double[] low = arrays["low"];
                    double[] close = arrays["close"];
                    double[] vol = arrays["vol"];

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[high.Length];
                    Core.Mfi(0, high.Length - 1, high, low, close, vol, days, out outBeg, out outNBElement, val1);
                    double[] valMFI = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valMFI);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Rate of change of close over days, realigned by GetOutDouble.
        /// </summary>
        public void CalcROC(Dictionary<string, double[]> arrays, string outLabel, int days)
        {
            try
            {
                if (arrays.ContainsKey("close"))
                {
                    double[] close = (arrays["close"]);

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    Core.Roc(0, close.Length - 1, close, days, out outBeg, out outNBElement, val1);
                    double[] valROC = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valROC);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Smooths an existing "ROC(12)" series after dropping its first 12 entries, so the stored
        /// series is 12 shorter than the bars and its index 0 belongs to bar 12. CalcROC must have
        /// stored "ROC(12)" first. With fewer than 12 entries the array allocation throws and is
        /// logged.
        /// </summary>
        public void CalcROCMA(Dictionary<string, double[]> arrays, string outLabel, int days)
        {
            try
            {
                if (arrays.ContainsKey("ROC(12)"))
                {
                    double[] close = (arrays["ROC(12)"]);

                    double[] val2 = new double[close.Length - 12];
                    for (int i = 0; i < val2.Length; i++)
                    {
                        val2[i] = close[i + 12];
                    }

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[val2.Length];
                    Core.Sma(0, val2.Length - 1, val2, days, out outBeg, out outNBElement, val1);
                    double[] valROCMA = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valROCMA);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Triple-smoothed EMA rate of change (TRIX) of close over days, realigned by GetOutDouble.
        /// </summary>
        public void CalcTRIX(Dictionary<string, double[]> arrays, string outLabel, int days)
        {
            try
            {
                if (arrays.ContainsKey("close"))
                {
                    double[] close = (arrays["close"]);

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    Core.Trix(0, close.Length - 1, close, days, out outBeg, out outNBElement, val1);
                    double[] valTRIX = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valTRIX);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Same as CalcROCMA but reads "TRIX(12)": the first 12 entries are dropped before the SMA,
        /// so the output is 12 shorter than the bar series.
        /// </summary>
        public void CalcTRMA(Dictionary<string, double[]> arrays, string outLabel, int days)
        {
            try
            {
                if (arrays.ContainsKey("TRIX(12)"))
                {
                    double[] close = (arrays[ "TRIX(12)"]);

                    double[] val2 = new double[close.Length - 12];
                    for (int i = 0; i < val2.Length; i++)
                    {
                        val2[i] = close[i + 12];
                    }

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[val2.Length];
                    Core.Sma(0, val2.Length - 1, val2, days, out outBeg, out outNBElement, val1);
                    double[] valTRMA = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valTRMA);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Williams %R from high, low and close over days.
        /// </summary>
        public void CalcWillR(Dictionary<string, double[]> arrays, string outLabel, int days)
        {
            try
            {
                if (arrays.ContainsKey("high") && arrays.ContainsKey("low") && arrays.ContainsKey("close"))
                {
                    double[] high = arrays["high"];
                    double[] low = arrays["low"];
                    double[] close = (arrays["close"]);

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    Core.WillR(0, close.Length - 1, high, low, close, days, out outBeg, out outNBElement, val1);
                    double[] valWillR = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valWillR);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Accumulation/distribution line from high, low, close and vol. It takes no period, so
        /// outBeg is the first bar.
        /// </summary>
        public void CalcAD(Dictionary<string, double[]> arrays, string outLabel)
        {
            try
            {
                if (arrays.ContainsKey("high") && arrays.ContainsKey("low") && arrays.ContainsKey("close") && arrays.ContainsKey("vol"))
                {
                    double[] high = arrays["high"];
                    double[] low = arrays["low"];
                    double[] close = (arrays["close"]);
                    double[] vol = (arrays["vol"]);

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    Core.Ad(0, close.Length - 1, high, low, close, vol, out outBeg, out outNBElement, val1);
                    double[] valAD = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valAD);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }
        
        /// <summary>
        /// Percentage price oscillator of close with fast and slow periods days1 and days2, using
        /// simple moving averages.
        /// </summary>
        public void CalcPO(Dictionary<string, double[]> arrays,int days1,int days2,string outLabel)
        {
            try
            {
                if (arrays.ContainsKey("close"))
                {
                    double[] close = (arrays["close"]);

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    Core.Ppo(0, close.Length - 1, close, days1, days2, TicTacTec.TA.Library.Core.MAType.Sma, out outBeg, out outNBElement, val1);
                    double[] valPPO = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valPPO);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Bollinger bands of close over days with up and down deviation multipliers and an SMA
        /// middle. TA-Lib returns them as upper, middle, lower, which map to the three labels
        /// below.
        /// </summary>
        public void CalcBBrand(Dictionary<string, double[]> arrays, int days, int up, int down)
        {
            try
            {
                if (arrays.ContainsKey("close"))
                {
                    double[] close = (arrays["close"]);

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    double[] val2 = new double[close.Length];
                    double[] val3 = new double[close.Length];
                    Core.Bbands(0, close.Length - 1, close, days, up, down, TicTacTec.TA.Library.Core.MAType.Sma, out outBeg, out outNBElement, val1, val2, val3);
                    double[] valBB1 = GetOutDouble(val1.Length, outBeg, outNBElement, val1);
                    double[] valBB2 = GetOutDouble(val2.Length, outBeg, outNBElement, val2);
                    double[] valBB3 = GetOutDouble(val3.Length, outBeg, outNBElement, val3);

                    // The labels are fixed whatever arguments are passed, so a second call with
                    // other values overwrites these same three series.
                    addArray(arrays, "Boll(26,2)_Up", valBB1);
                    addArray(arrays, "Boll(26,2)_Mid", valBB2);
                    addArray(arrays, "Boll(26,2)_Low", valBB3);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }

        /// <summary>
        /// Chaikin A/D oscillator from high, low, close and vol, with fast period days1 and slow
        /// period days2.
        /// </summary>
        public void CalcADOSC(Dictionary<string, double[]> arrays, string outLabel, int days1,int days2)
        {
            try
            {
                if (arrays.ContainsKey("high") && arrays.ContainsKey("low") && arrays.ContainsKey("close") && arrays.ContainsKey("vol"))
                {
                    double[] high = arrays["high"];
                    double[] low = arrays["low"];
                    double[] close = (arrays["close"]);
                    double[] vol = (arrays["vol"]);

                    int outBeg;
                    int outNBElement;
                    double[] val1 = new double[close.Length];
                    Core.AdOsc(0, close.Length - 1, high, low, close, vol, days1, days2, out outBeg, out outNBElement, val1);
                    double[] valADOSC = GetOutDouble(val1.Length, outBeg, outNBElement, val1);

                    addArray(arrays, outLabel, valADOSC);
                }
            }
            catch (Exception exc)
            {
                CALNOBEXException.WriteException(exc);
            }
        }
    }
}
