/*
 * Hosts the quote grid and a K-line chart in the upper panel, with the trade panel below.
 * Double-click, Enter, Escape or the chart's own buttons switch between grid and chart.
 * HQ_Club_Json raises an alarm that marshals CopyHangQingTable onto the UI thread, which copies
 * the shared HangQingTable into the grid-bound HangQingTable_Now under a mutex. On first show the
 * form loads the quote packs, lets the trade panel initialize, and starts a 5000 ms timer that
 * polls the latest deal time. The statics _MainWindow and _CommonData give other forms this window
 * and the shared login and quote state.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AppException;
using TradingSysUI.Helper;
using TradingSysUI.Model;
using TradingSysUI.View.hangqing;

namespace TradingSysUI
{
    /// <summary>
    /// 主窗口：上方为行情列表与K线图，下方为交易面板。
    /// </summary>
    public class MainForm : Form
    {
        public static CommonData _CommonData = new CommonData();
        public static MainForm _MainWindow;
        public AlarmEventHandler _AlarmEventHandler;

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommand nCmdShow);

        private HQ_Club_Json _HQ_Club_Json;
        private SplitContainer splitContainer1;
        private DataGridView dataGridView1;
        private HQKline hqKline1;
        private TradePanel tradePanel1;
        private ToolStrip toolStrip1;
        private ToolStripComboBox comboBox1;
        private Timer timer1;

        public MainForm()
        {
            _MainWindow = this;
            InitializeComponent();
            dataGridView1.DataSource = _CommonData.HangQingTable_Now;
            comboBox1.Items.AddRange(Program.hqperiod);
            // When hqperiod contains "d", selecting it raises SelectedIndexChanged, which pushes
            // that period into the chart before the chart is ever shown.
            comboBox1.SelectedItem = "d";
            // The chart reports its own buttons by name through HQKline_BTClick: dapan, fenshi or
            // kline.
            hqKline1._BTClick = HQKline_BTClick;
            //Mono 的替代字体比设计时宽，交易帐户框会被挤出工具条，放宽一些
            tradePanel1.Controls.Find("flowLayoutPanel2", true)[0].Width += 60;
            _HQ_Club_Json = new HQ_Club_Json();
            _HQ_Club_Json._AlarmEventHandler += HQ_Alarm;
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            //只显示行情基础列
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                // A column stays visible only when HangQingTable also has it, its name does not
                // start with a lowercase letter, and it is not IsNewPack. For example, a column
                // named price is hidden while Price is shown.
                col.Visible = _CommonData.HangQingTable.Columns.Contains(col.Name) && !Char.IsLower(col.Name[0]) && col.Name != "IsNewPack";
            }
            try
            {
                // timer1 starts only after GetAllPack and On_Shown return; if either throws, the
                // error is logged and polling never starts.
                _HQ_Club_Json.GetAllPack();
                tradePanel1.On_Shown();
                timer1.Start();
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        //行情接收线程报警：在界面线程中把行情表复制到大屏行情表
        private void HQ_Alarm()
        {
            try
            {
                // BeginInvoke returns without waiting, so the alarm's caller is not held up by the
                // copy. It throws if the window handle does not exist yet, and that case is
                // logged.
                this.BeginInvoke(new Action(CopyHangQingTable));
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        private void CopyHangQingTable()
        {
            // With AutoFlushData off, the visible table keeps its last values, so the grid shows
            // frozen quotes.
            if (!_CommonData.AutoFlushData)
                return;
            DataTable from = _CommonData.HangQingTable;
            DataTable to = _CommonData.HangQingTable_Now;
            // Writes to HangQingTable_Now happen only while holding Mutex_HangQingTable_Now, which
            // the finally releases even if a cell assignment throws.
            _CommonData.Mutex_HangQingTable_Now.WaitOne();
            try
            {
                for (int i = 0; i < from.Rows.Count; i++)
                {
                    // Rows are matched by index, and a new row is added when the source has more
                    // rows than the target. Cells are copied by column position, so both tables
                    // need the same column order.
                    DataRow row = i < to.Rows.Count ? to.Rows[i] : to.Rows.Add();
                    for (int k = 0; k < from.Columns.Count; k++)
                    {
                        // Assigning only changed cells limits the grid's change notifications to
                        // values that actually moved.
                        if (!Equals(row[k], from.Rows[i][k]))
                            row[k] = from.Rows[i][k];
                    }
                }
            }
            finally
            {
                _CommonData.Mutex_HangQingTable_Now.ReleaseMutex();
            }
        }

        //打开选中商品的K线图
        private void ShowKline(int rowIndex)
        {
            // Out-of-range indexes, including -1 from a header double-click, are ignored.
            if (rowIndex < 0 || rowIndex >= _CommonData.HangQingTable_Now.Rows.Count)
                return;
            dataGridView1.Visible = false;
            hqKline1.Visible = true;
            hqKline1._SelectRowIndex = rowIndex;
            hqKline1.Focus();
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ShowKline(e.RowIndex);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            hqKline1._IsFenShi = false;
            hqKline1._Period = comboBox1.SelectedItem.ToString();
            // The row index is reassigned after the period change only while the chart is shown;
            // ShowKline sets the index again when a hidden chart is opened.
            if (hqKline1.Visible)
                hqKline1._SelectRowIndex = hqKline1._SelectRowIndex;
        }

        private void HQKline_BTClick(string a, string b)
        {
            switch (a)
            {
                case "dapan":
                    hqKline1.Visible = false;
                    dataGridView1.Visible = true;
                    dataGridView1.Focus();
                    break;
                case "fenshi":
                    // fenshi sets _IsFenShi and forces the m1 period. kline instead goes back
                    // through the combo handler, which clears _IsFenShi and restores the period
                    // still selected in the combo box.
                    hqKline1._IsFenShi = true;
                    hqKline1._Period = "m1";
                    hqKline1._SelectRowIndex = hqKline1._SelectRowIndex;
                    break;
                case "kline":
                    comboBox1_SelectedIndexChanged(null, null);
                    break;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Zoom, pack, F10 and Escape keys are taken only while the chart is visible; otherwise
            // Enter on a focused grid row opens that row's chart. Returning true keeps the key
            // from reaching the focused control.
            if (hqKline1.Visible)
            {
                switch (keyData)
                {
                    case Keys.Up:
                        hqKline1.ZoomIn();
                        return true;
                    case Keys.Down:
                        hqKline1.ZoomOut();
                        return true;
                    case Keys.PageUp:
                        hqKline1.ChangePack(1);
                        return true;
                    case Keys.PageDown:
                        hqKline1.ChangePack(-1);
                        return true;
                    case Keys.F10:
                        hqKline1.PressF10();
                        return true;
                    case Keys.Escape:
                        HQKline_BTClick("dapan", "");
                        return true;
                }
            }
            else if (keyData == Keys.Enter && dataGridView1.Focused && dataGridView1.CurrentRow != null)
            {
                ShowKline(dataGridView1.CurrentRow.Index);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void hqKline1_MouseWheel(object sender, MouseEventArgs e)
        {
            // The raw wheel Delta goes to ChangePack, typically a multiple of 120 per notch and
            // positive when rolled away from the user, while PageUp and PageDown pass 1 and -1.
            hqKline1.ChangePack(e.Delta);
        }

        //轮询最新成交时间
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // A failed poll is logged here instead of reaching the message loop, and the next
                // tick 5000 ms later tries again.
                tradePanel1.GetMaxDealTime();
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.dataGridView1 = new DataGridView();
            this.hqKline1 = new HQKline();
            this.tradePanel1 = new TradePanel();
            this.toolStrip1 = new ToolStrip();
            this.comboBox1 = new ToolStripComboBox();
            this.timer1 = new Timer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("分析周期"), this.comboBox1 });
            this.toolStrip1.Name = "toolStrip1";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel1.Controls.Add(this.hqKline1);
            this.splitContainer1.Panel2.Controls.Add(this.tradePanel1);
            this.splitContainer1.Size = new Size(1100, 860);
            this.splitContainer1.SplitterDistance = 540;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = Color.Black;
            this.dataGridView1.DefaultCellStyle.BackColor = Color.Black;
            this.dataGridView1.DefaultCellStyle.ForeColor = Color.Yellow;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // hqKline1
            // 
            this.hqKline1.Dock = DockStyle.Fill;
            this.hqKline1.Name = "hqKline1";
            this.hqKline1.Visible = false;
            this.hqKline1.drawingCanvas1.MouseWheel += new MouseEventHandler(this.hqKline1_MouseWheel);
            // 
            // tradePanel1
            // 
            this.tradePanel1.Dock = DockStyle.Fill;
            this.tradePanel1.Name = "tradePanel1";
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // MainForm
            // 
            this.ClientSize = new Size(1100, 885);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "交易系统";
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
