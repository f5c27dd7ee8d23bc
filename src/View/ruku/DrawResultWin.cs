/*
 * Shows the logged-in user's draw results for one activity in a read-only grid. Load sends a
 * FindDrawResult command with the activity id from the constructor and the user name from the
 * login result. It follows the same pattern as CreateSignWin: encrypted JSON, a background call
 * and a callback on the UI thread. It then binds the returned list to the grid and writes either a
 * count or a failure text into the bottom label.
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
    /// 摇号结果查询: 列出当前用户在某次入库活动中的签号、结果和可入库数量。
    /// </summary>
    public class DrawResultWin : Form
    {
        private string _activityId;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn signNo;
        private DataGridViewTextBoxColumn status;
        private DataGridViewTextBoxColumn goodsNum;
        private Panel panel1;
        private Label lblInfo;
        private Button button1;
        private IContainer components = null;

        public DrawResultWin(string activityId)
        {
            // Columns come only from the designer: signNo, status and goodsNum, each filled by
            // DataPropertyName from the result property of that name.
            InitializeComponent();
            //关闭DataGridView的自动生成列
            dataGridView1.AutoGenerateColumns = false;
            this._activityId = activityId;
        }

        //查询摇号结果
        private void DrawResultWin_Load(object sender, EventArgs e)
        {
            try
            {
                //设置查询参数
                FindDrawResult_Send send = new FindDrawResult_Send();
                send.aId = this._activityId;
                // The user name is read from the login result; if there is no login payload, this
                // line throws and the error is logged without a request being sent.
                send.userName = MainForm._CommonData._LoginResult.payload.userName;
                HessianCommand _HessianCommand = new HessianCommand();
                _HessianCommand.command = HessianRequestComand.FindDrawResult;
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
                                    List<FindDrawResult_Result> rows = null;
                                    // A missing payload, or one that deserialises to null, becomes
                                    // an empty list, so the grid is cleared and the label shows
                                    // the no-results text.
                                    if (result.payload != null)
                                    {
                                        rows = JsonConvert.DeserializeObject<List<FindDrawResult_Result>>(result.payload.ToString());
                                    }
                                    if (rows == null)
                                    {
                                        rows = new List<FindDrawResult_Result>();
                                    }
                                    // The grid is unbound before the new list is set, so no rows
                                    // from an earlier binding remain.
                                    this.dataGridView1.DataSource = null;
                                    this.dataGridView1.DataSource = rows;
                                    // Three rows, for example, make the label read "共 3 签".
                                    this.lblInfo.Text = rows.Count == 0 ? "暂无摇号结果" : "共 " + rows.Count + " 签";
                                }
                                else
                                {
                                    // Each failure path replaces the querying text in the label
                                    // before a message box shows the reason.
                                    this.lblInfo.Text = "查询失败";
                                    MessageBox.Show(result.message);
                                }
                            }
                            else
                            {
                                this.lblInfo.Text = "查询失败";
                                MessageBox.Show(hessianResult.msg);
                            }
                        }
                        else
                        {
                            this.lblInfo.Text = "查询失败";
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
                        // Moves the reply handling from the worker thread onto the UI thread,
                        // where the grid and label may be touched.
                        this.BeginInvoke(resultFunction, new object[] { asyResult });
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                };
                // Returns at once, so the label keeps its querying text until the reply is
                // handled.
                _HessianProxyAsync.BeginInvoke(_HessianCommand, asyResultFunction, null);
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        //关闭
        private void button1_Click(object sender, EventArgs e)
        {
            // Esc closes the form the same way, since this button is the CancelButton.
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
        /// The grid fills the space above the 36-pixel bottom panel. It is read-only, selects one
        /// full row at a time and offers no rows to add or delete.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.signNo = new DataGridViewTextBoxColumn();
            this.status = new DataGridViewTextBoxColumn();
            this.goodsNum = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.lblInfo = new Label();
            this.button1 = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = Color.White;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("宋体", 9F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView1.ColumnHeadersHeight = 24;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.signNo,
            this.status,
            this.goodsNum});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("宋体", 9F);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = cellStyle;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(2);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(464, 253);
            this.dataGridView1.TabIndex = 0;
            // 
            // signNo
            // 
            this.signNo.DataPropertyName = "signNo";
            this.signNo.HeaderText = "签号";
            this.signNo.Name = "signNo";
            this.signNo.ReadOnly = true;
            this.signNo.Width = 180;
            // 
            // status
            // 
            this.status.DataPropertyName = "status";
            this.status.HeaderText = "结果";
            this.status.Name = "status";
            this.status.ReadOnly = true;
            this.status.Width = 140;
            // 
            // goodsNum
            // 
            this.goodsNum.DataPropertyName = "goodsNum";
            this.goodsNum.HeaderText = "可入库数量";
            this.goodsNum.Name = "goodsNum";
            this.goodsNum.ReadOnly = true;
            this.goodsNum.Width = 120;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblInfo);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 253);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(464, 36);
            this.panel1.TabIndex = 1;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new Point(8, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(65, 12);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "正在查询...";
            // 
            // button1
            // 
            this.button1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button1.Location = new Point(380, 7);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "关闭";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // DrawResultWin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(464, 289);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DrawResultWin";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "摇号结果查询";
            this.Load += new EventHandler(this.DrawResultWin_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
