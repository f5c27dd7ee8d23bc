using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using TradingSysUI.CommonCtrl;
using TradingSysUI.definition;
using TradingSysUI.View.ruku;
using TradingSysUI.View.SystemWin.NetConfig;
using TradingSysUI.View.TiHuoWin_YZ;
using Xunit;

namespace TradingSysUI.Tests
{
    /// <summary>Warehousing (入库) lists, applications and draw results; pickup draws; quote site check.</summary>
    public class RukuAndPickupTests : IDisposable
    {
        private readonly List<Form> hosts = new List<Form>();

        public RukuAndPickupTests()
        {
            TestHost.Reset();
        }

        public void Dispose()
        {
            foreach (Form form in hosts)
                form.Dispose();
        }

        /// <summary>The page as TradePanel.CreateWin makes it: Activator, docked in a shown parent;
        /// with windowLater only after the service could answer, as on a busy machine.</summary>
        private T Open<T>(bool windowLater = false) where T : UserControl
        {
            Form host = new Form { Size = new Size(960, 400) };
            hosts.Add(host);
            host.Show();
            T page = (T)Activator.CreateInstance(typeof(T));
            if (windowLater)
                TestHost.Pump(() => false, 500);
            page.Dock = DockStyle.Fill;
            host.Controls.Add(page);
            return page;
        }

        /// <summary>Raises CellContentClick on a row's button cell, as a click on the button does.</summary>
        private static void ClickCell(DataGridView grid, int column, int row)
        {
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        /// <summary>Each row's cells in the given columns, separated by spaces.</summary>
        private static string[] Texts(DataGridView grid, params int[] columns)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", columns.Select(c => r.Cells[c].Value))).ToArray();
        }

        private static string Ids(DataGridView grid)
        {
            return string.Join(",", Texts(grid, 0));
        }

        private static int RowOf(DataGridView grid, string id)
        {
            return grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == id).Index;
        }

        [Fact]
        public void ApplyList_PagesThroughTheOpenActivities_ResultList_ShowsTheClosedOnesAndTheirDraw()
        {
            TestHost.Login("zhangsan", "123456");
            StoreApplyList list = Open<StoreApplyList>();
            DataGridView grid = TestHost.Find<DataGridView>(list, "dataGridView1");
            GridPageCtrl pager = TestHost.Find<GridPageCtrl>(list, "gridPageCtrl1");
            // A01..A25 open, 20 a page: page 1 A01..A20, page 2 A21..A25 (25 - 20 = 5); 25 / 20 rounded up = 2 pages.
            string page1 = string.Join(",", Enumerable.Range(1, 20).Select(i => "A" + i.ToString("00")));
            const string page2 = "A21,A22,A23,A24,A25";
            Assert.True(TestHost.Pump(() => Ids(grid) == page1), "the first page never appeared");
            Assert.Equal(2, pager._PageCtlModel.pageSum);
            Assert.Equal(25, pager._PageCtlModel.totalItem);
            foreach (var step in new[] { Tuple.Create("next", page2), Tuple.Create("previous", page1), Tuple.Create("last", page2), Tuple.Create("first", page1) })
            {
                TestHost.Find<Button>(pager, step.Item1).PerformClick();
                Assert.True(TestHost.Pump(() => Ids(grid) == step.Item2), step.Item1);
            }

            // The first query must not be lost when the page gets its window after the answer.
            StoreResultList results = Open<StoreResultList>(true);
            DataGridView closed = TestHost.Find<DataGridView>(results, "dataGridView1");
            Assert.True(TestHost.Pump(() => Ids(closed) == "C01,C02"), "the closed activities never appeared");
            Assert.Equal(1, TestHost.Find<GridPageCtrl>(results, "gridPageCtrl1")._PageCtlModel.pageSum);
            // 结果查询 on C01: zhangsan's 2 lots of 2 + 3 = 5 <= signNum 10, so both win goodsNum 100.
            string[] draw = null;
            TestHost.OnForm<DrawResultWin>(w =>
            {
                DataGridView lots = TestHost.Find<DataGridView>(w, "dataGridView1");
                TestHost.Pump(() => lots.Rows.Count > 0);
                draw = Texts(lots, 0, 1, 2);
                w.Close();
            });
            ClickCell(closed, 6, RowOf(closed, "C01"));
            Assert.Equal(new[] { "C01-1 中签 100", "C01-2 中签 100" }, draw);
        }

        private static string Go(PageCtlModel m, string name)
        {
            bool isok;
            GridPageCtrl.PageImpl(ref m, name, "", out isok);
            return isok + " " + m.pageNow;
        }

        [Fact]
        public void PageImpl_FirstAlwaysQueries_TheOthersOnlyWhenThePageChangesWithinOneToPageSum()
        {
            // Two pages, on page 2: "isok pageNow" after each button.
            PageCtlModel m = new PageCtlModel { pageNow = 2, pageSum = 2 };
            Assert.Equal("False 2", Go(m, "next"));
            Assert.Equal("False 2", Go(m, "last"));
            Assert.Equal("True 1", Go(m, "previous"));
            Assert.Equal("False 1", Go(m, "previous"));
            Assert.Equal("True 1", Go(m, "first"));
            Assert.Equal("True 2", Go(m, "next"));
            Assert.Equal("True 1", Go(m, "first"));
            Assert.Equal("True 2", Go(m, "last"));
            // Before the first answer there are no pages: next and last stay on page 1.
            m = new PageCtlModel { pageNow = 1, pageSum = 0 };
            Assert.Equal("False 1", Go(m, "next"));
            Assert.Equal("False 1", Go(m, "last"));
        }

        // The activity name the last picker showed, when its label is tall and wide enough for it.
        private static string shownName;

        /// <summary>Clicks 入库申请 on the activity's row; returns the message shown and the picker's maximum.</summary>
        private static string Apply(DataGridView grid, string id, int lots, out decimal max)
        {
            decimal shownMax = 0;
            int before = TestHost.Messages.Count;
            TestHost.OnForm<CreateSignWin>(w =>
            {
                Button ok = TestHost.Find<Button>(w, "button1");
                NumericUpDown picker = TestHost.Find<NumericUpDown>(w, "numericUpDown1");
                TestHost.Pump(() => ok.Enabled);
                shownMax = picker.Maximum;
                Label name = TestHost.Find<Label>(w, "lblName");
                shownName = name.Height >= name.PreferredHeight && name.Width >= name.PreferredWidth ? name.Text : "(cut off)";
                picker.Value = lots;
                // A refusal leaves the window open and enables 确定 again: close it then, as a user would.
                ok.EnabledChanged += (s, e) => { if (ok.Enabled) w.Close(); };
                ok.PerformClick();
            });
            ClickCell(grid, 6, RowOf(grid, id));
            TestHost.Pump(() => TestHost.Messages.Count > before);
            max = shownMax;
            return TestHost.Messages.Last();
        }

        [Fact]
        public void ApplyForWarehousing_RefusesTooSmallAccounts_AppliesUpToTheLimit_AndTheDrawListsTheLots()
        {
            TestHost.Login("lisi", "654321");
            StoreApplyList list = Open<StoreApplyList>();
            DataGridView grid = TestHost.Find<DataGridView>(list, "dataGridView1");
            Assert.True(TestHost.Pump(() => grid.Rows.Count == 20), "the first page never appeared");
            // lisi: balance 5000 + 100 x listed price 10.00 = 6000 < 20,000; the picker does not open.
            decimal max;
            Assert.EndsWith("20,000元方可申请，您当前合计6,000.00元", Apply(grid, "A07", 1, out max));
            Assert.Equal(0, max);

            // Reset drops the picker action the refusal left unused.
            TestHost.Reset();
            TestHost.Login("zhangsan", "123456");
            Assert.Equal("申请成功，共3签", Apply(grid, "A07", 3, out max));
            Assert.Equal(5, max);
            Assert.Equal("第7期标准入库", shownName);
            // 3 + 3 = 6 > personSignNum 5.
            Assert.Equal("每人最多可申请5签，您已申请3签", Apply(grid, "A07", 3, out max));

            // The draw: zhangsan's lots A07-1..3 are all the lots, 3 <= signNum 10, so all win 100 each.
            DrawResultWin draw = new DrawResultWin("A07");
            hosts.Add(draw);
            draw.Show();
            DataGridView lots = TestHost.Find<DataGridView>(draw, "dataGridView1");
            Assert.True(TestHost.Pump(() => lots.Rows.Count > 0));
            Assert.Equal(new[] { "A07-1 中签 100", "A07-2 中签 100", "A07-3 中签 100" }, Texts(lots, 0, 1, 2));
            Assert.Equal("共 3 签", TestHost.Find<Label>(draw, "lblInfo").Text);
        }

        private static RandomGoods Open(Action<string> callback)
        {
            PickUpView_Result pick = new PickUpView_Result { pg = new PickUpGoods { id = "P1", packName = "生肖邮票", packNumber = "3" } };
            RandomGoods form = new RandomGoods(pick, callback);
            form.Show();
            return form;
        }

        /// <summary>Raises the size counts with the up arrows, as a user does, then clicks 开始摇号.</summary>
        private static void Draw(RandomGoods form, params string[] ups)
        {
            foreach (string size in ups)
                TestHost.Find<NumericUpDown>(form, "nudSize" + size).UpButton();
            int before = TestHost.Messages.Count;
            TestHost.Find<Button>(form, "button1").PerformClick();
            TestHost.Pump(() => TestHost.Messages.Count > before);
        }

        [Fact]
        public void RandomGoods_DrawsTheCountsPerSizeWhenTheyAddUpToThePickup_AndShowsTheServiceRefusal()
        {
            TestHost.Login("zhangsan", "123456");
            string payload = null;
            List<string> shown = null;
            RandomGoods form = null;
            hosts.Add(form = Open(p =>
            {
                payload = p;
                shown = TestHost.Find<DataGridView>(form, "dataGridView1").Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells["qk"].Value + " " + r.Cells["zsbh"].Value).ToList();
            }));
            // 49:1 adds up to 1, not the pickup's 3.
            Draw(form, "49");
            Assert.Equal("选择数量不等于提货数量！", TestHost.Messages.Single());
            // Then 49:2 + 52:1 = 3: two of Z4901..Z4903 and one of Z5201..Z5202; the form closes.
            Draw(form, "49", "52");
            Assert.Equal("摇号成功", TestHost.Messages.Last());
            Assert.True(form.IsDisposed);
            Assert.Equal(3, shown.Distinct().Count());
            Assert.Equal(2, shown.Count(s => s.StartsWith("49 Z49")));
            Assert.Equal(1, shown.Count(s => s.StartsWith("52 Z52")));
            Assert.Equal(shown, JsonConvert.DeserializeObject<List<PickupDrawnum_Result>>(payload).Select(r => r.qk + " " + r.zsbh));

            // 55 holds one item only; the callback is not called.
            bool called = false;
            hosts.Add(form = Open(p => called = true));
            Draw(form, "55", "55", "55");
            Assert.Equal("圈口55库存不足：申请3件，剩余1件", TestHost.Messages.Last());
            Assert.False(called);
        }

        [Fact]
        public void CheckHQSite_ReportsTheTimeOfAQuoteDownload_And10000WhenTheSiteCannotBeReached()
        {
            TestHost.Login("zhangsan", "123456");
            var reports = new List<Tuple<string, string>>();
            foreach (string url in new[] { TestHost.BaseUrl + "quote/", "http://127.0.0.1:1/quote/" })
            {
                CheckHQSite check = new CheckHQSite(url);
                check._BTClick = (u, ms) => reports.Add(Tuple.Create(u, ms));
                check.Start();
                Assert.True(TestHost.Pump(() => reports.Count > 0 && reports.Last().Item1 == url, 15000), url);
            }
            TestHost.Pump(() => false, 300);
            Assert.Equal(2, reports.Count);
            Assert.InRange(double.Parse(reports[0].Item2), 0, 9999.999);
            Assert.Equal("10000", reports[1].Item2);
        }
    }
}
