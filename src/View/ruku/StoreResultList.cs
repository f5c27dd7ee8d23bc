/*
 * Shows a paged list of draw results and opens a result window for a chosen row. The query flow
 * matches the apply list: PageImpl lets GridPageCtrl update the page model, then button1_Click
 * sends an encrypted FindSortitionResultList request through an async proxy and binds the reply on
 * the UI thread. Request and reply reuse the apply-list send and result types. The row button
 * makes no server call; it passes the hidden id straight to DrawResultWin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TradingSysUI.CommonCtrl;
using TradingSysUI.Helper;
using Newtonsoft.Json;
using TradingSysUI.Model;
using com.valtetix.csClientService.entity;
using AppException;

namespace TradingSysUI.View.ruku
{
    public class StoreResultList : UserControl
    {
        //分页
        PageCtlModel _PageCtlModel;
        private GridPageCtrl gridPageCtrl1;
        private DataGridView dataGridView1;
        /// <summary>
        /// Hidden, non-resizable column bound to "id"; because it is first in the grid, CellClick
        /// reads it as Cells[0].
        /// </summary>
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn tradeNum;
        private DataGridViewTextBoxColumn signNum;
        private DataGridViewTextBoxColumn goodsNum;
        private DataGridViewTextBoxColumn personSignNum;
        /// <summary>
        /// Button column showing "结果查询", the text that CellClick checks.
        /// </summary>
        private DataGridViewButtonColumn Column2;
        private IContainer components = null;

        public StoreResultList()
        {
            // Must come before the next lines, which use the controls it creates.
            InitializeComponent();
            //关闭DataGridView的自动生成列
            dataGridView1.AutoGenerateColumns = false;
            //初始化分页控件
            _PageCtlModel = gridPageCtrl1._PageCtlModel;
            // Pager clicks and the initial Load both run PageImpl, so every query takes one path.
            gridPageCtrl1._BTClick += PageImpl;
            //查询数据（页面有窗口句柄之后，因为结果用 BeginInvoke 回到界面线程）
            this.Load += (s, e) => PageImpl("first", "");
        }

        //查询点击
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                //设置查询参数
                FindSortitionApplyList_Send send = new FindSortitionApplyList_Send();
                // pageNow and pageNum from the page model become string fields of the request.
                send.page = _PageCtlModel.pageNow.ToString();
                send.rows = _PageCtlModel.pageNum.ToString();
                HessianCommand _HessianCommand = new HessianCommand();
                // The request has the same shape as the apply list's, but the
                // FindSortitionResultList command selects the result list.
                _HessianCommand.command = HessianRequestComand.FindSortitionResultList;
                _HessianCommand.commandJson = DESCryp.Encrypt(JsonConvert.SerializeObject(send), DESCryp.key);
                HessianProxyAsync _HessianProxyAsync = new HessianProxyAsync(HessianHelper.GetHessianHelper().HessianProxySync);
                //回调函数
                Action<IAsyncResult> resultFunction = delegate(IAsyncResult asyresult)
                {
                    try
                    {
                        //获取结果
                        HessianResult hessianResult = _HessianProxyAsync.EndInvoke(asyresult);
                        // The reply is decrypted in place before the null check and the
                        // result-code test below.
                        HessianHelper.DecryptHessianResult(ref hessianResult);
                        if (hessianResult != null)
                        {
                            if (hessianResult.result == "000000")
                            {
                                MyHessianResult result = JsonConvert.DeserializeObject<MyHessianResult>(hessianResult.body);
                                if (result.success)
                                {
                                    FindSortitionApplyList_Result1 result1 = JsonConvert.DeserializeObject<FindSortitionApplyList_Result1>(result.payload.ToString());
                                    // Unbinding first and then binding the new rows replaces the
                                    // previous page's rows.
                                    this.dataGridView1.DataSource = null;
                                    this.dataGridView1.DataSource = result1.rows;

                                    // PageImpl passes this as the sender, so every paged query
                                    // updates the total and the page count.
                                    if (sender != null)
                                    {
                                        //设置分页
                                        this._PageCtlModel.totalItem = result1.total;
                                        // Rounds up: 21 items at 20 per page leave a remainder of
                                        // 1, so 21 / 20 + 1 = 2 pages; 20 items give exactly 1.
                                        if (this._PageCtlModel.totalItem % this._PageCtlModel.pageNum == 0)
                                        {
                                            this._PageCtlModel.pageSum = (this._PageCtlModel.totalItem / this._PageCtlModel.pageNum);
                                        }
                                        else
                                        {
                                            this._PageCtlModel.pageSum = (this._PageCtlModel.totalItem / this._PageCtlModel.pageNum) + 1;
                                        }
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
                        // Failures in EndInvoke, decryption or parsing are logged without a
                        // message box.
                        CALNOBEXException.WriteException(ex);
                    }
                };
                //异步操作
                AsyncCallback asyResultFunction = delegate(IAsyncResult asyResult)
                {
                    try
                    {
                        // Moves resultFunction from the worker thread to the UI thread, so the
                        // grid and message boxes are only touched there.
                        this.BeginInvoke(resultFunction, new object[] { asyResult });
                    }
                    catch (Exception ex)
                    {
                        CALNOBEXException.WriteException(ex);
                    }
                };
                // Starts the call without a state object; the callback uses the captured proxy to
                // call EndInvoke.
                _HessianProxyAsync.BeginInvoke(_HessianCommand, asyResultFunction, null);
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        //分页
        private void PageImpl(string name, string type)
        {
            try
            {
                bool isok;
                //进行分页相关操作
                GridPageCtrl.PageImpl(ref _PageCtlModel, name, type, out isok);

                // A false isok means the pager action needs no reload, so no request goes out.
                if (isok)
                {
                    //查询数据
                    button1_Click(this, null);
                }
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        //结果查询
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header row or column indexes of -1 are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            string value = Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            // Only the result button's text proceeds; clicks on other cells do nothing.
            if (value == "结果查询")
            {
                string id = Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[0].Value);
                // Opens the result window modally with the activity id; no request is made here.
                DrawResultWin win = new DrawResultWin(id);
                win.ShowDialog();
            }
        }

        /// <summary>
        /// Releases the designer container on explicit disposal before the base cleanup.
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
        /// The grid fills the control above the bottom-docked pager with row headers hidden, and
        /// the pager starts at page 0 with 20 rows per page.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            PageCtlModel pageCtlModel1 = new PageCtlModel();
            this.dataGridView1 = new DataGridView();
            this.id = new DataGridViewTextBoxColumn();
            this.name = new DataGridViewTextBoxColumn();
            this.tradeNum = new DataGridViewTextBoxColumn();
            this.signNum = new DataGridViewTextBoxColumn();
            this.goodsNum = new DataGridViewTextBoxColumn();
            this.personSignNum = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewButtonColumn();
            this.gridPageCtrl1 = new GridPageCtrl();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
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
            this.id,
            this.name,
            this.tradeNum,
            this.signNum,
            this.goodsNum,
            this.personSignNum,
            this.Column2});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(2);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(932, 280);
            this.dataGridView1.TabIndex = 4;
            this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "id";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Resizable = DataGridViewTriState.False;
            this.id.Visible = false;
            // 
            // name
            // 
            this.name.DataPropertyName = "name";
            this.name.HeaderText = "活动名称";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.Width = 250;
            // 
            // tradeNum
            // 
            this.tradeNum.DataPropertyName = "_tradeNum";
            this.tradeNum.HeaderText = "标准入库总量";
            this.tradeNum.Name = "tradeNum";
            this.tradeNum.ReadOnly = true;
            // 
            // signNum
            // 
            this.signNum.DataPropertyName = "_signNum";
            this.signNum.HeaderText = "总入库签数";
            this.signNum.Name = "signNum";
            this.signNum.ReadOnly = true;
            // 
            // goodsNum
            // 
            this.goodsNum.DataPropertyName = "_goodsNum";
            this.goodsNum.HeaderText = "每签可入库数量";
            this.goodsNum.Name = "goodsNum";
            this.goodsNum.ReadOnly = true;
            // 
            // personSignNum
            // 
            this.personSignNum.DataPropertyName = "_personSignNum";
            this.personSignNum.HeaderText = "可申请总签数";
            this.personSignNum.Name = "personSignNum";
            this.personSignNum.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "操作";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = DataGridViewTriState.False;
            this.Column2.Text = "结果查询";
            this.Column2.UseColumnTextForButtonValue = true;
            // 
            // gridPageCtrl1
            // 
            pageCtlModel1.pageNow = 0;
            pageCtlModel1.pageNum = 20;
            pageCtlModel1.pageSum = 0;
            pageCtlModel1.totalItem = 0;
            this.gridPageCtrl1._PageCtlModel = pageCtlModel1;
            this.gridPageCtrl1.Dock = DockStyle.Bottom;
            this.gridPageCtrl1.Location = new Point(0, 280);
            this.gridPageCtrl1.Margin = new Padding(2, 2, 2, 2);
            this.gridPageCtrl1.Name = "gridPageCtrl1";
            this.gridPageCtrl1.Size = new Size(932, 29);
            this.gridPageCtrl1.TabIndex = 3;
            // 
            // StoreResultList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.gridPageCtrl1);
            this.Margin = new Padding(2);
            this.Name = "StoreResultList";
            this.Size = new Size(932, 309);
            this.Tag = "申购结果查询";
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
