/*
 * Lets the user request a number of signs for one activity. On load it asks the server for the
 * activity list and picks the row whose id matches the aId in the FindDrawResult_Send given to the
 * constructor. It sets the spinner's upper bound from that row; the confirm button stays disabled
 * until then. Confirming sends aId, userName and the chosen count as a CreateSign command, and the
 * form closes with DialogResult.OK on success. Both calls DES-encrypt the command JSON, send it
 * through a HessianProxyAsync background call and handle the reply back on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TradingSysUI.Helper;
using Newtonsoft.Json;
using TradingSysUI.Model;
using com.valtetix.csClientService.entity;
using AppException;

namespace TradingSysUI.View.ruku
{
    /// <summary>
    /// 入库申请: 选择申请签数(1..活动的可申请总签数)并提交 CreateSign。
    /// </summary>
    public class CreateSignWin : Form
    {
        /// <summary>
        /// Only aId and userName are read from it; aId selects the activity row, and both are sent
        /// with the request.
        /// </summary>
        private FindDrawResult_Send _send;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label lblName;
        private Label lblMax;
        private NumericUpDown numericUpDown1;
        private Button button1;
        private Button button2;
        private IContainer components = null;

        public CreateSignWin(FindDrawResult_Send send)
        {
            InitializeComponent();
            this._send = send;
        }

        //加载活动信息
        private void CreateSignWin_Load(object sender, EventArgs e)
        {
            try
            {
                //设置查询参数
                FindSortitionApplyList_Send send = new FindSortitionApplyList_Send();
                send.page = "1";
                // Only one page of up to 1000 activities is fetched; an activity beyond it is
                // reported as not found.
                send.rows = "1000";
                HessianCommand _HessianCommand = new HessianCommand();
                _HessianCommand.command = HessianRequestComand.FindSortitionApplyList;
                _HessianCommand.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);
                HessianProxyAsync _HessianProxyAsync = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                //回调函数
                Action<IAsyncResult> resultFunction = delegate(IAsyncResult asyresult)
                {
                    try
                    {
                        //获取结果
                        HessianResult hessianResult = _HessianProxyAsync.EndInvoke(asyresult);
                        HessianHelper.DecryptHessianResult(ref hessianResult);
                        if (hessianResult != null)
                        {
                            // Code "000000" marks a reply the server handled, and any other code
                            // shows its msg; the body then carries its own success flag and
                            // payload.
                            if (hessianResult.result == "000000")
                            {
                                MyHessianResult result = JsonConvert.DeserializeObject<MyHessianResult>(hessianResult.body);
                                if (result.success)
                                {
                                    FindSortitionApplyList_Result1 result1 = JsonConvert.DeserializeObject<FindSortitionApplyList_Result1>(result.payload.ToString());
                                    FindSortitionApplyList_Result row = null;
                                    if (result1 != null && result1.rows != null)
                                    {
                                        // Matching is by exact id equality; a list without this
                                        // activity leaves the not-found text showing and the
                                        // button disabled.
                                        row = result1.rows.Find(r => r.id == this._send.aId);
                                    }
                                    if (row == null)
                                    {
                                        this.lblName.Text = "未找到该活动";
                                        return;
                                    }
                                    this.lblName.Text = row.name;
                                    this.lblMax.Text = row._personSignNum.ToString();
                                    // A count below 1 leaves the spinner at its designer range of
                                    // 1 to 1 with the button disabled, so nothing can be
                                    // submitted.
                                    if (row._personSignNum >= 1)
                                    {
                                        this.numericUpDown1.Maximum = row._personSignNum;
                                        this.button1.Enabled = true;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(result.message);
                                }
                            }
                            else
                            {
                                MessageBox.Show(hessianResult.msg);
                            }
                        }
                        else
                        {
                            MessageBox.Show("获取数据失败");
                        }
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                };
                //异步操作
                AsyncCallback asyResultFunction = delegate(IAsyncResult asyResult)
                {
                    try
                    {
                        // The reply arrives on a worker thread, and Control.BeginInvoke moves the
                        // handling onto the UI thread, where labels and the spinner may be
                        // touched. If the form's handle is gone by then, the call throws and the
                        // error is only logged.
                        this.BeginInvoke(resultFunction, new object[] { asyResult });
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                };
                // Returns at once: Load finishes while the list is still pending, and the labels
                // keep their loading texts until the reply is handled.
                _HessianProxyAsync.BeginInvoke(_HessianCommand, asyResultFunction, null);
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        //确定
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled first so that Enter or a second click cannot send another request while
                // one is pending; each failure path below turns it back on.
                this.button1.Enabled = false;
                //设置申请参数
                var send = new
                {
                    aId = this._send.aId,
                    userName = this._send.userName,
                    signNum = Convert.ToInt32(this.numericUpDown1.Value).ToString()
                };
                // The anonymous object serialises to the three fields aId, userName and signNum;
                // the count goes as a whole-number string, e.g. "3".
                HessianCommand _HessianCommand = new HessianCommand();
                _HessianCommand.command = HessianRequestComand.CreateSign;
                _HessianCommand.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);
                HessianProxyAsync _HessianProxyAsync = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                //回调函数
                Action<IAsyncResult> resultFunction = delegate(IAsyncResult asyresult)
                {
                    try
                    {
                        //获取结果
                        HessianResult hessianResult = _HessianProxyAsync.EndInvoke(asyresult);
                        HessianHelper.DecryptHessianResult(ref hessianResult);
                        if (hessianResult != null)
                        {
                            if (hessianResult.result == "000000")
                            {
                                MyHessianResult result = JsonConvert.DeserializeObject<MyHessianResult>(hessianResult.body);
                                if (result.success)
                                {
                                    MessageBox.Show(string.IsNullOrEmpty(result.message) ? "申请成功" : result.message);
                                    this.DialogResult = DialogResult.OK;
                                    this.Close();
                                    // Returning here skips the re-enable at the end, since the
                                    // form is closing.
                                    return;
                                }
                                else
                                {
                                    MessageBox.Show(string.IsNullOrEmpty(result.message) ? "申请失败" : result.message);
                                }
                            }
                            else
                            {
                                MessageBox.Show(hessianResult.msg);
                            }
                        }
                        else
                        {
                            MessageBox.Show("申请失败");
                        }
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                    // Reached after every failure path, including an exception while handling the
                    // reply, so the user can try again.
                    this.button1.Enabled = true;
                };
                //异步操作
                AsyncCallback asyResultFunction = delegate(IAsyncResult asyResult)
                {
                    try
                    {
                        this.BeginInvoke(resultFunction, new object[] { asyResult });
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                };
                _HessianProxyAsync.BeginInvoke(_HessianCommand, asyResultFunction, null);
            }
            catch (Exception ex)
            {
                // A failure before the request goes out also turns the button back on.
                this.button1.Enabled = true;
                CALNOBEXException.WriteException(ex);
            }
        }

        //取消
        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spinner starts at 1 with a range of 1 to 1, and the confirm button starts disabled
        /// until Load widens the range. Through AcceptButton and CancelButton, Enter triggers
        /// confirm and Esc triggers cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.lblName = new Label();
            this.lblMax = new Label();
            this.numericUpDown1 = new NumericUpDown();
            this.button1 = new Button();
            this.button2 = new Button();
            ((ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(24, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "活动名称：";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(104, 24);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(250, 12);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "正在加载...";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(24, 54);
            this.label2.Name = "label2";
            this.label2.Size = new Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "可申请签数：";
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.ForeColor = Color.Red;
            this.lblMax.Location = new Point(104, 54);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new Size(11, 12);
            this.lblMax.TabIndex = 3;
            this.lblMax.Text = "-";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(24, 86);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "申请签数：";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new Point(104, 82);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(100, 21);
            this.numericUpDown1.TabIndex = 5;
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new Point(96, 128);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(200, 128);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // CreateSignWin
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(372, 172);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateSignWin";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "入库申请";
            this.Load += new EventHandler(this.CreateSignWin_Load);
            ((ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
