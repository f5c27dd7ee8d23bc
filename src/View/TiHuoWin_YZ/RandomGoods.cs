/*
 * Runs a pick-up draw for the order passed in. The user enters how many items to take per size.
 * Each change is kept in a dictionary keyed by the control's size tag. The draw button checks that
 * those counts add up to the order's quantity, then sends them as an encrypted Hessian command.
 * The reply is handled back on the UI thread, where the drawn items fill the grid and the optional
 * callback receives the raw payload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TradingSysUI.Model;
using TradingSysUI.Helper;
using com.valtetix.csClientService.entity;
using Newtonsoft.Json;
using AppException;
using TradingSysUI.definition;

namespace TradingSysUI.View.TiHuoWin_YZ
{
    public partial class RandomGoods : Form
    {
        private PickUpView_Result _pickUpResult;
        /// <summary>
        /// Maps a size tag such as "52" to its requested count; only counts above zero are stored,
        /// so an untouched size has no entry.
        /// </summary>
        private Dictionary<string, int> _typeNumber = new Dictionary<string, int>();
        /// <summary>
        /// Optional hook that receives the payload JSON after a successful draw; when it is set,
        /// the form closes itself after calling it.
        /// </summary>
        private Action<string> _run;

        public RandomGoods(PickUpView_Result pickUpResult)
        {
            InitializeComponent();
            // Turned off so the grid shows only the four designed columns, which bind by
            // DataPropertyName, rather than adding one column per result property.
            this.dataGridView1.AutoGenerateColumns = false;
            if (pickUpResult != null)
            {
                this._pickUpResult = pickUpResult;
                this.lblPackName.Text = this._pickUpResult.pg.packName;
                this.lblApplyNumber.Text = this._pickUpResult.pg.packNumber;
            }
        }

        /// <summary>
        /// Runs the main constructor first, so labels and the grid are set up before the callback
        /// is stored.
        /// </summary>
        public RandomGoods(PickUpView_Result pickUpResult, Action<string> action)
            : this(pickUpResult)
        {
            this._run = action;
        }
        private void button3_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("您确定要退出？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Sets DialogResult before closing, so a caller using ShowDialog sees Yes after a
                // confirmed exit.
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
        }

        private void nudSize_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown nud = sender as NumericUpDown;
            if (nud!=null)
            {
                // All size controls share this handler and tell themselves apart by Tag; the
                // Maximum of 1000000 keeps the count inside int range.
                string type = nud.Tag.ToString();
                int num = Convert.ToInt32(nud.Value);
                // Removing first and then re-adding only positive counts keeps one entry per size
                // and drops any size set back to zero.
                this._typeNumber.Remove(type);
                if (num>0)
                    this._typeNumber.Add(type, num);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int resultCount = 0;
            StringBuilder sb = new StringBuilder();
            foreach (var item in this._typeNumber)
            {
                resultCount += item.Value;
                // Each pair gets a leading semicolon; the Substring(1) below removes the first
                // one. For example, entries 52→2 and 55→1 give ";52,2;55,1", which becomes
                // "52,2;55,1" with a total of 3.
                sb.AppendFormat(";{0},{1}", item.Key, item.Value);
            }

            // The draw only proceeds when the chosen counts sum exactly to the order's quantity.
            // If that quantity is 0 and nothing is chosen, the sums match, and the empty builder
            // leads to the "choose sizes" message instead.
            if (Convert.ToInt32(this._pickUpResult.pg.packNumber) != resultCount)
            {
                MessageBox.Show("选择数量不等于提货数量！");
            }
            else
            {
                try
                {
                    if (sb.Length > 0)
                    {
                        PickupDrawnum_Send pds = new PickupDrawnum_Send()
                        {
                            username = MainForm._CommonData._LoginResult.payload.userName,
                            pickupId = this._pickUpResult.pg.id,
                            drawnQuery = sb.ToString().Substring(1)
                        };
                        HessianCommand cmd = new HessianCommand();
                        cmd.command = HessianRequestComand.PickupDrawnum;
                        cmd.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(pds), DESCryp.key);
                        HessianProxyAsync _HessianProxyAsync = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                        Action<IAsyncResult> resultFunction = new Action<IAsyncResult>(asyresult =>
                        {
                            try
                            {
                                // Re-enabled before the reply is examined, so any failure path
                                // leaves the button usable; it is disabled again only after a
                                // successful draw.
                                this.button1.Enabled = true;
                                HessianResult result = _HessianProxyAsync.EndInvoke(asyresult);
                                HessianHelper.DecryptHessianResult(ref result);
                                if (result != null)
                                {
                                    // Only the status code "000000" counts as a transport success;
                                    // any other code shows the server's msg text.
                                    if (result.result == "000000")
                                    {
                                        MyHessianResult myResult = JsonConvert.DeserializeObject<MyHessianResult>(result.body);
                                        if (myResult.success)
                                        {
                                            List<PickupDrawnum_Result> list = JsonConvert.DeserializeObject<List<PickupDrawnum_Result>>(myResult.payload.ToString());
                                            this.dataGridView1.DataSource = new BindingCollection<PickupDrawnum_Result>(list);
                                            this.button1.Enabled = false;
                                            if (this._run != null)
                                            {
                                                this._run(myResult.payload.ToString());
                                                this.Close();
                                            }
                                        }
                                        // Shown whenever the status code is "000000", whether or
                                        // not myResult.success is set.
                                        MessageBox.Show(myResult.message);
                                    }
                                    else
                                    {
                                        MessageBox.Show(result.msg);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("获取信息失败");
                                }
                            }
                            catch (Exception ex)
                            {
                                CALNOBEXException.WriteException(ex);
                            }
                        });
                        AsyncCallback callback = new AsyncCallback(asyResult =>
                        {
                            try
                            {
                                // The async callback runs off the UI thread, so the result
                                // handling is marshalled onto the form's thread before it touches
                                // controls.
                                this.BeginInvoke(resultFunction, asyResult);
                            }
                            catch (Exception ex)
                            {
                                CALNOBEXException.WriteException(ex);
                            }
                        });

                        // The draw button is off while the request is out, so one click sends one draw.
                        this.button1.Enabled = false;
                        _HessianProxyAsync.BeginInvoke(cmd, callback, null);
                    }
                    else
                        MessageBox.Show("请选择货物口径！");
                }
                catch (Exception ex)
                {
                    CALNOBEXException.WriteException(ex);
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Opens the fixed address with the system's default handler.
            System.Diagnostics.Process.Start("http://portal.example/hty.aspx?bh=10001");
        }

    }
}
