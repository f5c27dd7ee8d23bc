using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using StockTech;
using TradingSysUI.Helper;
using TradingSysUI.View.hangqing;
using TradingSysUI.Model;
using Xunit;

namespace TradingSysUI.Tests
{
    /// <summary>The quote list, the chart it opens and the chart's drawing.</summary>
    public class QuoteTests
    {
        // DrawingCanvas.UpColor, the colour of rising candles.
        private static readonly Color Rising = Color.FromArgb(255, 60, 60);

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test.
        /// </summary>
        public QuoteTests()
        {
            TestHost.Reset();
        }

        // Logs in and shows the main window as Program.Main does, until the quote list is filled.
        private static MainForm OpenMainForm()
        {
            TestHost.Login("zhangsan", "123456");
            MainForm form = new MainForm();
            form.Show();
            DataTable now = MainForm._CommonData.HangQingTable_Now;
            // Both rows and a filled 盘内可交易量 cell in the first row are required, so no test reads a
            // row whose later columns are still DBNull.
            Assert.True(TestHost.Pump(() => now.Rows.Count == 2 && !(now.Rows[0]["盘内可交易量"] is DBNull)));
            return form;
        }

        private static bool Press(MainForm form, Keys key)
        {
            // ProcessCmdKey is protected, so it is called through reflection with an empty
            // Message; its bool result tells whether the form handled the key.
            MethodInfo m = typeof(MainForm).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            return (bool)m.Invoke(form, new object[] { new Message(), key });
        }

        private static PriceList Chart(HQKline kline)
        {
            // The canvas's private data field is the PriceList it last loaded, so this shows what
            // the chart currently holds.
            return TestHost.Field<PriceList>(kline.drawingCanvas1, "data");
        }

        [Fact]
        public void QuoteList_ShowsTheItemsFromGoodsListAndTheQuoteFiles()
        {
            MainForm form = OpenMainForm();
            try
            {
                DataGridView grid = TestHost.Find<DataGridView>(form, "dataGridView1");
                Assert.Equal(2, grid.Rows.Count);
                Func<int, string, object> cell = (r, c) => grid.Rows[r].Cells[c].Value;
                string[] cols = { "代码", "名称", "最新价", "今日挂牌价", "涨跌值", "涨跌幅", "振幅", "最高价", "最低价",
                                  "成交总额", "成交总量", "现量", "盘内可交易量", "bamount", "samount", "IsNewPack" };
                // Item 1: change 10.60 - 10.00 = 0.60 = 6.00 % of 10.00; amplitude (10.80 - 10.40) / 10.00;
                // sum 10.40x10 + 10.80x20 + 10.60x5 = 104 + 216 + 53 = 373 over 35; buy aggressor 10 + 20.
                Assert.Equal(new object[] { "480001", "生肖邮票", 10.6, 10.0, 0.6, "6.00%", "4.00%", 10.8, 10.4, 373.0, 35.0, 5, 5000.0, 30, 5, false },
                    cols.Select(c => cell(0, c)));
                // Item 2 was listed today and has no deals or orders.
                Assert.Equal(new object[] { "480002", "纪念钞", 0.0, 50.0, 0.0, "0.00%", "0.00%", 0.0, 0.0, 0.0, 0.0, 0, 2000.0, 0, 0, true },
                    cols.Select(c => cell(1, c)));
                // Book of item 1: buys 10.50 x (10 + 5), 10.40 x 20; sells 10.90 x 8, 11.00 x 30.
                Assert.Equal(new object[] { 10.5, 15, 10.4, 20, 0.0, 0, 0.0, 0, 0.0, 0, 1 },
                    new[] { "买1价", "买1量", "买2价", "买2量", "买3价", "买3量", "买4价", "买4量", "买5价", "买5量", "buyorderid" }.Select(c => cell(0, c)));
                // The book holds two price levels on each side, so levels 3 to 5 stay at zero.
                Assert.Equal(new object[] { 10.9, 8, 11.0, 30, 0.0, 0, 0.0, 0, 0.0, 0, 4 },
                    new[] { "卖1价", "卖1量", "卖2价", "卖2量", "卖3价", "卖3量", "卖4价", "卖4量", "卖5价", "卖5量", "sellorderid" }.Select(c => cell(0, c)));
                Assert.True(grid.Columns["最新价"].Visible);
                // The id and flag columns hold data for the code but stay hidden from the user.
                Assert.False(grid.Columns["packid"].Visible || grid.Columns["IsNewPack"].Visible || grid.Columns["最新价_IsNew"].Visible);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void ChoosingARow_OpensTheChart_AndThePeriodMenuAndKeysDriveIt()
        {
            MainForm form = OpenMainForm();
            try
            {
                DataGridView grid = TestHost.Find<DataGridView>(form, "dataGridView1");
                HQKline kline = TestHost.Field<HQKline>(form, "hqKline1");
                ToolStripComboBox period = TestHost.Field<ToolStripComboBox>(form, "comboBox1");
                List<string> clicks = new List<string>();
                BTClick mainForm = kline._BTClick;
                // The wrapper records each button name and then forwards it to the original
                // handler, so MainForm still reacts as it would to a real click.
                kline._BTClick = (a, b) => { clicks.Add(a); mainForm(a, b); };

                // OnCellDoubleClick is protected; raising it on cell (0, 0) opens the chart for
                // the first item as a double-click does.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                Assert.True(kline.Visible && !grid.Visible);
                Assert.Equal("1", kline._PackID);
                Assert.Equal("1", MainForm._CommonData._Tradepanel_HQ.PackID);
                // The depth panel takes the chosen item's book and statistics from the quote table.
                Tradepanel_BuySell hq = MainForm._CommonData._Tradepanel_HQ;
                Assert.True(TestHost.Pump(() => hq.S_price1 == "10.90"), "the depth panel was not filled");
                // Buy volume 15 + 20 = 35 and sell volume 8 + 30 = 38, so (35 − 38) / (35 + 38) =
                // −0.0411, shown as −4.11%.
                Assert.Equal("-4.11%", hq.Weibi);                              // (35 − 38) / 73

                // Daily bars of days -3..0; today's bar: open 10.40, high 10.80, low 10.40, close 10.60.
                PriceList day = Chart(kline);
                Assert.Equal(KlineDataPeriod.day, day.Period);
                // Index 3 is today's bar, after the three earlier days.
                Assert.Equal(new[] { 10.00, 10.50, 10.20, 10.60 }, day.Arrays["close"]);
                Assert.Equal(new[] { 10.0, 20, 10, 35 }, day.Arrays["vol"]);
                Assert.Equal(new[] { 10.40, 10.80, 10.40 }, new[] { "open", "high", "low" }.Select(k => day.Arrays[k][3]));
                Assert.Equal(10.66, Math.Round(day.Arrays["avg"][3], 2));   // 373 / 35 = 10.657
                Assert.Equal(DateTime.Today, day.Times[3]);

                // Minute bars: 3 earlier deals + today 09:30..11:29 (120) and 13:00..13:30 (31) = 154.
                period.SelectedItem = "m1";
                PriceList m1 = Chart(kline);
                Assert.Equal(KlineDataPeriod.min1, m1.Period);
                // 3 + 120 + 31 = 154 bars.
                Assert.Equal(154, m1.Length);
                // Indices 0 to 2 are the earlier deals, so index 3 is today's first minute, 9.5
                // hours after midnight, which is 09:30.
                Assert.Equal(DateTime.Today.AddHours(9.5), m1.Times[3]);
                Assert.Equal(10.60, m1.Arrays["close"][153]);

                // Intraday: today's 151 minutes from 09:30, the other 89 of 240 slots empty.
                TestHost.Field<ToolStripMenuItem>(kline, "toolStripMenuItem6").PerformClick();
                PriceList fenshi = Chart(kline);
                Assert.Equal(KlineDataPeriod.fenshi, fenshi.Period);
                Assert.Equal(240, fenshi.Length);
                // The morning fills slots 0 to 119 (09:30 to 11:29), so slot 120 is the first
                // afternoon minute, 13:00.
                Assert.Equal(new[] { DateTime.Today.AddHours(9.5), DateTime.Today.AddHours(13) }, new[] { fenshi.Times[0], fenshi.Times[120] });
                Assert.Equal(10.0, fenshi.Arrays["open"][0]);                 // today's listed price
                Assert.Equal(10.20, fenshi.Arrays["close"][0]);               // 09:30 repeats day -1's 10.20
                Assert.Equal(10.0, fenshi.Arrays["avg"][29]);                 // nothing traded yet: the open
                Assert.Equal(10.40, fenshi.Arrays["avg"][30]);                // 10:00  104 / 10
                Assert.Equal(10.67, fenshi.Arrays["avg"][60]);                // 10:30  (104 + 216) / 30 = 10.667
                Assert.Equal(10.60, fenshi.Arrays["close"][150]);             // 13:30
                Assert.Equal(10.66, fenshi.Arrays["avg"][150]);               // 373 / 35 = 10.657
                // Slot 150 is 13:30, the last minute with data; every later slot holds NaN in
                // close and avg alike.
                Assert.True(double.IsNaN(fenshi.Arrays["close"][151]) && double.IsNaN(fenshi.Arrays["avg"][239]));

                // In the intraday view the chart's menu is the one with 技术分析 ("kline").
                Assert.Same(TestHost.Field<ContextMenuStrip>(kline, "contextMenuStrip2"), kline.drawingCanvas1.ContextMenuStrip);
                // Going back to the K-line view keeps the minute period, so the chart again holds
                // the 154 minute bars.
                TestHost.Field<ToolStripMenuItem>(kline, "toolStripMenuItem9").PerformClick();
                Assert.Equal(154, Chart(kline).Length);
                Assert.False(kline._IsFenShi);
                period.SelectedItem = "d";
                // Switching the period back to days reloads the 4 daily bars.
                Assert.Equal(4, Chart(kline).Length);

                // Up/Down zoom: 10 -> 11 -> 10; from 10 down by one to 1, then halved to 0.5 where it stops.
                Assert.True(Press(form, Keys.Up));
                Assert.Equal(11f, kline.drawingCanvas1._itemWidth);
                Press(form, Keys.Down);
                Assert.Equal(10f, kline.drawingCanvas1._itemWidth);
                // The first 9 presses step the width from 10 down to 1, the 10th halves it to 0.5,
                // and the last two leave it there, with the item space at half the width.
                for (int i = 0; i < 12; i++)
                    Press(form, Keys.Down);
                Assert.Equal(0.5f, kline.drawingCanvas1._itemWidth);
                Assert.Equal(0.25f, kline.drawingCanvas1._itemSpace);

                // PageUp from the first row wraps to the last, PageDown from the last back to the first.
                Press(form, Keys.PageUp);
                // Row 0 is the first of two rows, so PageUp lands on row 1, item 2, which has no
                // bars and leaves the chart empty.
                Assert.Equal(1, kline._SelectRowIndex);
                Assert.Equal("2", kline._PackID);
                Assert.Equal(0, Chart(kline).Length);
                Press(form, Keys.PageDown);
                Assert.Equal(0, kline._SelectRowIndex);
                Assert.Equal(4, Chart(kline).Length);
                // One notch of the wheel down over the chart moves one item on.
                typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(kline.drawingCanvas1, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120) });
                // A delta of −120 is one notch of the wheel turned towards the user.
                Assert.Equal(1, kline._SelectRowIndex);

                Press(form, Keys.F10);
                TestHost.Field<ToolStripMenuItem>(kline, "toolStripMenuItem7").PerformClick();
                // The four names arrive in the order of toolStripMenuItem6, toolStripMenuItem9,
                // F10 and toolStripMenuItem7; zooming, paging and period changes record none.
                Assert.Equal(new[] { "fenshi", "kline", "packinfo", "dapan" }, clicks);
                Assert.True(grid.Visible && !kline.Visible);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void QuoteReceiver_GoesOnPastAnItemWithoutAListedPrice_AndItsHeartbeatNoticesASilentServer()
        {
            // The listed price is cleared before the form opens so the quote receiver sees item 1
            // without one; the finally block puts 10.00 back for the other tests.
            TradeServer.Item first = TestHost.Server.Data.items[0];
            first.listedPrice = 0;
            MainForm form = null;
            try
            {
                form = OpenMainForm();
                // Item 1 traded today but has no listed price: no change or amplitude in per cent,
                // and item 2, which comes after it, still gets its statistics.
                DataRow[] rows = MainForm._CommonData.HangQingTable.Select();
                Assert.Equal(new object[] { 10.6, 0.0, 0.0, "0.00%", "0.00%", 373.0 },
                    new[] { "最新价", "今日挂牌价", "涨跌值", "涨跌幅", "振幅", "成交总额" }.Select(c => rows[0][c]));
                Assert.Equal(50.0, rows[1]["今日挂牌价"]);

                // The receiver stops; the heartbeat marks the quote server lost once nothing has come for long.
                HQ_Club_Json receiver = TestHost.Field<HQ_Club_Json>(form, "_HQ_Club_Json");
                System.Threading.Thread recv = TestHost.Field<System.Threading.Thread>(receiver, "td_Recv");
                // Abort ends the receiver thread and Join waits until it has ended; the receiver
                // must then report DownLoadOK while the connection still counts as up.
                recv.Abort();
                recv.Join();
                Assert.True(TestHost.Pump(() => TestHost.Field<bool>(receiver, "DownLoadOK")));
                Assert.True(MainForm._CommonData.IsConn_hangqing);
                // Setting the last heartbeat two days back makes the server look silent without
                // waiting, and the heartbeat must then mark the quote connection lost within 3000
                // ms.
                typeof(HQ_Club_Json).GetField("lastDevHeartTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(receiver, DateTime.Now.AddDays(-2));
                Assert.True(TestHost.Pump(() => !MainForm._CommonData.IsConn_hangqing, 3000), "the heartbeat did not notice");
            }
            finally
            {
                first.listedPrice = 10.00m;
                form?.Close();
            }
        }

        [Fact]
        public void ChartDownloads_AreKeptForTheItemTheyWereStartedFor_WhenTheChartMovesOn()
        {
            MainForm form = OpenMainForm();
            // Mono finishes WebClient's async downloads on the UI thread; with two connections a
            // host, the item change's own (synchronous) downloads would wait for them until timeout.
            ServicePoint host = ServicePointManager.FindServicePoint(new Uri(TestHost.BaseUrl));
            host.ConnectionLimit = 8;
            try
            {
                HQKline kline = TestHost.Field<HQKline>(form, "hqKline1");
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(TestHost.Find<DataGridView>(form, "dataGridView1"), new object[] { new DataGridViewCellEventArgs(0, 0) });
                Assert.Equal(4, Chart(kline).Length);
                // Item 1's cached files go, so that its downloads are seen to land in them. The
                // answers are handled on the UI thread, so only after the move to item 2.
                string[] files = { kline.filepath_h, kline.filepath_r };
                // With item 1's cached files gone, their reappearance shows that the downloads
                // started for item 1 were written there.
                Array.ForEach(files, File.Delete);
                int done = 0;
                foreach (string client in new[] { "MyWebClient_h", "MyWebClient_r" })
                    TestHost.Field<MyWebClient>(kline, client).DownloadDataCompleted += (s, e) => done++;
                foreach (string tick in new[] { "timer_his_Tick", "timer_real_Tick" })
                    typeof(HQKline).GetMethod(tick, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(kline, new object[] { null, EventArgs.Empty });
                // The move to item 2 happens before the answers are handled on the UI thread.
                Press(form, Keys.PageDown);
                Assert.True(TestHost.Pump(() => done == 2));
                Assert.Equal("2", kline._PackID);
                Assert.Equal(0, Chart(kline).Length);
                // The chart now shows item 2, yet item 1's files were written, so each answer went
                // to the item it was started for.
                Assert.All(files, f => Assert.True(File.Exists(f), f));
            }
            finally
            {
                // The connection limit is put back to two, the value the comment before it
                // describes.
                host.ConnectionLimit = 2;
                form.Close();
            }
        }

        [Fact]
        public void Chart_DrawsKLinesAndTheIntradayLine()
        {
            GetHQData hq = new GetHQData();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "history.txt");
            // The same file is loaded as item 1: the daily read with true and the intraday read
            // with false and an open of 10.0, as in HistoryDataTests.
            hq.ReadTXT(file, "1", true, (int)KlineDataPeriod.day, 0);
            hq.ReadTXT(file, "1", false, (int)KlineDataPeriod.fenshi, 10.0);
            Assert.Equal(40, hq._All_Data["1"][(int)KlineDataPeriod.day].Length);

            using (DrawingCanvas canvas = new DrawingCanvas { Size = new Size(600, 400) })
            {
                Func<Bitmap> draw = () =>
                {
                    Bitmap b = new Bitmap(600, 400);
                    canvas.DrawToBitmap(b, new Rectangle(0, 0, 600, 400));
                    return b;
                };
                // The empty canvas is the baseline; each colour count must be zero there, so
                // matches found later come from the loaded data.
                Bitmap empty = draw();
                canvas.LoadData("1", hq._All_Data["1"][(int)KlineDataPeriod.day], KlineDataPeriod.day);
                canvas.AddObj();
                Bitmap kline = draw();
                canvas.LoadData("1", hq._All_Data["1"][(int)KlineDataPeriod.fenshi], KlineDataPeriod.fenshi);
                canvas.AddObj();
                Bitmap fenshi = draw();

                // Every bar of the file closes above its open: hollow candles in the rising colour
                // in the candle part (below the 18 px title, the upper half of the 366 px chart).
                Rectangle candles = new Rectangle(57, 34, 540, 166);
                Assert.Equal(0, Count(empty, candles, c => c.ToArgb() == Rising.ToArgb()));
                // More than 40 × 10 matching pixels means an average of more than 10 rising-colour
                // pixels for each of the 40 bars.
                Assert.True(Count(kline, candles, c => c.ToArgb() == Rising.ToArgb()) > 40 * 10);
                // The intraday close (white) and avg (yellow) lines in the price part (70 % of it).
                Rectangle prices = new Rectangle(57, 34, 480, 238);
                // White and yellow both have red and green above 230 and blue is not checked, so
                // the close line and the avg line both match.
                Func<Color, bool> line = c => c.R > 230 && c.G > 230;
                Assert.Equal(0, Count(empty, prices, line));
                Assert.True(Count(fenshi, prices, line) > 40);
            }
        }

        [Fact]
        public void IndicatorMenu_PutsTheChosenIndicatorInTheChartsThirdPart()
        {
            GetHQData hq = new GetHQData();
            hq.ReadTXT(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "history.txt"), "1", true, (int)KlineDataPeriod.day, 0);
            using (HQKline kline = new HQKline())
            {
                DrawingCanvas canvas = kline.drawingCanvas1;
                canvas.LoadData("1", hq._All_Data["1"][(int)KlineDataPeriod.day], KlineDataPeriod.day);
                // The pixels of the third part: the last quarter of the chart between title (18 px) and dates (16 px).
                Func<string> third = () =>
                {
                    int w = canvas.Width, h = canvas.Height;
                    using (Bitmap b = new Bitmap(w, h))
                    {
                        canvas.DrawToBitmap(b, new Rectangle(0, 0, w, h));
                        // With a height of 400, top = 18 + 366 × 3 / 4 + 1 = 18 + 274 + 1 = 293
                        // after integer division, and rows 293 to 382 are read, ending 17 px above
                        // the bottom.
                        int top = 18 + (h - 34) * 3 / 4 + 1;
                        return string.Join(",", Enumerable.Range(top, h - 17 - top).SelectMany(y => Enumerable.Range(0, w).Select(x => b.GetPixel(x, y).ToArgb())));
                    }
                };
                // The first drawing comes before any menu choice; that it equals the drawing after
                // choosing MACD shows MACD is the default.
                string macd = third();
                Func<string, string> choose = tag =>
                {
                    // The search runs through the submenus of contextMenuStrip1 for the one item
                    // whose Tag matches; Single throws if none or several match.
                    TestHost.Field<ContextMenuStrip>(kline, "contextMenuStrip1").Items.OfType<ToolStripMenuItem>()
                        .SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => (string)i.Tag == tag).PerformClick();
                    return third();
                };
                string[] others = new[] { "AD", "BOLL", "CCI", "KDJ", "MFI", "OBV", "ROC" }.Select(choose).ToArray();
                // Eight distinct strings mean each of the seven indicators and MACD drew a
                // different third part.
                Assert.Equal(8, others.Concat(new[] { macd }).Distinct().Count());
                Assert.Equal(macd, choose("MACD"));
            }
        }

        [Fact]
        public void Intraday_BeforeTheFirstDealOfTheDay_ShowsNoEarlierMinutes()
        {
            // A quote server of its own with item 3, which traded 300 minutes on day -1 and not yet
            // today, as every item does each morning until its first deal.
            JObject data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "test-data.json")));
            ((JArray)data["items"]).Add(JObject.FromObject(new { id = 3, code = "480003", name = "x", productId = 3, listedPrice = 10.0, listedDay = -10, special = 0, stock = 100 }));
            // Three hundred deals for item 3 on day −1, one a minute from 09:00, and none today.
            data["deals"] = new JArray(Enumerable.Range(0, 300).Select(i => new JArray(3, -1, DateTime.Today.AddHours(9).AddMinutes(i).ToString("HH:mm"), 10.0, 1, "a", "b", "buy")));
            string file = Path.GetTempFileName();
            File.WriteAllText(file, data.ToString());
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            TradeServer.StandInServer server = new TradeServer.StandInServer(file);
            server.Start(port);
            // HQ_Club_Json.filePath is static, so its value is saved here and restored in finally
            // for the tests that use TestHost's server.
            string quoteUrl = HQ_Club_Json.filePath;
            try
            {
                TestHost.Login("zhangsan", "123456");
                HQ_Club_Json.filePath = "http://127.0.0.1:" + port + "/quote/";
                GetHQData hq = new GetHQData();
                hq.GetKlineData("3", (int)KlineDataPeriod.fenshi, "m1", 10.0);   // as HQKline.UpdateFenshi
                PriceList fenshi = hq._All_Data["3"][(int)KlineDataPeriod.fenshi];
                Assert.Equal(240, fenshi.Length);
                // Day −1's 300 minutes bring no values into today's slots; every close stays NaN
                // until the first deal of the day.
                Assert.All(fenshi.Arrays["close"], v => Assert.True(double.IsNaN(v)));
            }
            finally
            {
                HQ_Club_Json.filePath = quoteUrl;
                server.Stop();
                File.Delete(file);
            }
        }

        private static int Count(Bitmap b, Rectangle area, Func<Color, bool> match)
        {
            // Counts every pixel of the area that matches, with Right and Bottom exclusive as
            // Rectangle defines them.
            int n = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (match(b.GetPixel(x, y)))
                        n++;
            return n;
        }
    }
}
