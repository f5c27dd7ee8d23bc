/*
 * GridPageCtrl sends each of its four button clicks, by button name, to the owner's _BTClick
 * callback. It redraws its label from _PageCtlModel after every click and on each timer tick. The
 * static PageImpl holds the page arithmetic for those same names and works only on the model
 * passed to it, never on the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TradingSysUI.Helper;

namespace TradingSysUI.CommonCtrl
{
    /// <summary>
    /// 分页数据: pageNow 当前页(从1起), pageNum 每页条数, pageSum 总页数, totalItem 总条数。
    /// </summary>
    public class PageCtlModel
    {
        public int pageNow;//当前页
        public int pageNum = 20;//每页条数
        public int pageSum;//总页数
        public int totalItem;//总条数
    }

    /// <summary>
    /// 分页控件: 首页/上一页/下一页/尾页四个按钮和页码信息。按钮点击时以按钮名
    /// ("first", "previous", "next", "last") 调用 _BTClick; 页码信息由定时器跟随 _PageCtlModel 刷新,
    /// 所以使用者直接改写模型字段即可。
    /// </summary>
    public class GridPageCtrl : UserControl
    {
        public PageCtlModel _PageCtlModel = new PageCtlModel();
        public BTClick _BTClick;

        private Label lblPageInfo;
        private Panel panel1;
        private Button first;
        private Button previous;
        private Button next;
        private Button last;
        private Timer timer1;
        private IContainer components = null;

        public GridPageCtrl()
        {
            InitializeComponent();
            RefreshPageInfo();
        }

        /// <summary>
        /// 按 _PageCtlModel 刷新页码信息。
        /// </summary>
        public void RefreshPageInfo()
        {
            PageCtlModel m = _PageCtlModel;
            if (m == null)
            {
                return;
            }
            string text = string.Format("第 {0}/{1} 页  共 {2} 条", m.pageNow, m.pageSum, m.totalItem);
            // Assigning only on a change avoids repainting the label on every 300 ms tick when
            // nothing has moved.
            if (lblPageInfo.Text != text)
            {
                lblPageInfo.Text = text;
            }
        }

        /// <summary>
        /// 分页计算: "first" 回到第1页(总是 isok); "previous"/"next"/"last" 仅在页码改变时 isok。
        /// </summary>
        public static void PageImpl(ref PageCtlModel m, string name, string type, out bool isok)
        {
            // isok starts false, so an unknown name or a null model reports no page change.
            isok = false;
            if (m == null)
            {
                return;
            }
            switch (name)
            {
                // first sets page 1 even when pageSum is 0, and reports a change even if the page
                // was already 1.
                case "first":
                    m.pageNow = 1;
                    isok = true;
                    break;
                case "previous":
                    // previous stops at page 1: from pageNow = 1 nothing changes and isok stays
                    // false.
                    if (m.pageNow > 1)
                    {
                        m.pageNow = m.pageNow - 1;
                        isok = true;
                    }
                    break;
                case "next":
                    // next stops at pageSum: with pageNow = 3 and pageSum = 3, isok stays false;
                    // with pageSum = 0 and pageNow = 0, it never advances.
                    if (m.pageNow < m.pageSum)
                    {
                        m.pageNow = m.pageNow + 1;
                        isok = true;
                    }
                    break;
                case "last":
                    // pageSum >= 1 keeps last from moving to page 0 when there is no data. For
                    // example, pageNow 2 with pageSum 5 jumps to 5, while pageNow 5 leaves isok
                    // false.
                    if (m.pageSum >= 1 && m.pageNow != m.pageSum)
                    {
                        m.pageNow = m.pageSum;
                        isok = true;
                    }
                    break;
            }
        }

        //分页按钮点击
        private void button_Click(object sender, EventArgs e)
        {
            try
            {
                Button bt = sender as Button;
                if (bt != null && _BTClick != null)
                {
                    // The button's Name is the command word the callback receives, so renaming a
                    // button in the designer changes the command; the second argument is always
                    // empty here.
                    _BTClick(bt.Name, "");
                }
            }
            catch (Exception ex)
            {
                // An exception from the owner's callback is logged and swallowed, and the label is
                // still refreshed afterwards.
                AppException.CALNOBEXException.WriteException(ex);
            }
            RefreshPageInfo();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            RefreshPageInfo();
        }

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
            this.components = new Container();
            this.lblPageInfo = new Label();
            this.panel1 = new Panel();
            this.first = new Button();
            this.previous = new Button();
            this.next = new Button();
            this.last = new Button();
            this.timer1 = new Timer(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPageInfo
            // 
            this.lblPageInfo.Dock = DockStyle.Fill;
            this.lblPageInfo.Location = new Point(0, 0);
            this.lblPageInfo.Name = "lblPageInfo";
            this.lblPageInfo.Padding = new Padding(6, 0, 0, 0);
            this.lblPageInfo.Size = new Size(652, 29);
            this.lblPageInfo.TabIndex = 0;
            this.lblPageInfo.Text = "第 0/0 页  共 0 条";
            this.lblPageInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.first);
            this.panel1.Controls.Add(this.previous);
            this.panel1.Controls.Add(this.next);
            this.panel1.Controls.Add(this.last);
            this.panel1.Dock = DockStyle.Right;
            this.panel1.Location = new Point(652, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(280, 29);
            this.panel1.TabIndex = 1;
            // 
            // first
            // 
            this.first.Location = new Point(4, 3);
            this.first.Name = "first";
            this.first.Size = new Size(62, 23);
            this.first.TabIndex = 0;
            this.first.Text = "首页";
            this.first.UseVisualStyleBackColor = true;
            this.first.Click += new EventHandler(this.button_Click);
            // 
            // previous
            // 
            this.previous.Location = new Point(72, 3);
            this.previous.Name = "previous";
            this.previous.Size = new Size(62, 23);
            this.previous.TabIndex = 1;
            this.previous.Text = "上一页";
            this.previous.UseVisualStyleBackColor = true;
            this.previous.Click += new EventHandler(this.button_Click);
            // 
            // next
            // 
            this.next.Location = new Point(140, 3);
            this.next.Name = "next";
            this.next.Size = new Size(62, 23);
            this.next.TabIndex = 2;
            this.next.Text = "下一页";
            this.next.UseVisualStyleBackColor = true;
            this.next.Click += new EventHandler(this.button_Click);
            // 
            // last
            // 
            this.last.Location = new Point(208, 3);
            this.last.Name = "last";
            this.last.Size = new Size(62, 23);
            this.last.TabIndex = 3;
            this.last.Text = "尾页";
            this.last.UseVisualStyleBackColor = true;
            this.last.Click += new EventHandler(this.button_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 300;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // GridPageCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblPageInfo);
            this.Controls.Add(this.panel1);
            this.Name = "GridPageCtrl";
            this.Size = new Size(932, 29);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
