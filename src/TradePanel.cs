/*
 * Hosts the trading screen. A navigation tree and four shortcut radio buttons choose which view
 * fills panel2. A lock overlay hides the work area until the login password is typed again, and a
 * combo box switches between logged-in accounts. Views are built by reflection from the type name
 * in a tree node's Tag and cached in AllWin, so each is built once per account. InitMyData starts
 * a chain of asynchronous service calls (account, deals, orders, holdings, money, then deal
 * profit); each callback is marshalled to the UI thread, stores its result in MainForm._CommonData
 * and starts the next call, and GetMaxDealTime restarts the chain when the server reports a newer
 * deal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Configuration;
using System.Xml;
using TradingSysUI.Model;
using TradingSysUI.View.TradeWin;
using TradingSysUI.Helper;
using AppException;
using Newtonsoft.Json;
using HessianService = com.valtetix.csClientService;

namespace TradingSysUI
{
    /// <summary>
    /// Nearly every method reads MainForm._CommonData._LoginResult.payload without a null check. A
    /// login result must therefore be in place before On_Shown, the combo box handlers or any data
    /// request run, or they throw inside their try blocks and only log.
    /// </summary>
    public class TradePanel : UserControl
    {
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// The Tag of each node in this tree is a full type name that CreateWin turns into a view.
        /// radioButton1_CheckedChanged selects nodes by position, so the node order set in
        /// TradePanel_Load is part of the contract.
        /// </summary>
        public System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 锁屏ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 多账户ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 添加账户ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出当前账户ToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// ResetUser unchecks and rechecks this button to force CheckedChanged. That fires even
        /// when the button was already checked, and it sends the tree back to the first node.
        /// </summary>
        public System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Caches views keyed by their full type name. Each cached view is also a child of panel2,
        /// and ResetUser clears both collections together, so a key here always means the control
        /// is already in panel2.
        /// </summary>
        private Dictionary<string, UserControl> AllWin = new Dictionary<string, UserControl>();
        /// <summary>
        /// Holds the one view currently visible in panel2. It is null before the first selection
        /// and after ResetUser; CreateWin hides it before showing another view, so at most one
        /// cached view is visible at a time.
        /// </summary>
        private UserControl CurrentCtrl = null;

        public TradePanel()
        {
            // Builds only the designer layout. The tree nodes are added later in TradePanel_Load,
            // and the tree stays disabled until On_Shown enables it.
            InitializeComponent();
        }

        /// <summary>
        /// All four shortcut radio buttons share this handler. It maps a button's Tag to the
        /// matching tree node, and selecting that node raises treeView1_AfterSelect, which actually
        /// shows the view.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rb = sender as RadioButton;
                string Tag = rb.Tag.ToString();
                // Checking one radio button unchecks its siblings, which also raises this event.
                // Acting only on Checked == true means each click moves the tree once and not once
                // per button.
                if (rb.Checked)
                {
                    switch (Tag)
                    {
                        case "TradingSysUI.View.TradeWin.TradeCtrl":
                            // Nodes[0] is the first node added in TradePanel_Load, whose Tag is
                            // the same TradeCtrl type name.
                            treeView1.SelectedNode = treeView1.Nodes[0];
                            break;
                        case "TradingSysUI.View.OrderWin.CancelOrderCtrl":
                            treeView1.SelectedNode = treeView1.Nodes[1];
                            break;
                        case "TradingSysUI.View.DealWin.TodayDealCtrl":
                            // Nodes[3] is the fourth top-level node (a41). Its child 1 carries the
                            // TodayDealCtrl tag, and child 0 below carries the ChiCangCtrl tag.
                            // Reordering the AddRange call or the children in TradePanel_Load
                            // breaks these index paths.
                            treeView1.SelectedNode = treeView1.Nodes[3].Nodes[1];
                            break;
                        case "TradingSysUI.View.ChiCangWin.ChiCangCtrl":
                            treeView1.SelectedNode = treeView1.Nodes[3].Nodes[0];
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // If the tree has not been filled yet (for example before Load), the index lookups
                // above throw. The exception is only logged and the shown view does not change.
                CALNOBEXException.WriteException(ex);
            }
        }

        /// <summary>
        /// Shows the view named by the selected node. It then syncs the radio buttons so the one
        /// carrying the same type name appears checked and the others do not.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Group nodes with a null Tag, and the 提货 node whose Tag is "", only expand. They
                // never reach CreateWin.
                if (e.Node.Tag != null && !string.IsNullOrEmpty(e.Node.Tag.ToString()))
                {
                    this.CreateWin(e.Node.Tag.ToString());
                    for (int i = 0; i < flowLayoutPanel1.Controls.Count; i++)
                    {
                        // The exact runtime type name is compared. The two plain buttons in the
                        // same panel are skipped, and so would be any RadioButton subclass.
                        if (flowLayoutPanel1.Controls[i].GetType().Name == "RadioButton")
                        {
                            RadioButton rb = flowLayoutPanel1.Controls[i] as RadioButton;
                            // Every radio button is cleared first. Selecting a tree node with no
                            // matching shortcut, such as a history view, then leaves no shortcut
                            // checked.
                            rb.Checked = false;
                            if (rb.Tag != null)
                            {
                                string tag = rb.Tag.ToString();
                                if (e.Node.Tag.ToString() == tag)
                                {
                                    // The handler is detached while checking the matching button.
                                    // Otherwise radioButton1_CheckedChanged would set the tree
                                    // selection again and re-enter this method.
                                    rb.CheckedChanged -= new System.EventHandler(this.radioButton1_CheckedChanged);
                                    rb.Checked = true;
                                    rb.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged); 
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        #region 方法
        /// <summary>
        /// Shows the view for a full type name. A cache hit only swaps visibility; a miss creates
        /// the control by reflection, docks it into panel2 and caches it. label10 then shows the
        /// new current view's Tag text, or empty when it has none.
        /// </summary>
        public void CreateWin(string typeName)
        {
            try
            {
                // For a cache hit, no new control is made and the view keeps whatever state it had
                // from earlier use.
                if (AllWin.ContainsKey(typeName))
                {
                    if (CurrentCtrl != null)
                    {
                        CurrentCtrl.Visible = false;
                    }
                    AllWin[typeName].Visible = true;
                    CurrentCtrl = AllWin[typeName];
                    if (CurrentCtrl.Tag != null)
                    {
                        label10.Text = CurrentCtrl.Tag.ToString();
                    }
                    else
                    {
                        label10.Text = "";
                    }
                }
                else
                {
                    if (CurrentCtrl != null)
                    {
                        CurrentCtrl.Visible = false;
                    }
                    // Type.GetType with a namespace-qualified name only searches the calling
                    // assembly and the core library. A name it cannot resolve returns null,
                    // CreateInstance then throws, and the catch below logs it; the previous view
                    // has already been hidden, so panel2 is left empty.
                    UserControl uc = (UserControl)Activator.CreateInstance(Type.GetType(typeName));
                    uc.Dock = DockStyle.Fill;
                    // The control is added to panel2 before it is cached. An exception here leaves
                    // the type uncached, so the next selection tries to create it again.
                    panel2.Controls.Add(uc);
                    AllWin.Add(typeName, uc);
                    CurrentCtrl = uc;
                    if (CurrentCtrl.Tag != null)
                    {
                        label10.Text = CurrentCtrl.Tag.ToString();
                    }
                    else
                    {
                        label10.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        /// <summary>
        /// Locks the screen by collapsing the work area (Panel2) and showing the centred password
        /// panel in Panel1 with the current user name.
        /// </summary>
        public void 锁屏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.splitContainer2.Panel1Collapsed = false;
            this.splitContainer2.Panel2Collapsed = true;
            this.label9.Text = MainForm._CommonData._LoginResult.payload.userName;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The typed text is compared with the password kept in the login payload. A mismatch
            // keeps the screen locked and shows a message; a match restores the work area and
            // clears the box so the next lock starts empty.
            if (this.textBox1.Text == MainForm._CommonData._LoginResult.payload.password)
            {
                this.splitContainer2.Panel2Collapsed = false;
                this.splitContainer2.Panel1Collapsed = true;
                this.textBox1.Text = "";
            }
            else
            {
                MessageBox.Show("密码不正确");
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.textBox1.Text = "";
        }

        private void splitContainer2_Panel1_Resize(object sender, EventArgs e)
        {
            // Centres panel3 in Panel1 each time it resizes. With Panel1 at 1059x293 and panel3 at
            // 217x98, the location becomes ((1059-217)/2, (293-98)/2) = (421, 97).
            this.panel3.Location = new Point((this.splitContainer2.Panel1.Width - this.panel3.Width) / 2, (this.splitContainer2.Panel1.Height - this.panel3.Height) / 2);
        }

        /// <summary>
        /// Entry point for a full data refresh. It only starts the first request; the rest of the
        /// chain runs later from callbacks on the UI thread.
        /// </summary>
        public void InitMyData()
        {
            try
            {
                //发送后台请求:获取个人账户信息
                this.GetMyAccount();
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        //获取我的账户信息
        public void GetMyAccount()
        {
            #region 异步发送
            // The command is filled in on the UI thread, and then the call itself runs on a pool
            // thread.
            HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
            cmd.command = HessianRequestComand.TransFund;
            // Here the command payload is the user name passed through DESCryp.Encrypt with
            // DESCryp.key. The list requests below encrypt a serialized QuerySend instead.
            cmd.commandJson = DESCryp.Encrypt(MainForm._CommonData._LoginResult.payload.userName, DESCryp.key);
            // Wraps the shared synchronous proxy method in a delegate. Its BeginInvoke runs the
            // call on a thread-pool thread, so the window stays responsive while the server
            // answers.
            HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
            // This body is posted to the UI thread by synCallback. EndInvoke runs here and
            // rethrows any exception from the remote call into the try below.
            Action<IAsyncResult> resultFunction = (asyresult) =>
            {
                try
                {
                    #region 得到回调结果
                    //接受返回值列表
                    HessianService.entity.HessianResult result = _HessianProxy.EndInvoke(asyresult);
                    // The result is passed by ref, so the helper may replace it; that is why it is
                    // null-checked only after this call.
                    HessianHelper.DecryptHessianResult(ref result);
                    if (result != null)
                    {
                        // Only a result whose code equals "000000" is parsed. Any other code
                        // leaves _MyAccount holding its previous value.
                        if (result.result == "000000")
                        {
                            MyAccountResult accountResult = JsonConvert.DeserializeObject<MyAccountResult>(result.body);
                            if (accountResult.success)
                            {
                                // Replaces the stored account wholesale with the returned payload.
                                // Only a body that deserializes with success set reaches this
                                // line.
                                MainForm._CommonData._MyTotalAccount._MyAccount = accountResult.payload;
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
                // This call sits outside the try. GetAllDeal runs even when this step threw or the
                // server reported failure, so one bad answer does not stop the refresh chain.
                this.GetAllDeal();
            };
            // Runs on the pool thread when the call completes. Control.BeginInvoke moves the work
            // to the thread that owns this control; if the handle is gone or not yet created it
            // throws, the exception is logged, and the chain stops here.
            AsyncCallback synCallback = new AsyncCallback((asyResult) =>
            {
               try
               {
                  this.BeginInvoke(resultFunction, new object[] { asyResult });
               }
               catch (Exception ex)
               {
                   CALNOBEXException.WriteException(ex);
               }
            });
            // No state object is passed; each callback reaches its own proxy through the closure.
            _HessianProxy.BeginInvoke(cmd, synCallback, null);
            #endregion
        }

        //获取所有成交记录
        public void GetAllDeal()
        {
            QuerySend send = new QuerySend();
            send.catalogId = Global._SysProperty.CatalogID.ToString();
            // Asks for the first page of at most 100 rows. Deals beyond that are not fetched by
            // this request.
            send.isNeedHead = "0";
            send.page = "1";
            send.rows = "100";
            // The window runs from midnight of the server's current day to midnight of the next.
            // Both bounds format as "... 00:00:00", so only today's deals are returned.
            send.startDate = MainForm._CommonData.servertime.Date.ToString("yyyy-MM-dd HH:mm:ss");
            send.endDate = MainForm._CommonData.servertime.Date.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
            send.userName = MainForm._CommonData._LoginResult.payload.userName;
            HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
            cmd.command = HessianRequestComand.TransHistoryList;
            cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);

            HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
            Action<IAsyncResult> resultFunction = (asyresult) =>
            {
                try
                {
                    #region 得到回调结果
                    //接受返回值列表
                    HessianService.entity.HessianResult result = _HessianProxy.EndInvoke(asyresult);
                    HessianHelper.DecryptHessianResult(ref result);
                    if (result != null)
                    {
                        if (result.result == "000000")
                        {
                            // The payload is parsed twice: first as a generic result, then its
                            // payload is turned back into text and parsed as DealListResult.
                            MyHessianResult accountResult = JsonConvert.DeserializeObject<MyHessianResult>(result.body);
                            if (accountResult.success)
                            {
                                MainForm._CommonData._DealListResult = JsonConvert.DeserializeObject<TradingSysUI.Model.DealListResult>(accountResult.payload.ToString());
                                // Raises MaxDealTime to the latest dealTime among today's rows.
                                // GetMaxDealTime compares server times against this value. With
                                // rows at 09:30 and 10:15 and MaxDealTime at 09:00, it ends at
                                // 10:15; it never moves backwards.
                                for (int i = 0; i < MainForm._CommonData._DealListResult.rows.Count; i++)
                                {
                                    if (DateTimeHelper.GetTime(MainForm._CommonData._DealListResult.rows[i].dealTime).CompareTo(MainForm._CommonData.MaxDealTime) > 0)
                                    {
                                        MainForm._CommonData.MaxDealTime = DateTimeHelper.GetTime(MainForm._CommonData._DealListResult.rows[i].dealTime);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
                // The next link in the chain runs whether or not deals were stored.
                this.GetAllOrder_History();
            };
            AsyncCallback synCallback = new AsyncCallback((asyResult) =>
            {
                try
                {
                    this.BeginInvoke(resultFunction, new object[] { asyResult });
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
            });
            _HessianProxy.BeginInvoke(cmd, synCallback, null);
        }

        //获取所有委托记录
        public void GetAllOrder_History()
        {
            QuerySend send = new QuerySend();
            // packId and productId are sent as empty strings, and up to 1000 rows are asked for, a
            // larger page than the other lists use.
            send.packId = "";
            send.catalogId = Global._SysProperty.CatalogID.ToString();
            send.productId = "";
            send.isNeedHead = "0";
            send.page = "1";
            send.rows = "1000";
            send.userName = MainForm._CommonData._LoginResult.payload.userName;
            send.startDate = MainForm._CommonData.servertime.Date.ToString("yyyy-MM-dd HH:mm:ss");
            send.endDate = MainForm._CommonData.servertime.Date.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
            HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
            cmd.command = HessianRequestComand.PubOrderHistoryList;
            cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);

            HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
            Action<IAsyncResult> resultFunction = (asyresult) =>
            {
                try
                {
                    #region 得到回调结果
                    //接受返回值列表
                    HessianService.entity.HessianResult result = _HessianProxy.EndInvoke(asyresult);
                    HessianHelper.DecryptHessianResult(ref result);
                    if (result != null)
                    {
                        if (result.result == "000000")
                        {
                            // Unwraps arrays that arrive as quoted strings so they parse as real
                            // JSON arrays. For example, "rows":"[{\"a\":1}]" becomes
                            // "rows":[{"a":1}]. Every backslash in the body is removed, including
                            // any inside string values.
                            result.body = result.body.Replace("\\", "").Replace("\"[", "[").Replace("]\"", "]");
                            OrderListResult accountResult = JsonConvert.DeserializeObject<OrderListResult>(result.body);
                            if (accountResult.success)
                            {
                                // The parsed object replaces the stored order list whole, not
                                // merged.
                                MainForm._CommonData._OrderListResult = accountResult;
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
                // Holdings are fetched next; GetDealProfit later depends on them being loaded.
                this.GetAllGoods();
            };
            AsyncCallback synCallback = new AsyncCallback((asyResult) =>
            {
                try
                {
                    this.BeginInvoke(resultFunction, new object[] { asyResult });
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
            });
            _HessianProxy.BeginInvoke(cmd, synCallback, null);
        }

        //获取所有我的持仓
        public void GetAllGoods()
        {
            // No date range is sent, unlike the deal, order and money requests.
            QuerySend send = new QuerySend();
            send.catalogId = Global._SysProperty.CatalogID.ToString();
            send.isNeedHead = "0";
            send.page = "1";
            send.rows = "100";
            send.userName = MainForm._CommonData._LoginResult.payload.userName;
            HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
            cmd.command = HessianRequestComand.HoldCommoditiesList;
            cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);

            HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
            Action<IAsyncResult> resultFunction = (asyresult) =>
            {
                try
                {
                    #region 得到回调结果
                    //接受返回值列表
                    HessianService.entity.HessianResult result = _HessianProxy.EndInvoke(asyresult);
                    HessianHelper.DecryptHessianResult(ref result);
                    if (result != null)
                    {
                        if (result.result == "000000")
                        {
                            GoodsListResult accountResult = JsonConvert.DeserializeObject<GoodsListResult>(result.body);
                            if (accountResult.success)
                            {
                                // GetCostPrice, GetCostPrice1 and GetDealProfit all read this
                                // list, and it is replaced whole here.
                                MainForm._CommonData._GoodsListResult = accountResult;
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
                // The next link runs regardless of the outcome above.
                this.GetAllMoney();
            };
            AsyncCallback synCallback = new AsyncCallback((asyResult) =>
            {
                try
                {
                    this.BeginInvoke(resultFunction, new object[] { asyResult });
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
            });
            _HessianProxy.BeginInvoke(cmd, synCallback, null);
        }

        //获取所有出入金
        public void GetAllMoney()
        {
            // This request sends no catalogId, unlike the deal, order and holdings requests.
            QuerySend send = new QuerySend();
            send.isNeedHead = "0";
            send.page = "1";
            send.rows = "100";
            send.startDate = MainForm._CommonData.servertime.Date.ToString("yyyy-MM-dd HH:mm:ss");
            send.endDate = MainForm._CommonData.servertime.Date.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
            send.userName = MainForm._CommonData._LoginResult.payload.userName;
            HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
            cmd.command = HessianRequestComand.TransFundItemList;
            cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);

            HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
            Action<IAsyncResult> resultFunction = (asyresult) =>
            {
                try
                {
                    #region 得到回调结果
                    //接受返回值列表
                    HessianService.entity.HessianResult result = _HessianProxy.EndInvoke(asyresult);
                    HessianHelper.DecryptHessianResult(ref result);
                    if (result != null)
                    {
                        if (result.result == "000000")
                        {
                            MyHessianResult accountResult = JsonConvert.DeserializeObject<MyHessianResult>(result.body);
                            if (accountResult.success)
                            {
                                // Uses the same two-stage parse as the deal list: the generic
                                // payload is turned back into text and read as MoneyResult.
                                MainForm._CommonData._MoneyResult = JsonConvert.DeserializeObject<TradingSysUI.Model.MoneyResult>(accountResult.payload.ToString());
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
                // This is the last link. GetDealProfit raises the alarm handler when it finishes.
                // UpdateMaxAmount is then called with the panel stored in _CommonData and its
                // PackID, after GetDealProfit has only sent its request.
                this.GetDealProfit();
                MainForm._CommonData.UpdateMaxAmount(MainForm._CommonData._Tradepanel, MainForm._CommonData._Tradepanel.PackID);
            };
            AsyncCallback synCallback = new AsyncCallback((asyResult) =>
            {
                try
                {
                    this.BeginInvoke(resultFunction, new object[] { asyResult });
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
            });
            _HessianProxy.BeginInvoke(cmd, synCallback, null);
        }

        #region 获取所有成本价格的方法目前没有使用
        /// <summary>
        /// Reconciles per-user cost prices kept in MyCostPrice.xml with the current holdings, then
        /// requests cost prices from the server. In its callback it fills newprice, costprice and
        /// total goods value for each holding. It relies on _GoodsListResult already being loaded.
        /// </summary>
        public void GetCostPrice1()
        {
            #region 先清除当前用户的成本价字典中持仓商品没有的成本价（因为买入2，6为1，然后在卖空2时清空了仓位）
            // GoodsValue is zeroed before any request, so readers see 0 until the callback stores
            // the new sum.
            MainForm._CommonData._MyTotalAccount.GoodsValue = 0;
            XmlDocument xmlDoc = new XmlDocument();
            // The path is relative, so the file is looked up in the process's current working
            // directory. A missing file throws here, before any request is made.
            xmlDoc.Load("MyCostPrice.xml");
            XmlNodeList rootList = xmlDoc.GetElementsByTagName("costpricelist");
            // The pruning runs only when exactly one costpricelist element exists; otherwise the
            // file is left untouched.
            if (rootList.Count == 1)
            {
                for (int i = 0; i < rootList[0].ChildNodes.Count; i++)//遍历此节点下的子节点
                {
                    XmlNode xn = rootList[0].ChildNodes[i];
                    // Account nodes are matched by their name attribute. A node without that
                    // attribute throws here and aborts the whole method.
                    if (MainForm._CommonData._LoginResult.payload.userName.Equals(xn.Attributes["name"].Value.ToString()))//如果是当前账号
                    {
                        // Nodes to delete are collected first and removed after the loop, because
                        // removing children while indexing ChildNodes would shift the remaining
                        // items and skip some.
                        List<XmlNode> nodeListForDelete1 = new List<XmlNode>();
                        for (int j = 0; j < xn.ChildNodes.Count; j++)//遍历拿到当前账号的成本价列表
                        {
                            XmlNode n = xn.ChildNodes[j];
                            bool b = false;
                            string packid = n.Attributes["packid"].Value.ToString();
                            if (MainForm._CommonData._GoodsListResult != null &&
                                    MainForm._CommonData._GoodsListResult.payload != null &&
                                    MainForm._CommonData._GoodsListResult.payload.rows.Count > 0)
                            {
                                bool b1 = false;
                                for (int m = 0; m < MainForm._CommonData._GoodsListResult.payload.rows.Count; m++)//遍历当前账号的持仓列表，然后查出当前这个成本价的packid是否存在在持仓列表中
                                {
                                    if (packid.Equals(MainForm._CommonData._GoodsListResult.payload.rows[m].packId.ToString()))
                                    {
                                        b1 = true;
                                        break;
                                    }
                                }
                                // A cost entry is kept only when some holding has the same packId.
                                if (!b1) b = true;
                            }
                            else
                            {
                                // With no holdings loaded at all, every cost entry of the current
                                // account is marked for removal.
                                b = true;
                            }
                            if (b) nodeListForDelete1.Add(n);
                        }
                        if (nodeListForDelete1.Count > 0)
                        {
                            for (int l = 0; l < nodeListForDelete1.Count; l++)
                            {
                                xn.RemoveChild(nodeListForDelete1[l]);
                            }
                            // The file is saved once per account that lost entries.
                            xmlDoc.Save("MyCostPrice.xml");
                        }
                    }
                }
                #region 如果当前账号的成本价列表中一个商品都没有了，就把这个账号节点也删除
                // Walks backwards so removing an empty account node does not shift the indices of
                // nodes not yet visited.
                for (int d = rootList[0].ChildNodes.Count - 1; d >= 0; d--)
                {
                    List<XmlNode> nodeListForDelete1 = new List<XmlNode>();
                    if (rootList[0].ChildNodes[d].ChildNodes.Count == 0)
                    {
                        nodeListForDelete1.Add(rootList[0].ChildNodes[d]);
                    }
                    if (nodeListForDelete1.Count > 0)
                    {
                        for (int l = 0; l < nodeListForDelete1.Count; l++)
                        {
                            rootList[0].RemoveChild(nodeListForDelete1[l]);
                        }
                        xmlDoc.Save("MyCostPrice.xml");
                    }
                }
                #endregion
            }
            #endregion
            // The server request is made only when there are holdings. Otherwise the alarm handler
            // is raised directly in the else branch below.
            if (MainForm._CommonData._GoodsListResult != null &&
                    MainForm._CommonData._GoodsListResult.payload != null &&
                    MainForm._CommonData._GoodsListResult.payload.rows.Count > 0)
            {
                #region 然后添加持仓商品成本价
                CostPrice_Send send = new CostPrice_Send();
                send.username = MainForm._CommonData._LoginResult.payload.userName;
                for (int i = 0; i < MainForm._CommonData._GoodsListResult.payload.rows.Count; i++)
                {
                    // Builds a comma-separated list with no leading comma. Holdings with packId
                    // 101 and 205 give "101,205".
                    if (string.IsNullOrEmpty(send.packIds))
                    {
                        send.packIds += MainForm._CommonData._GoodsListResult.payload.rows[i].packId.ToString();
                    }
                    else
                    {
                        send.packIds += "," + MainForm._CommonData._GoodsListResult.payload.rows[i].packId;
                    }
                }
                HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
                cmd.command = HessianRequestComand.GetCostPrice;
                cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);

                HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                Action<IAsyncResult> resultFunction = (asyresult) =>
                {
                    HessianService.entity.HessianResult result;
                    MyHessianResult d;
                    List<CostPrice_Result> CostPrice_Result_List;
                    try
                    {
                        #region 得到回调结果
                        //接受返回值列表
                        result = _HessianProxy.EndInvoke(asyresult);
                        HessianHelper.DecryptHessianResult(ref result);
                        if (result != null)
                        {
                            if (result.result == "000000")
                            {
                                d = JsonConvert.DeserializeObject<MyHessianResult>(result.body);
                                if (d.success)
                                {
                                    // The full server list is kept in _CommonData so the fallback
                                    // lookup below can read it.
                                    CostPrice_Result_List = JsonConvert.DeserializeObject<List<CostPrice_Result>>(d.payload.ToString());
                                    MainForm._CommonData.CostPrice_Result_List = CostPrice_Result_List;
                                    try
                                    {
                                        double GoodsValue = 0.0;
                                        for (int i = 0; i < MainForm._CommonData._GoodsListResult.payload.rows.Count; i++)
                                        {
                                            GoodsInfo g = MainForm._CommonData._GoodsListResult.payload.rows[i];
                                            string packid = g.packId.ToString();
                                            // DataTable.Select with a filter expression. Exactly
                                            // one match is required; zero or several matches leave
                                            // newprice unchanged.
                                            DataRow[] dRow = MainForm._CommonData.HangQingTable.Select("packid=" + packid);
                                            if (dRow.Length == 1)
                                            {
                                                double d1 = 0, d2 = 0;
                                                try
                                                {
                                                    // A value that cannot be converted is ignored and
                                                    // leaves 0, which the check below treats as missing.
                                                    d1 = Convert.ToDouble(dRow[0]["最新价"]);
                                                }
                                                catch (Exception ex)
                                                {
                                                }
                                                try
                                                {
                                                    d2 = Convert.ToDouble(dRow[0]["今日挂牌价"]);
                                                }
                                                catch (Exception ex)
                                                {
                                                }
                                                // When the 最新价 value is 0 or unreadable, the 今日挂牌价
                                                // value is used. For example, 最新价 0 and 今日挂牌价 12.5
                                                // give newprice 12.5.
                                                if (d1 == 0)
                                                {
                                                    g.newprice = d2;
                                                }
                                                else
                                                {
                                                    g.newprice = d1;
                                                }
                                            }
                                            // This adds up even for holdings with no market row,
                                            // using whatever newprice they already had. For
                                            // example, 12.5 × 100 adds 1250.
                                            GoodsValue += g.newprice * g.totalAmount;
                                            double price = -1;
                                            double amount = -1;
                                            // The file is loaded again for every holding. It is
                                            // read from disk once per row, after the pruning above
                                            // may have saved it.
                                            XmlDocument priceDoc = new XmlDocument();
                                            priceDoc.Load("MyCostPrice.xml");
                                            XmlNodeList priceRootList = priceDoc.GetElementsByTagName("costpricelist");
                                            if (priceRootList.Count == 1)
                                            {
                                                for (int j = 0; j < priceRootList[0].ChildNodes.Count; j++)//遍历此节点下的子节点
                                                {
                                                    XmlNode xn = priceRootList[0].ChildNodes[j];
                                                    if (MainForm._CommonData._LoginResult.payload.userName.Equals(xn.Attributes["name"].Value.ToString()))//如果是当前账号
                                                    {
                                                        for (int m = 0; m < xn.ChildNodes.Count; m++)//遍历拿到当前账号的成本价列表
                                                        {
                                                            XmlNode n = xn.ChildNodes[m];
                                                            // Entries are matched by comparing the packid
                                                            // attribute to the holding's packId as text. The
                                                            // first match sets costprice and ends the scan.
                                                            if (packid == n.Attributes["packid"].Value.ToString())
                                                            {
                                                                price = Convert.ToDouble(n.Attributes["price"].Value.ToString());
                                                                g.costprice = price;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                #region 不是当前账户对此商品买入过，需要从接口获取此账户其他人的成本价
                                                // -1 marks "no locally stored price". Only then is
                                                // the server list used, where cost is total price
                                                // divided by amount.
                                                if (price == -1)
                                                {
                                                    for (int m = 0; m < MainForm._CommonData.CostPrice_Result_List.Count; m++)
                                                    {
                                                        if (MainForm._CommonData.CostPrice_Result_List[m] != null && !string.IsNullOrEmpty(MainForm._CommonData.CostPrice_Result_List[m].packId) && MainForm._CommonData.CostPrice_Result_List[m].packId.Equals(packid))
                                                        {
                                                            price = MainForm._CommonData.CostPrice_Result_List[m].price;
                                                            amount = MainForm._CommonData.CostPrice_Result_List[m].amount;
                                                            if (amount != 0)
                                                            {
                                                                // Dividing and formatting with "N2" rounds to two
                                                                // decimals before converting back. A total of 1500
                                                                // over an amount of 120 gives 12.5, and 3.14159
                                                                // would become 3.14.
                                                                MainForm._CommonData._GoodsListResult.payload.rows[i].costprice = Convert.ToDouble((price / amount).ToString("N2"));
                                                            }
                                                            else
                                                            {
                                                                MainForm._CommonData._GoodsListResult.payload.rows[i].costprice = 0;
                                                            }
                                                        }
                                                    }
                                                }
                                                #endregion
                                            }
                                        }
                                        // Skipped when an exception is thrown inside the loop, in
                                        // which case GoodsValue stays at the 0 set at the start.
                                        MainForm._CommonData._MyTotalAccount.GoodsValue = GoodsValue;
                                    }
                                    catch (Exception ex)
                                    {
                                        CALNOBEXException.WriteException(ex);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                    // Raised after every callback, on success or failure, so listeners are told
                    // the refresh ended.
                    if (MainForm._MainWindow._AlarmEventHandler != null)
                        MainForm._MainWindow._AlarmEventHandler();
                };
                AsyncCallback synCallback = new AsyncCallback((asyResult) =>
                {
                    try
                    {
                        this.BeginInvoke(resultFunction, new object[] { asyResult });
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                });
                _HessianProxy.BeginInvoke(cmd, synCallback, null);
                #endregion
            }
            else
            {
                if(MainForm._MainWindow._AlarmEventHandler != null)
                    MainForm._MainWindow._AlarmEventHandler();
            }
        }

        public void GetDealProfit()
        {
            // Cleared first, so GoodsValue is 0 while the request is pending, and stays 0 when
            // there are no holdings.
            MainForm._CommonData._MyTotalAccount.GoodsValue = 0;
            // Depends on GetAllGoods having stored the holdings earlier in the chain; with none,
            // only the alarm handler runs.
            if (MainForm._CommonData._GoodsListResult != null &&
                    MainForm._CommonData._GoodsListResult.payload != null &&
                    MainForm._CommonData._GoodsListResult.payload.rows.Count > 0)
            {
                // Only the user name is sent; profit rows for all of the user's products come back
                // and are matched locally.
                DealProfit_Send send = new DealProfit_Send();
                send.username = MainForm._CommonData._LoginResult.payload.userName;
                HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
                cmd.command = HessianRequestComand.GetDealProfit;
                cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);
                HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                Action<IAsyncResult> resultFunction = (asyresult) =>
                {
                    HessianService.entity.HessianResult result;
                    MyHessianResult d;
                    List<DealProfit_Result> dealProfit_Result_List;
                    try
                    {
                        #region 得到回调结果
                        //接受返回值列表
                        result = _HessianProxy.EndInvoke(asyresult);
                        HessianHelper.DecryptHessianResult(ref result);
                        if (result != null)
                        {
                            if (result.result == "000000")
                            {
                                d = JsonConvert.DeserializeObject<MyHessianResult>(result.body);
                                if (d.success)
                                {
                                    dealProfit_Result_List = JsonConvert.DeserializeObject<List<DealProfit_Result>>(d.payload.ToString());
                                    try
                                    {
                                        double GoodsValue = 0.0;
                                        for (int i = 0; i < MainForm._CommonData._GoodsListResult.payload.rows.Count; i++)
                                        {
                                            GoodsInfo g = MainForm._CommonData._GoodsListResult.payload.rows[i];
                                            int packid = g.packId;
                                            // Profit rows are matched by integer packId, and the
                                            // first matching row wins. A holding with no matching
                                            // row keeps its previous buysum, sellsum and
                                            // costprice.
                                            for (int j = 0; j < dealProfit_Result_List.Count; j++)
                                            {
                                                if (dealProfit_Result_List[j] != null && dealProfit_Result_List[j].packId == packid)
                                                {
                                                    // Each figure is rounded to two decimals by
                                                    // formatting with "N2" and converting back, so an
                                                    // avgprice of 3.14159 is stored as 3.14.
                                                    MainForm._CommonData._GoodsListResult.payload.rows[i].buysum = Convert.ToDouble(dealProfit_Result_List[j].buysum.ToString("N2"));
                                                    MainForm._CommonData._GoodsListResult.payload.rows[i].sellsum = Convert.ToDouble(dealProfit_Result_List[j].sellsum.ToString("N2"));
                                                    MainForm._CommonData._GoodsListResult.payload.rows[i].costprice = Convert.ToDouble(dealProfit_Result_List[j].avgprice.ToString("N2"));
                                                    break;
                                                }
                                            }
                                            // The market price lookup matches GetCostPrice1: the
                                            // 最新价 value is preferred, and the 今日挂牌价 value is used
                                            // when it is 0 or unreadable.
                                            DataRow[] dRow = MainForm._CommonData.HangQingTable.Select("packid=" + packid);
                                            if (dRow.Length == 1)
                                            {
                                                double d1 = 0, d2 = 0;
                                                try
                                                {
                                                    d1 = Convert.ToDouble(dRow[0]["最新价"]);
                                                }
                                                catch (Exception ex)
                                                {
                                                }
                                                try
                                                {
                                                    d2 = Convert.ToDouble(dRow[0]["今日挂牌价"]);
                                                }
                                                catch (Exception ex)
                                                {
                                                }
                                                if (d1 == 0)
                                                {
                                                    g.newprice = d2;
                                                }
                                                else
                                                {
                                                    g.newprice = d1;
                                                }
                                            }
                                            // Goods value is the sum of newprice × totalAmount
                                            // over all holdings. Two holdings worth 10 × 50 and 4
                                            // × 25 give 600.
                                            GoodsValue += g.newprice * g.totalAmount;
                                        }
                                        MainForm._CommonData._MyTotalAccount.GoodsValue = GoodsValue;
                                    }
                                    catch (Exception ex)
                                    {
                                        CALNOBEXException.WriteException(ex);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                    // Raised after the callback on every outcome so alarm listeners see the
                    // refreshed holdings.
                    if (MainForm._MainWindow._AlarmEventHandler != null)
                        MainForm._MainWindow._AlarmEventHandler();
                };
                AsyncCallback synCallback = new AsyncCallback((asyResult) =>
                {
                    try
                    {
                        this.BeginInvoke(resultFunction, new object[] { asyResult });
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                });
                _HessianProxy.BeginInvoke(cmd, synCallback, null);
            }
            else
            {
                // With no holdings there is nothing to request, so listeners are told right away.
                if(MainForm._MainWindow._AlarmEventHandler != null)
                    MainForm._MainWindow._AlarmEventHandler();
            }
        }
        #endregion
        #region 获取所有成本价格
        /// <summary>
        /// Requests server-side cost totals for the held packIds and sets each holding's costprice
        /// to total price divided by amount. Unlike GetCostPrice1 it does not touch the local XML
        /// file or market prices.
        /// </summary>
        public void GetCostPrice()
        {

            if (MainForm._CommonData._GoodsListResult != null &&
                    MainForm._CommonData._GoodsListResult.payload != null &&
                    MainForm._CommonData._GoodsListResult.payload.rows.Count > 0)
            {
                #region 然后添加持仓商品成本价
                CostPrice_Send send = new CostPrice_Send();
                send.username = MainForm._CommonData._LoginResult.payload.userName;
                for (int i = 0; i < MainForm._CommonData._GoodsListResult.payload.rows.Count; i++)
                {
                    if (string.IsNullOrEmpty(send.packIds))
                    {
                        send.packIds += MainForm._CommonData._GoodsListResult.payload.rows[i].packId.ToString();
                    }
                    else
                    {
                        send.packIds += "," + MainForm._CommonData._GoodsListResult.payload.rows[i].packId;
                    }
                }
                HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
                cmd.command = HessianRequestComand.GetCostPrice;
                cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);

                HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                Action<IAsyncResult> resultFunction = (asyresult) =>
                {
                    HessianService.entity.HessianResult result;
                    MyHessianResult d;
                    List<CostPrice_Result> CostPrice_Result_List;
                    try
                    {
                        #region 得到回调结果
                        //接受返回值列表
                        result = _HessianProxy.EndInvoke(asyresult);
                        HessianHelper.DecryptHessianResult(ref result);
                        if (result != null)
                        {
                            if (result.result == "000000")
                            {
                                d = JsonConvert.DeserializeObject<MyHessianResult>(result.body);
                                if (d.success)
                                {
                                    CostPrice_Result_List = JsonConvert.DeserializeObject<List<CostPrice_Result>>(d.payload.ToString());
                                    // The list is stored in _CommonData before it is applied, so
                                    // other readers see it even if the loop below throws.
                                    MainForm._CommonData.CostPrice_Result_List = CostPrice_Result_List;
                                    try
                                    {
                                        for (int m = 0; m < MainForm._CommonData._GoodsListResult.payload.rows.Count; m++)
                                        {
                                            GoodsInfo g = MainForm._CommonData._GoodsListResult.payload.rows[m];
                                            string packid = g.packId.ToString();
                                            // The scan does not stop at the first match. If the
                                            // server returns the same packId twice, the last entry
                                            // decides the cost price.
                                            for (int n = 0; n < MainForm._CommonData.CostPrice_Result_List.Count; n++)
                                            {
                                                if (MainForm._CommonData.CostPrice_Result_List[n] != null && !string.IsNullOrEmpty(MainForm._CommonData.CostPrice_Result_List[n].packId) && MainForm._CommonData.CostPrice_Result_List[n].packId.Equals(packid))
                                                {
                                                    double price = MainForm._CommonData.CostPrice_Result_List[n].price;
                                                    double amount = MainForm._CommonData.CostPrice_Result_List[n].amount;
                                                    if (amount != 0)
                                                    {
                                                        // The quotient is rounded to two decimals: price
                                                        // 1500 and amount 120 give 12.5. An amount of 0
                                                        // gives a cost price of 0 instead of dividing.
                                                        MainForm._CommonData._GoodsListResult.payload.rows[m].costprice = Convert.ToDouble((price / amount).ToString("N2"));
                                                    }
                                                    else
                                                    {
                                                        MainForm._CommonData._GoodsListResult.payload.rows[m].costprice = 0;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        CALNOBEXException.WriteException(ex);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                    if (MainForm._MainWindow._AlarmEventHandler != null)
                        MainForm._MainWindow._AlarmEventHandler();
                };
                AsyncCallback synCallback = new AsyncCallback((asyResult) =>
                {
                    try
                    {
                        this.BeginInvoke(resultFunction, new object[] { asyResult });
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                });
                _HessianProxy.BeginInvoke(cmd, synCallback, null);
                #endregion
            }
            else
            {
                if(MainForm._MainWindow._AlarmEventHandler != null)
                    MainForm._MainWindow._AlarmEventHandler();
            }
        }
        #endregion

        //轮询获取最大成交时间
        public void GetMaxDealTime()
        {
            #region 异步发送
            // Polled from outside. It asks the server for the user's latest deal time and
            // refreshes all data only when that time is newer than the one seen so far.
            HessianService.entity.HessianCommand cmd = new HessianService.entity.HessianCommand();
            cmd.command = HessianRequestComand.GetDealTime;
            cmd.commandJson = DESCryp.Encrypt(MainForm._CommonData._LoginResult.payload.userName, DESCryp.key);
            HessianProxyAsync _HessianProxy = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
            Action<IAsyncResult> resultFunction = (asyresult) =>
            {
                try
                {
                    #region 得到回调结果
                    //接受返回值列表
                    HessianService.entity.HessianResult result = _HessianProxy.EndInvoke(asyresult);
                    HessianHelper.DecryptHessianResult(ref result);
                    if (result != null)
                    {
                        if (result.result == "000000")
                        {
                            // The body is read as a date-time string. Text that cannot be parsed
                            // throws and is logged, and no refresh happens.
                            DateTime time = Convert.ToDateTime(result.body);
                            // Strictly newer times only. If MaxDealTime is 10:00, a server time of
                            // 10:05 triggers a refresh and 10:00 does not.
                            if (time.CompareTo(MainForm._CommonData.MaxDealTime) > 0)
                            {
                                // MaxDealTime is updated before the refresh starts, so a second
                                // poll arriving meanwhile with the same time does not start
                                // another chain.
                                MainForm._CommonData.MaxDealTime = time;
                                this.InitMyData();
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
            };
            AsyncCallback synCallback = new AsyncCallback((asyResult) =>
            {
                try
                {
                    this.BeginInvoke(resultFunction, new object[] { asyResult });
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
            });
            _HessianProxy.BeginInvoke(cmd, synCallback, null);
            #endregion
        }

        //加入一些必要的初始化
        public void On_Shown()
        {
            try
            {
                //让事件加载
                this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
                // The tree is created disabled, so it cannot be used before login data exists. It
                // is enabled here once the caller shows the panel.
                this.treeView1.Enabled = true;
                comboBox1.Items.Add(MainForm._CommonData._LoginResult.payload.userName);
                // Setting index 0 raises comboBox1_SelectedIndexChanged. That loads the first
                // account's data and resets the views.
                comboBox1.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            try
            {
                // GetProcessesByName expects a process name without its extension. The name comes
                // from the TDXWFileName app setting.
                Process[] myproc = Process.GetProcessesByName(ConfigurationManager.AppSettings["TDXWFileName"]);
                if (myproc.Length == 0)
                {
                    string filename = Program.StartupPath + ConfigurationManager.AppSettings["TDXWPath"];
                    // No running copy is found, so the configured program is started from under
                    // the startup folder, with a working directory below it.
                    Process.Start(new ProcessStartInfo() { FileName = filename, WorkingDirectory = Program.StartupPath + "\\dz_jmj" });
                }
                else
                {
                    // A running copy is found, so its main window is shown and restored. Only the
                    // first matching process is used.
                    TradingSysUI.MainForm.ShowWindow(myproc[0].MainWindowHandle, ShowWindowCommand.SW_SHOWNORMAL);
                    TradingSysUI.MainForm.ShowWindow(myproc[0].MainWindowHandle, ShowWindowCommand.SW_RESTORE);
                }
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // A manual refresh runs the same request chain as an account switch, but the open
            // views are left as they are.
            this.InitMyData();
        }

        private void 添加账户ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Login dialog opened with "1". Its nJudge field is checked afterwards.
                LoginForm login1 = new LoginForm("1");
                login1.ShowDialog();
                if (login1.nJudge == 1)
                {
                    // Reads the user name from _LoginResult after the dialog. Selecting the new
                    // last entry raises SelectedIndexChanged, which reads list_LoginResult at that
                    // index, so the two lists must have the same length and order.
                    comboBox1.Items.Add(MainForm._CommonData._LoginResult.payload.userName);
                    comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
                }
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        private void 退出当前账户ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The last remaining account cannot be removed this way, so the combo box and
                // list_LoginResult never become empty here.
                if (comboBox1.Items.Count == 1)
                {
                    MessageBox.Show("此账户为目前唯一账户，不允许用此方式退出");
                }
                else
                {
                    if (MessageBox.Show("您确定要退出此账户吗？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        int index = comboBox1.SelectedIndex;
                        // The entry is removed at the same index from the combo box and from
                        // list_LoginResult, which keeps the two lined up by position.
                        comboBox1.Items.RemoveAt(index);
                        MainForm._CommonData.list_LoginResult.RemoveAt(index);
                        // The selection goes back to the first account, which refreshes data and
                        // views for it.
                        comboBox1.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The combo box index is used directly as an index into list_LoginResult. A
                // SelectedIndex of -1 throws and is logged.
                MainForm._CommonData._LoginResult = MainForm._CommonData.list_LoginResult[comboBox1.SelectedIndex];
                // Data loading starts before the views are reset. Both use the _LoginResult just
                // switched to.
                this.InitMyData();
                this.ResetUser();
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        private void ResetUser()
        {
            // The cached views are removed from panel2 and disposed, so every view is rebuilt for
            // the new account.
            this.panel2.Controls.Clear();
            foreach (UserControl uc in AllWin.Values) uc.Dispose();
            AllWin.Clear();
            CurrentCtrl = null;
            // Clearing the selection first makes sure that selecting the first node again raises
            // AfterSelect.
            this.treeView1.SelectedNode = null;
            this.radioButton1.Checked = false;
            // Unchecking and then checking guarantees a CheckedChanged with Checked true. That
            // selects the first tree node, and the trade view is built again.
            this.radioButton1.Checked = true;
        }

        private void TradePanel_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, so it does not read Global._SysProperty or build nodes at
            // design time.
            if (!this.DesignMode)
            {
                TreeNode a1 = new TreeNode("买/卖", 1, 1);
                TreeNode a2 = new TreeNode("撤单", 2, 2);
                TreeNode a34 = new TreeNode("申请提货");
                TreeNode a341 = new TreeNode("提货列表");
                TreeNode a342 = new TreeNode("已完成提货");
                TreeNode a3 = new TreeNode("提货", 3, 3, new TreeNode[] { a34, a341, a342 });

                TreeNode a411 = new TreeNode("资金持仓");
                TreeNode a412 = new TreeNode("今日成交");
                TreeNode a413 = new TreeNode("今日委托");
                TreeNode a414 = new TreeNode("今日流水");
                TreeNode a41 = new TreeNode("实时数据查询", 5, 5, new TreeNode[] { a411, a412, a413, a414 });

                TreeNode a4211 = new TreeNode("历史成交");
                TreeNode a4212 = new TreeNode("历史委托");
                TreeNode a4213 = new TreeNode("历史流水");
                TreeNode a421 = new TreeNode("历史数据查询", 10, 10, new TreeNode[] { a4211, a4212, a4213 });

                TreeNode a51 = new TreeNode("认购申请");
                TreeNode a511 = new TreeNode("认购结果查询");
                TreeNode a5 = new TreeNode("认购", 6, 6, new TreeNode[] { a51, a511 });

                TreeNode a61 = new TreeNode("入库申请");
                TreeNode a611 = new TreeNode("入库结果查询");
                TreeNode a6 = new TreeNode("入库", 6, 6, new TreeNode[] { a61, a611 });

                TreeNode a7 = new TreeNode("讨论区", 0, 0);
                TreeNode a71 = new TreeNode("修改用户信息", 7, 7);
                TreeNode a81 = new TreeNode("修改密码", 8, 8);
                TreeNode a911 = new TreeNode("签署交易协议");
                TreeNode a912 = new TreeNode("业务申请结果查询");

                TreeNode a913 = new TreeNode("修改邮箱/经纪会员");
                TreeNode a91 = new TreeNode("系统功能", 9, 9, new TreeNode[] { a911, a913, a912 });
                // Each Tag is a full type name that CreateWin instantiates. Nodes left without a
                // Tag act only as groups.
                a1.Tag = "TradingSysUI.View.TradeWin.TradeCtrl";
                a2.Tag = "TradingSysUI.View.OrderWin.CancelOrderCtrl";
                
                a34.Tag = "TradingSysUI.View.TiHuoWin.AddTiHuo";
                a341.Tag = "TradingSysUI.View.TiHuoWin.TiHuoList";
                a342.Tag = "TradingSysUI.View.TiHuoWin.TiHuoFinishList";
                // The empty Tag makes the 提货 parent a group node that treeView1_AfterSelect
                // ignores.
                a3.Tag = "";
                
                a411.Tag = "TradingSysUI.View.ChiCangWin.ChiCangCtrl";
                a412.Tag = "TradingSysUI.View.DealWin.TodayDealCtrl";
                a413.Tag = "TradingSysUI.View.OrderWin.TodaylOrderCtrl";
                a414.Tag = "TradingSysUI.View.MoneyWin.TodayMoneyCtrl";
                a4211.Tag = "TradingSysUI.View.DealWin.HistoryDealCtrl";
                a4212.Tag = "TradingSysUI.View.OrderWin.HistoryOrderCtrl";
                a4213.Tag = "TradingSysUI.View.MoneyWin.HistoryMoneyCtrl";
                a51.Tag = "TradingSysUI.View.SubscribeWin.Sub_ActiveListCtrl_Tea";
                a511.Tag = "TradingSysUI.View.SubscribeWin.Sub_ActiveList_Apply_BuyCtrl_Tea";
                a61.Tag = "TradingSysUI.View.ruku.StoreApplyList";
                a611.Tag = "TradingSysUI.View.ruku.StoreResultList";
                a7.ImageIndex = 14;
                a7.Tag = "TradingSysUI.View.BBS.BBS_MainPage";
                a71.Tag = "TradingSysUI.View.SystemWin.userinfo.ModifyUserInfo";
                a81.Tag = "TradingSysUI.View.SystemWin.userinfo.ModifyPassword";
                a911.Tag = "TradingSysUI.View.ProtocolWin.ProtocolListCtrl";
                a912.Tag = "TradingSysUI.View.SystemWin.ApplyBusinessCtrl";
                a913.Tag = "TradingSysUI.View.SystemWin.ApplyBusinessAddCtrl";

                // This order sets the indices used by radioButton1_CheckedChanged: a1 is 0, a2 is
                // 1, a3 is 2 and a41 is 3. Only nodes listed here appear in the tree.
                this.treeView1.Nodes.AddRange(new TreeNode[] { a1, a2,a3, a41,a421,a5, a6, a71, a81, a91 });
                #region 根据系统配置设置提货节点
                // The 提货 views are switched per SysType after the nodes are added. This works
                // because Tags are read only when a node is selected. A SysType other than "mc" or
                // "yu" keeps the default namespace.
                if (Global._SysProperty.SysType.Equals("mc"))
                {
                    a34.Tag = "TradingSysUI.View.TiHuoWin_CY.AddTiHuo";
                    a341.Tag = "TradingSysUI.View.TiHuoWin_CY.TiHuoList";
                    a342.Tag = "TradingSysUI.View.TiHuoWin_CY.TiHuoFinishList";
                }
                else if (Global._SysProperty.SysType.Equals("yu"))
                {
                    a34.Tag = "TradingSysUI.View.TiHuoWin_YZ.AddTiHuo";
                    a341.Tag = "TradingSysUI.View.TiHuoWin_YZ.TiHuoList";
                    a342.Tag = "TradingSysUI.View.TiHuoWin_YZ.TiHuoFinishList";
                }
                else
                {
                    a34.Tag = "TradingSysUI.View.TiHuoWin.AddTiHuo";
                    a341.Tag = "TradingSysUI.View.TiHuoWin.TiHuoList";
                    a342.Tag = "TradingSysUI.View.TiHuoWin.TiHuoFinishList";
                }
                #endregion
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the main window above others while the box is checked.
            MainForm._MainWindow.TopMost = this.checkBox1.Checked;
        }
        #endregion

        /// <summary>
        /// Disposes only the designer container (image list and tooltip). Views in panel2 are child
        /// controls and go through normal control disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. splitContainer2 starts with the lock panel (Panel1) collapsed, and the
        /// tree starts disabled. The four radio buttons carry the same type names as the matching
        /// tree nodes, and treeView1_AfterSelect relies on that to sync them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TradePanel));
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.锁屏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.多账户ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.添加账户ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出当前账户ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.panel3);
            this.splitContainer2.Panel1.Resize += new System.EventHandler(this.splitContainer2_Panel1_Resize);
            this.splitContainer2.Panel1Collapsed = true;
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Size = new System.Drawing.Size(1059, 293);
            this.splitContainer2.SplitterDistance = 380;
            this.splitContainer2.SplitterWidth = 3;
            this.splitContainer2.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.button2);
            this.panel3.Controls.Add(this.textBox1);
            this.panel3.Controls.Add(this.label1);
            this.panel3.ForeColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(-186, 31);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(217, 98);
            this.panel3.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(82, 35);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(0, 12);
            this.label9.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 35);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = "当前用户名:";
            // 
            // button2
            // 
            this.button2.AutoSize = true;
            this.button2.Location = new System.Drawing.Point(79, 74);
            this.button2.Margin = new System.Windows.Forms.Padding(2);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(56, 22);
            this.button2.TabIndex = 2;
            this.button2.Text = "确定";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(12, 50);
            this.textBox1.Margin = new System.Windows.Forms.Padding(2);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(184, 21);
            this.textBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 11);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "交易系统已经锁定，请输入密码解锁";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(1059, 293);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.FromArgb(116, 37, 42);
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Enabled = false;
            this.treeView1.Font = new System.Drawing.Font("宋体", 11F);
            this.treeView1.ForeColor = System.Drawing.Color.White;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Indent = 27;
            this.treeView1.ItemHeight = 24;
            this.treeView1.LineColor = System.Drawing.Color.White;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Margin = new System.Windows.Forms.Padding(2);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(196, 289);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "通用-1.gif");
            this.imageList1.Images.SetKeyName(1, "买卖.gif");
            this.imageList1.Images.SetKeyName(2, "撤单.gif");
            this.imageList1.Images.SetKeyName(3, "提货.gif");
            this.imageList1.Images.SetKeyName(4, "出入金.gif");
            this.imageList1.Images.SetKeyName(5, "查询.gif");
            this.imageList1.Images.SetKeyName(6, "认购.gif");
            this.imageList1.Images.SetKeyName(7, "用户信息.gif");
            this.imageList1.Images.SetKeyName(8, "密码修改.gif");
            this.imageList1.Images.SetKeyName(9, "系统功能.gif");
            this.imageList1.Images.SetKeyName(10, "历史查询.png");
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 29);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(852, 260);
            this.panel2.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.flowLayoutPanel2);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(852, 29);
            this.panel1.TabIndex = 0;
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(441, 8);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(0, 12);
            this.label10.TabIndex = 2;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.checkBox1);
            this.flowLayoutPanel2.Controls.Add(this.menuStrip1);
            this.flowLayoutPanel2.Controls.Add(this.comboBox1);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(533, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(317, 27);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(1, 6);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(1, 6, 1, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(48, 16);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "置顶";
            this.toolTip1.SetToolTip(this.checkBox1, "窗口置顶");
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(6, 2, 0, 2);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.锁屏ToolStripMenuItem,
            this.多账户ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(53, 3);
            this.menuStrip1.Margin = new System.Windows.Forms.Padding(3);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.menuStrip1.Size = new System.Drawing.Size(144, 22);
            this.menuStrip1.TabIndex = 2;
            // 
            // 锁屏ToolStripMenuItem
            // 
            this.锁屏ToolStripMenuItem.Font = new System.Drawing.Font("宋体", 9F);
            this.锁屏ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("锁屏ToolStripMenuItem.Image")));
            this.锁屏ToolStripMenuItem.Name = "锁屏ToolStripMenuItem";
            this.锁屏ToolStripMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.锁屏ToolStripMenuItem.ShowShortcutKeys = false;
            this.锁屏ToolStripMenuItem.Size = new System.Drawing.Size(53, 22);
            this.锁屏ToolStripMenuItem.Text = "锁屏";
            this.锁屏ToolStripMenuItem.Click += new System.EventHandler(this.锁屏ToolStripMenuItem_Click);
            // 
            // 多账户ToolStripMenuItem
            // 
            this.多账户ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.多账户ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加账户ToolStripMenuItem,
            this.退出当前账户ToolStripMenuItem});
            this.多账户ToolStripMenuItem.Font = new System.Drawing.Font("宋体", 9F);
            this.多账户ToolStripMenuItem.Name = "多账户ToolStripMenuItem";
            this.多账户ToolStripMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.多账户ToolStripMenuItem.ShowShortcutKeys = false;
            this.多账户ToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
            this.多账户ToolStripMenuItem.Text = "交易帐户切换";
            // 
            // 添加账户ToolStripMenuItem
            // 
            this.添加账户ToolStripMenuItem.Font = new System.Drawing.Font("宋体", 9F);
            this.添加账户ToolStripMenuItem.Name = "添加账户ToolStripMenuItem";
            this.添加账户ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.添加账户ToolStripMenuItem.Text = "添加其他交易帐户";
            this.添加账户ToolStripMenuItem.Click += new System.EventHandler(this.添加账户ToolStripMenuItem_Click);
            // 
            // 退出当前账户ToolStripMenuItem
            // 
            this.退出当前账户ToolStripMenuItem.Font = new System.Drawing.Font("宋体", 9F);
            this.退出当前账户ToolStripMenuItem.Name = "退出当前账户ToolStripMenuItem";
            this.退出当前账户ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.退出当前账户ToolStripMenuItem.Text = "退出当前交易帐户";
            this.退出当前账户ToolStripMenuItem.Click += new System.EventHandler(this.退出当前账户ToolStripMenuItem_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(201, 4);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(106, 20);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.radioButton1);
            this.flowLayoutPanel1.Controls.Add(this.radioButton2);
            this.flowLayoutPanel1.Controls.Add(this.radioButton3);
            this.flowLayoutPanel1.Controls.Add(this.radioButton4);
            this.flowLayoutPanel1.Controls.Add(this.button5);
            this.flowLayoutPanel1.Controls.Add(this.button6);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(415, 27);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // radioButton1
            // 
            this.radioButton1.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton1.AutoSize = true;
            this.radioButton1.Image = ((System.Drawing.Image)(resources.GetObject("radioButton1.Image")));
            this.radioButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton1.Location = new System.Drawing.Point(4, 4);
            this.radioButton1.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(61, 22);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Tag = "TradingSysUI.View.TradeWin.TradeCtrl";
            this.radioButton1.Text = "买/卖";
            this.radioButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Image = ((System.Drawing.Image)(resources.GetObject("radioButton2.Image")));
            this.radioButton2.Location = new System.Drawing.Point(73, 4);
            this.radioButton2.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(55, 22);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Tag = "TradingSysUI.View.OrderWin.CancelOrderCtrl";
            this.radioButton2.Text = "撤单";
            this.radioButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton3.AutoSize = true;
            this.radioButton3.Image = ((System.Drawing.Image)(resources.GetObject("radioButton3.Image")));
            this.radioButton3.Location = new System.Drawing.Point(136, 4);
            this.radioButton3.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(55, 22);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Tag = "TradingSysUI.View.DealWin.TodayDealCtrl";
            this.radioButton3.Text = "成交";
            this.radioButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton4.AutoSize = true;
            this.radioButton4.Image = ((System.Drawing.Image)(resources.GetObject("radioButton4.Image")));
            this.radioButton4.Location = new System.Drawing.Point(199, 4);
            this.radioButton4.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(79, 22);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.TabStop = true;
            this.radioButton4.Tag = "TradingSysUI.View.ChiCangWin.ChiCangCtrl";
            this.radioButton4.Text = "资金持仓";
            this.radioButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // button5
            // 
            this.button5.AutoSize = true;
            this.button5.Image = ((System.Drawing.Image)(resources.GetObject("button5.Image")));
            this.button5.Location = new System.Drawing.Point(286, 4);
            this.button5.Margin = new System.Windows.Forms.Padding(4);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(55, 22);
            this.button5.TabIndex = 4;
            this.button5.Text = "行情";
            this.button5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.AutoSize = true;
            this.button6.Image = ((System.Drawing.Image)(resources.GetObject("button6.Image")));
            this.button6.Location = new System.Drawing.Point(349, 4);
            this.button6.Margin = new System.Windows.Forms.Padding(4);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(55, 22);
            this.button6.TabIndex = 5;
            this.button6.Text = "刷新";
            this.button6.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // TradePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TradePanel";
            this.Size = new System.Drawing.Size(1059, 293);
            this.Load += new System.EventHandler(this.TradePanel_Load);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
