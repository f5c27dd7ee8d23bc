/*
 * Drives the main window's trade panel end to end with xUnit. Each test logs a user in through
 * TestHost, shows a MainForm, and reaches the panel's private controls by field name to click them
 * or read their state. The asynchronous account chain has no completion callback, so its end is
 * detected by counting raises of the form's _AlarmEventHandler, and TestHost.Pump polls a
 * condition until it holds. Account, deal and quote data are shared through the static
 * MainForm._CommonData, so each test resets the host first and Dispose stops the form's background
 * work before closing it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TradingSysUI.Model;
using TradingSysUI.View.hangqing;
using Xunit;

namespace TradingSysUI.Tests
{
    /// <summary>The trade panel in the main window: account data, cost prices, lock, accounts, pages, quote program, top-most.</summary>
    public class TradePanelTests : IDisposable
    {
        private MainForm form;
        private TradePanel panel;
        /// <summary>
        /// Number of alarms the form has raised; Open and AndWait compare it before and after a
        /// step to know that a chain has finished.
        /// </summary>
        private int alarms;

        public TradePanelTests()
        {
            // xUnit builds a new instance for each test method, so this reset runs before every
            // test.
            TestHost.Reset();
        }

        public void Dispose()
        {
            // form stays null when a test fails before Open creates it, and then there is nothing
            // to stop.
            if (form == null)
                return;
            // Stopping the poll timer first keeps a new account chain from starting while the form
            // closes.
            TestHost.Field<System.Windows.Forms.Timer>(form, "timer1").Stop();
            // The ?. skips the abort when the quote client's receiving thread field is null.
            TestHost.Field<Thread>(TestHost.Field<HQ_Club_Json>(form, "_HQ_Club_Json"), "td_Recv")?.Abort();
            form.Close();
        }

        /// <summary>Logs zhangsan in, shows the main window as Program.Main does and waits for the account chain.</summary>
        private void Open()
        {
            TestHost.Login("zhangsan", "123456");
            form = new MainForm();
            // The handler is attached before Show so that the alarm from the chain started on
            // showing is counted.
            form._AlarmEventHandler += () => alarms++;
            form.Show();
            panel = TestHost.Field<TradePanel>(form, "tradePanel1");
            // Exactly one alarm is expected here: the chain started by showing the form.
            Assert.True(TestHost.Pump(() => alarms == 1), "the account chain did not finish");
            // The 5 s poll would start chains of its own; the tests call GetMaxDealTime themselves.
            TestHost.Field<System.Windows.Forms.Timer>(form, "timer1").Stop();
        }

        /// <summary>Runs the action and waits until the account chain (or a cost price query) has signalled its end.</summary>
        private void AndWait(Action action)
        {
            // Taking the count before the action means only alarms caused by this action satisfy
            // the wait.
            int before = alarms;
            action();
            Assert.True(TestHost.Pump(() => alarms > before), "no alarm after the action");
        }

        private static bool QuoteFilled()
        {
            // True once exactly one row for pack 1 has a last price, meaning the quote feed has
            // priced the held item.
            return MainForm._CommonData.HangQingTable.Select("packid=1 AND 最新价 IS NOT NULL").Length == 1;
        }

        private static GoodsInfo Holding()
        {
            // Single throws unless the account holds exactly one item, so every use also checks
            // that count.
            return MainForm._CommonData._GoodsListResult.payload.rows.Single();
        }

        private T Ctl<T>(string name)
        {
            return TestHost.Field<T>(panel, name);
        }

        [Fact]
        public void AccountChain_LoadsZhangsansData_AndReloadsOnRefreshAndOnANewerDeal()
        {
            Open();
            CommonData d = MainForm._CommonData;
            Assert.Equal(49687, d._MyTotalAccount._MyAccount.useBalance, 6);   // 50000 - (10.50x10 + 10.40x20)
            Assert.Equal(2, d._DealListResult.rows.Count);                     // today: 10:00 bought, 10:30 sold
            Assert.Equal(DateTime.Today.AddHours(10.5), d.MaxDealTime);
            Assert.True(d._OrderListResult.success);
            Assert.Equal(1500, Holding().tradableAmount);
            Assert.Equal(2000, Holding().totalAmount);
            Assert.Equal(314, Holding().buysum, 6);                            // 20x10.50 + 10x10.40
            Assert.Equal(216, Holding().sellsum, 6);                           // 20x10.80
            // The comparison is to 6 places, so the panel stores the cost price rounded to two
            // decimals: 10.4667 becomes 10.47.
            Assert.Equal(10.47, Holding().costprice, 6);                       // 314 / 30 = 10.4667

            // 刷新 once the quote table is filled: the holding is valued at the last price.
            Assert.True(TestHost.Pump(QuoteFilled), "the quote table was not filled");
            // Pack, direction and price are set before 刷新 so that MaxAmount is worked out for
            // buying pack 1 at 10.
            d._Tradepanel.PackID = "1";
            d._Tradepanel.buysell = "buy";
            d._Tradepanel.Price = 10;
            AndWait(() => Ctl<Button>("button6").PerformClick());
            Assert.Equal(10.6, Holding().newprice, 6);
            Assert.Equal(21200, d._MyTotalAccount.GoodsValue, 6);              // 2000 x 10.60
            Assert.Equal(4953, d._Tradepanel.MaxAmount);                       // 49687 / (10 x 1.003) = 4953.8

            // The poll reloads only when the service reports a deal newer than the last one seen.
            int before = alarms;
            // The service's latest deal still equals MaxDealTime, so this poll starts no chain.
            panel.GetMaxDealTime();
            // The 1500 ms wait gives an unwanted reload time to show up before the count is
            // checked.
            TestHost.Pump(() => alarms > before, 1500);
            Assert.Equal(before, alarms);
            // Moving MaxDealTime back to midnight makes the 10:30 deal newer, so the next poll
            // reloads everything.
            d.MaxDealTime = DateTime.Today;
            AndWait(() => panel.GetMaxDealTime());
            // After the reload, MaxDealTime is set back to the newest deal, 10:30.
            Assert.Equal(DateTime.Today.AddHours(10.5), d.MaxDealTime);
            Assert.Equal(49687, d._MyTotalAccount._MyAccount.useBalance, 6);
        }

        [Fact]
        public void CostPrices_FromTheService_AndFromMyCostPriceXml()
        {
            Open();
            // The test expects the cost price file to start as an empty list.
            Assert.Equal("<costpricelist />", File.ReadAllText("MyCostPrice.xml").Trim());
            Assert.True(TestHost.Pump(QuoteFilled), "the quote table was not filled");

            // Zeroing the cost price first shows that the query itself writes 10.47 back.
            Holding().costprice = 0;
            AndWait(() => panel.GetCostPrice());
            Assert.Equal(10.47, Holding().costprice, 6);                       // price 314 / amount 30

            // No entry in the file: the service's price is taken, and the value uses the last price.
            Holding().costprice = 0;
            AndWait(() => panel.GetCostPrice1());
            Assert.Equal(10.47, Holding().costprice, 6);
            Assert.Equal(21200, MainForm._CommonData._MyTotalAccount.GoodsValue, 6);   // 2000 x 10.60

            // An entry for a held item wins; entries for items not held are dropped from the file,
            // and so are accounts left without entries.
            File.WriteAllText("MyCostPrice.xml", "<costpricelist><user name=\"zhangsan\"><item packid=\"1\" price=\"9.99\" />"
                + "<item packid=\"2\" price=\"50\" /></user><user name=\"lisi\" /></costpricelist>");
            // The finally block restores the empty file even when an assertion fails, so later
            // tests start from it.
            try
            {
                AndWait(() => panel.GetCostPrice1());
                Assert.Equal(9.99, Holding().costprice, 6);
                string xml = File.ReadAllText("MyCostPrice.xml");
                Assert.Contains("packid=\"1\"", xml);
                Assert.DoesNotContain("packid=\"2\"", xml);
                Assert.DoesNotContain("lisi", xml);
            }
            finally
            {
                File.WriteAllText("MyCostPrice.xml", "<costpricelist />");
            }
        }

        [Fact]
        public void LockScreen_HidesThePanel_UntilTheLoginPasswordIsGiven()
        {
            Open();
            SplitContainer split = Ctl<SplitContainer>("splitContainer2");
            // Locking collapses the right-hand pane and shows the logged-in user's name on the
            // lock screen.
            Ctl<ToolStripMenuItem>("锁屏ToolStripMenuItem").PerformClick();
            Assert.True(split.Panel2Collapsed);
            Assert.Equal("zhangsan", Ctl<Label>("label9").Text);

            Ctl<TextBox>("textBox1").Text = "654321";
            Ctl<Button>("button2").PerformClick();
            // A wrong password produces one message and leaves the pane collapsed.
            Assert.Equal("密码不正确", TestHost.Messages.Single());
            Assert.True(split.Panel2Collapsed);

            Ctl<TextBox>("textBox1").Text = "123456";
            Ctl<Button>("button2").PerformClick();
            Assert.False(split.Panel2Collapsed);
            // The right password reopens the pane and clears the password box.
            Assert.Equal("", Ctl<TextBox>("textBox1").Text);
        }

        [Fact]
        public void Accounts_AddSwitchAndRemove_KeepTheBoxAndTheLoginListInStep()
        {
            Open();
            ComboBox box = Ctl<ComboBox>("comboBox1");
            CommonData d = MainForm._CommonData;
            // Removing the only account is refused with a message, and the login list keeps its
            // single entry.
            Ctl<ToolStripMenuItem>("退出当前账户ToolStripMenuItem").PerformClick();
            Assert.StartsWith("此账户为目前唯一账户", TestHost.Messages.Single());
            Assert.Single(d.list_LoginResult);

            // Cancelling the login window adds nothing.
            TestHost.OnForm<LoginForm>(f => TestHost.Find<Button>(f, "button2").PerformClick());
            // With the login window cancelled, the account box still lists only zhangsan.
            Ctl<ToolStripMenuItem>("添加账户ToolStripMenuItem").PerformClick();
            Assert.Equal(new object[] { "zhangsan" }, box.Items.Cast<object>());

            TestHost.OnForm<LoginForm>(f => TestHost.Fill(f, "lisi", "654321"));
            // A successful login for lisi appends it, selects it, and reloads the account with
            // lisi's data.
            AndWait(() => Ctl<ToolStripMenuItem>("添加账户ToolStripMenuItem").PerformClick());
            Assert.Equal(new object[] { "zhangsan", "lisi" }, box.Items.Cast<object>());
            Assert.Equal(1, box.SelectedIndex);
            Assert.Equal("lisi", d._LoginResult.payload.userName);
            Assert.Equal(4947.5, d._MyTotalAccount._MyAccount.useBalance, 6);  // 5000 - 10.50x5

            // Changing the selection switches the current login and reruns the account chain.
            AndWait(() => box.SelectedIndex = 0);
            Assert.Equal("zhangsan", d._LoginResult.payload.userName);
            Assert.Equal(49687, d._MyTotalAccount._MyAccount.useBalance, 6);

            AndWait(() => box.SelectedIndex = 1);
            // Messages are cleared here so that Single sees only the logout confirmation.
            TestHost.Messages.Clear();
            AndWait(() => Ctl<ToolStripMenuItem>("退出当前账户ToolStripMenuItem").PerformClick());
            Assert.Contains("确定要退出此账户", TestHost.Messages.Single());
            Assert.Equal(new object[] { "zhangsan" }, box.Items.Cast<object>());
            Assert.Equal("zhangsan", d.list_LoginResult.Single().payload.userName);
            // After lisi is removed, the remaining account is selected, and _LoginResult is the
            // same object as the list entry.
            Assert.Equal(0, box.SelectedIndex);
            Assert.Same(d.list_LoginResult[0], d._LoginResult);
            Assert.Equal(49687, d._MyTotalAccount._MyAccount.useBalance, 6);
        }

        [Fact]
        public void TreeAndQuickButtons_OpenTheirPages()
        {
            Open();
            TreeView tree = panel.treeView1;
            Panel pages = Ctl<Panel>("panel2");
            Label title = Ctl<Label>("label10");
            TreeNode store = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "入库");
            Assert.Equal(new[] { "入库申请", "入库结果查询" }, store.Nodes.Cast<TreeNode>().Select(n => n.Text));

            tree.SelectedNode = store.Nodes[0];
            // Exactly one StoreApplyList page is expected in panel2 after its node is selected.
            Control apply = pages.Controls.OfType<View.ruku.StoreApplyList>().Single();
            Assert.True(apply.Visible);
            Assert.Equal("", title.Text);

            tree.SelectedNode = store.Nodes[1];
            Assert.True(pages.Controls.OfType<View.ruku.StoreResultList>().Single().Visible);
            Assert.False(apply.Visible);
            // Selecting the result node shows its page, hides the apply page and sets the title,
            // while the apply page left the title empty.
            Assert.Equal("申购结果查询", title.Text);

            // Each quick radio button selects its node under 实时数据查询, and checking one clears the
            // other.
            Ctl<RadioButton>("radioButton3").PerformClick();
            Assert.Equal("实时数据查询/今日成交", tree.SelectedNode.Parent.Text + "/" + tree.SelectedNode.Text);
            Assert.True(Ctl<RadioButton>("radioButton3").Checked);
            Ctl<RadioButton>("radioButton4").PerformClick();
            Assert.Equal("实时数据查询/资金持仓", tree.SelectedNode.Parent.Text + "/" + tree.SelectedNode.Text);
            Assert.True(Ctl<RadioButton>("radioButton4").Checked);
            Assert.False(Ctl<RadioButton>("radioButton3").Checked);
        }

        [Fact]
        public void QuoteButton_StartsTheQuoteProgramOnce()
        {
            // The settings point the quote button at a program named QuoteProgram, which the test
            // finds by process name.
            TestHost.SetSetting("TDXWFileName", "QuoteProgram");
            TestHost.SetSetting("TDXWPath", "/dz_jmj/QuoteProgram");
            Open();
            Func<int[]> running = () => Process.GetProcessesByName("QuoteProgram").Select(p => p.Id).ToArray();
            // No copy may be running beforehand, or the counts below would be off.
            Assert.Empty(running());
            try
            {
                Ctl<Button>("button5").PerformClick();
                Assert.True(TestHost.Pump(() => running().Length > 0, 5000), "the quote program did not start");
                Ctl<Button>("button5").PerformClick();
                // A second click within 1500 ms must not start another process while one is
                // running.
                TestHost.Pump(() => running().Length > 1, 1500);
                Assert.Single(running());
            }
            finally
            {
                // Every process found under that name is killed, even after a failed assertion.
                foreach (int id in running())
                    Process.GetProcessById(id).Kill();
            }
        }

        [Fact]
        public void StayOnTop_SetsTheMainWindowTopMost()
        {
            Open();
            CheckBox top = Ctl<CheckBox>("checkBox1");
            // The check box sets the main window's TopMost both on and off.
            top.Checked = true;
            Assert.True(form.TopMost);
            top.Checked = false;
            Assert.False(form.TopMost);
        }
    }
}
