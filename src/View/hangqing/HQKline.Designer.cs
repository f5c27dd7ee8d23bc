namespace TradingSysUI.View.hangqing
{
    partial class HQKline
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.drawingCanvas1 = new StockTech.DrawingCanvas();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buy5Sell5_Full1 = new TradingSysUI.View.TradeWin.Buy5Sell5_Full();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_his = new System.Windows.Forms.Timer(this.components);
            this.timer_real = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // drawingCanvas1
            // 
            this.drawingCanvas1._code = null;
            this.drawingCanvas1._DrawTypes = new StockTech.DrawType[] {
        StockTech.DrawType.KLine,
        StockTech.DrawType.VOL,
        StockTech.DrawType.MACD,
        StockTech.DrawType.KDJ,
        StockTech.DrawType.MACD,
        StockTech.DrawType.MACD,
        StockTech.DrawType.MACD,
        StockTech.DrawType.MACD,
        StockTech.DrawType.MACD,
        StockTech.DrawType.MACD};
            this.drawingCanvas1._itemSpace = 5F;
            this.drawingCanvas1._itemWidth = 10F;
            this.drawingCanvas1._name = null;
            this.drawingCanvas1._PartsCount = 3;
            this.drawingCanvas1._period = StockTech.KlineDataPeriod.min1;
            this.drawingCanvas1.BackColor = System.Drawing.Color.Black;
            this.drawingCanvas1.ContextMenuStrip = this.contextMenuStrip1;
            this.drawingCanvas1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.drawingCanvas1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drawingCanvas1.Location = new System.Drawing.Point(8, 4);
            this.drawingCanvas1.Margin = new System.Windows.Forms.Padding(2);
            this.drawingCanvas1.Name = "drawingCanvas1";
            this.drawingCanvas1.Size = new System.Drawing.Size(435, 543);
            this.drawingCanvas1.TabIndex = 4;
            this.drawingCanvas1.Text = "drawingCanvas111";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buy5Sell5_Full1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(443, 4);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(202, 543);
            this.panel1.TabIndex = 8;
            // 
            // buy5Sell5_Full1
            // 
            this.buy5Sell5_Full1.BackColor = System.Drawing.Color.Black;
            this.buy5Sell5_Full1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.buy5Sell5_Full1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buy5Sell5_Full1.Location = new System.Drawing.Point(0, 0);
            this.buy5Sell5_Full1.Margin = new System.Windows.Forms.Padding(2);
            this.buy5Sell5_Full1.Name = "buy5Sell5_Full1";
            this.buy5Sell5_Full1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.buy5Sell5_Full1.Size = new System.Drawing.Size(202, 543);
            this.buy5Sell5_Full1.TabIndex = 0;
            this.buy5Sell5_Full1.SizeChanged += new System.EventHandler(this.buy5Sell5_Full1_SizeChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7,
            this.toolStripMenuItem6,
            this.toolStripMenuItem1,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 114);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem7.Tag = "dapan";
            this.toolStripMenuItem7.Text = "大盘";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem6.Tag = "fenshi";
            this.toolStripMenuItem6.Text = "分时";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem15,
            this.toolStripMenuItem16,
            this.toolStripMenuItem10,
            this.toolStripMenuItem3,
            this.toolStripMenuItem2,
            this.toolStripMenuItem12,
            this.toolStripMenuItem11,
            this.toolStripMenuItem13});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem1.Text = "分析指标";
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItem15.Tag = "AD";
            this.toolStripMenuItem15.Text = "AD Accumulation/Distribution";
            this.toolStripMenuItem15.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItem16.Tag = "BOLL";
            this.toolStripMenuItem16.Text = "BOLL 布林带";
            this.toolStripMenuItem16.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItem10.Tag = "CCI";
            this.toolStripMenuItem10.Text = "CCI 顺势指标";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItem3.Tag = "KDJ";
            this.toolStripMenuItem3.Text = "KDJ 随机指标";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItem2.Tag = "MACD";
            this.toolStripMenuItem2.Text = "MACD 平滑异同平均线";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItem12.Tag = "MFI";
            this.toolStripMenuItem12.Text = "MFI 资金流量指标";
            this.toolStripMenuItem12.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItem11.Tag = "OBV";
            this.toolStripMenuItem11.Text = "OBV 能量潮";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItem13.Tag = "ROC";
            this.toolStripMenuItem13.Text = "ROC 变动速率";
            this.toolStripMenuItem13.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem4.Text = "分析周期";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem5.Tag = "packinfo";
            this.toolStripMenuItem5.Text = "商品详情";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem14});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(125, 70);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem8.Tag = "dapan";
            this.toolStripMenuItem8.Text = "大盘";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem9.Tag = "kline";
            this.toolStripMenuItem9.Text = "技术分析";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem14.Tag = "packinfo";
            this.toolStripMenuItem14.Text = "商品详情";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // timer_his
            // 
            this.timer_his.Interval = 30000;
            this.timer_his.Tick += new System.EventHandler(this.timer_his_Tick);
            // 
            // timer_real
            // 
            this.timer_real.Interval = 10000;
            this.timer_real.Tick += new System.EventHandler(this.timer_real_Tick);
            // 
            // HQKline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.drawingCanvas1);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "HQKline";
            this.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.Size = new System.Drawing.Size(653, 551);
            this.Load += new System.EventHandler(this.HQKline_Load);
            this.VisibleChanged += new System.EventHandler(this.HQKline_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public StockTech.DrawingCanvas drawingCanvas1;
        private System.Windows.Forms.Panel panel1;
        private TradingSysUI.View.TradeWin.Buy5Sell5_Full buy5Sell5_Full1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.Timer timer_his;
        private System.Windows.Forms.Timer timer_real;
    }
}
