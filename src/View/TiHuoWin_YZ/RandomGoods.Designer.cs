namespace TradingSysUI.View.TiHuoWin_YZ
{
    partial class RandomGoods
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.nudSize49 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.nudSize50 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.nudSize53 = new System.Windows.Forms.NumericUpDown();
            this.nudSize52 = new System.Windows.Forms.NumericUpDown();
            this.nudSize56 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.nudSize55 = new System.Windows.Forms.NumericUpDown();
            this.nudSize65 = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.nudSize64 = new System.Windows.Forms.NumericUpDown();
            this.nudSize62 = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.nudSize61 = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.nudSize59 = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.nudSize58 = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.zsbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yzm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.qk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.nudSize63 = new System.Windows.Forms.NumericUpDown();
            this.nudSize60 = new System.Windows.Forms.NumericUpDown();
            this.label27 = new System.Windows.Forms.Label();
            this.nudSize57 = new System.Windows.Forms.NumericUpDown();
            this.nudSize54 = new System.Windows.Forms.NumericUpDown();
            this.label29 = new System.Windows.Forms.Label();
            this.nudSize51 = new System.Windows.Forms.NumericUpDown();
            this.lblPackName = new System.Windows.Forms.Label();
            this.lblApplyNumber = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize53)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize56)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize55)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize65)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize64)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize62)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize61)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize59)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize58)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize63)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize60)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize57)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize54)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize51)).BeginInit();
            this.SuspendLayout();
            // 
            // nudSize49
            // 
            this.nudSize49.BackColor = System.Drawing.Color.White;
            this.nudSize49.Location = new System.Drawing.Point(138, 86);
            this.nudSize49.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize49.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize49.Name = "nudSize49";
            this.nudSize49.Size = new System.Drawing.Size(50, 21);
            this.nudSize49.TabIndex = 31;
            this.nudSize49.Tag = "49";
            this.nudSize49.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 32;
            this.label1.Text = "提货商品：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(237, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 34;
            this.label3.Text = "申请提货数量：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(35, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(197, 12);
            this.label4.TabIndex = 35;
            this.label4.Text = "提货按手镯圈口尺寸（单位：毫米）";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(35, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 12);
            this.label5.TabIndex = 36;
            this.label5.Text = "49毫米提货数量：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(237, 90);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 12);
            this.label6.TabIndex = 38;
            this.label6.Text = "50毫米提货数量：";
            // 
            // nudSize50
            // 
            this.nudSize50.BackColor = System.Drawing.Color.White;
            this.nudSize50.Location = new System.Drawing.Point(340, 86);
            this.nudSize50.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize50.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize50.Name = "nudSize50";
            this.nudSize50.Size = new System.Drawing.Size(50, 21);
            this.nudSize50.TabIndex = 37;
            this.nudSize50.Tag = "50";
            this.nudSize50.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(35, 120);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 12);
            this.label7.TabIndex = 42;
            this.label7.Text = "52毫米提货数量：";
            // 
            // nudSize53
            // 
            this.nudSize53.BackColor = System.Drawing.Color.White;
            this.nudSize53.Location = new System.Drawing.Point(340, 116);
            this.nudSize53.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize53.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize53.Name = "nudSize53";
            this.nudSize53.Size = new System.Drawing.Size(50, 21);
            this.nudSize53.TabIndex = 41;
            this.nudSize53.Tag = "53";
            this.nudSize53.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // nudSize52
            // 
            this.nudSize52.BackColor = System.Drawing.Color.White;
            this.nudSize52.Location = new System.Drawing.Point(138, 116);
            this.nudSize52.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize52.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize52.Name = "nudSize52";
            this.nudSize52.Size = new System.Drawing.Size(50, 21);
            this.nudSize52.TabIndex = 39;
            this.nudSize52.Tag = "52";
            this.nudSize52.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // nudSize56
            // 
            this.nudSize56.BackColor = System.Drawing.Color.White;
            this.nudSize56.Location = new System.Drawing.Point(340, 146);
            this.nudSize56.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize56.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize56.Name = "nudSize56";
            this.nudSize56.Size = new System.Drawing.Size(50, 21);
            this.nudSize56.TabIndex = 45;
            this.nudSize56.Tag = "56";
            this.nudSize56.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(237, 120);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(101, 12);
            this.label10.TabIndex = 44;
            this.label10.Text = "53毫米提货数量：";
            // 
            // nudSize55
            // 
            this.nudSize55.BackColor = System.Drawing.Color.White;
            this.nudSize55.Location = new System.Drawing.Point(138, 146);
            this.nudSize55.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize55.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize55.Name = "nudSize55";
            this.nudSize55.Size = new System.Drawing.Size(50, 21);
            this.nudSize55.TabIndex = 43;
            this.nudSize55.Tag = "55";
            this.nudSize55.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // nudSize65
            // 
            this.nudSize65.BackColor = System.Drawing.Color.White;
            this.nudSize65.Location = new System.Drawing.Point(340, 236);
            this.nudSize65.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize65.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize65.Name = "nudSize65";
            this.nudSize65.Size = new System.Drawing.Size(50, 21);
            this.nudSize65.TabIndex = 57;
            this.nudSize65.Tag = "65";
            this.nudSize65.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(237, 180);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(101, 12);
            this.label12.TabIndex = 56;
            this.label12.Text = "59毫米提货数量：";
            // 
            // nudSize64
            // 
            this.nudSize64.BackColor = System.Drawing.Color.White;
            this.nudSize64.Location = new System.Drawing.Point(138, 236);
            this.nudSize64.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize64.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize64.Name = "nudSize64";
            this.nudSize64.Size = new System.Drawing.Size(50, 21);
            this.nudSize64.TabIndex = 55;
            this.nudSize64.Tag = "64";
            this.nudSize64.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // nudSize62
            // 
            this.nudSize62.BackColor = System.Drawing.Color.White;
            this.nudSize62.Location = new System.Drawing.Point(340, 206);
            this.nudSize62.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize62.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize62.Name = "nudSize62";
            this.nudSize62.Size = new System.Drawing.Size(50, 21);
            this.nudSize62.TabIndex = 53;
            this.nudSize62.Tag = "62";
            this.nudSize62.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(437, 150);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(101, 12);
            this.label14.TabIndex = 52;
            this.label14.Text = "57毫米提货数量：";
            // 
            // nudSize61
            // 
            this.nudSize61.BackColor = System.Drawing.Color.White;
            this.nudSize61.Location = new System.Drawing.Point(138, 206);
            this.nudSize61.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize61.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize61.Name = "nudSize61";
            this.nudSize61.Size = new System.Drawing.Size(50, 21);
            this.nudSize61.TabIndex = 51;
            this.nudSize61.Tag = "61";
            this.nudSize61.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(237, 150);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(101, 12);
            this.label15.TabIndex = 50;
            this.label15.Text = "56毫米提货数量：";
            // 
            // nudSize59
            // 
            this.nudSize59.BackColor = System.Drawing.Color.White;
            this.nudSize59.Location = new System.Drawing.Point(340, 176);
            this.nudSize59.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize59.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize59.Name = "nudSize59";
            this.nudSize59.Size = new System.Drawing.Size(50, 21);
            this.nudSize59.TabIndex = 49;
            this.nudSize59.Tag = "59";
            this.nudSize59.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(35, 150);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(101, 12);
            this.label16.TabIndex = 48;
            this.label16.Text = "55毫米提货数量：";
            // 
            // nudSize58
            // 
            this.nudSize58.BackColor = System.Drawing.Color.White;
            this.nudSize58.Location = new System.Drawing.Point(138, 176);
            this.nudSize58.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize58.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize58.Name = "nudSize58";
            this.nudSize58.Size = new System.Drawing.Size(50, 21);
            this.nudSize58.TabIndex = 47;
            this.nudSize58.Tag = "58";
            this.nudSize58.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(35, 240);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(101, 12);
            this.label17.TabIndex = 66;
            this.label17.Text = "64毫米提货数量：";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(437, 210);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(101, 12);
            this.label18.TabIndex = 64;
            this.label18.Text = "63毫米提货数量：";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(237, 210);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(101, 12);
            this.label19.TabIndex = 62;
            this.label19.Text = "62毫米提货数量：";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(35, 210);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(101, 12);
            this.label20.TabIndex = 60;
            this.label20.Text = "61毫米提货数量：";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(237, 240);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(101, 12);
            this.label21.TabIndex = 68;
            this.label21.Text = "65毫米提货数量：";
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.Location = new System.Drawing.Point(37, 280);
            this.button1.Margin = new System.Windows.Forms.Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 35);
            this.button1.TabIndex = 69;
            this.button1.Text = "开始摇号";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.AutoSize = true;
            this.button3.Location = new System.Drawing.Point(36, 319);
            this.button3.Margin = new System.Windows.Forms.Padding(2);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 35);
            this.button3.TabIndex = 71;
            this.button3.Text = "退出";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Location = new System.Drawing.Point(167, 280);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(423, 146);
            this.groupBox1.TabIndex = 72;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "摇号结果";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersHeight = 24;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.zsbh,
            this.yzm,
            this.qk,
            this.zl});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new System.Drawing.Point(3, 17);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(417, 126);
            this.dataGridView1.TabIndex = 1;
            // 
            // zsbh
            // 
            this.zsbh.DataPropertyName = "zsbh";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.zsbh.DefaultCellStyle = dataGridViewCellStyle1;
            this.zsbh.HeaderText = "证书编号";
            this.zsbh.Name = "zsbh";
            this.zsbh.ReadOnly = true;
            this.zsbh.Width = 150;
            // 
            // yzm
            // 
            this.yzm.DataPropertyName = "yzm";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.yzm.DefaultCellStyle = dataGridViewCellStyle2;
            this.yzm.HeaderText = "验证码";
            this.yzm.Name = "yzm";
            this.yzm.ReadOnly = true;
            this.yzm.Width = 80;
            // 
            // qk
            // 
            this.qk.DataPropertyName = "qk";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.qk.DefaultCellStyle = dataGridViewCellStyle3;
            this.qk.HeaderText = "圈口尺寸";
            this.qk.Name = "qk";
            this.qk.ReadOnly = true;
            this.qk.Width = 80;
            // 
            // zl
            // 
            this.zl.DataPropertyName = "zl";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.zl.DefaultCellStyle = dataGridViewCellStyle4;
            this.zl.HeaderText = "重量";
            this.zl.Name = "zl";
            this.zl.ReadOnly = true;
            this.zl.Width = 80;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(437, 180);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(101, 12);
            this.label24.TabIndex = 84;
            this.label24.Text = "60毫米提货数量：";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(35, 180);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(101, 12);
            this.label25.TabIndex = 82;
            this.label25.Text = "58毫米提货数量：";
            // 
            // nudSize63
            // 
            this.nudSize63.BackColor = System.Drawing.Color.White;
            this.nudSize63.Location = new System.Drawing.Point(540, 206);
            this.nudSize63.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize63.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize63.Name = "nudSize63";
            this.nudSize63.Size = new System.Drawing.Size(50, 21);
            this.nudSize63.TabIndex = 81;
            this.nudSize63.Tag = "63";
            this.nudSize63.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // nudSize60
            // 
            this.nudSize60.BackColor = System.Drawing.Color.White;
            this.nudSize60.Location = new System.Drawing.Point(540, 176);
            this.nudSize60.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize60.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize60.Name = "nudSize60";
            this.nudSize60.Size = new System.Drawing.Size(50, 21);
            this.nudSize60.TabIndex = 79;
            this.nudSize60.Tag = "60";
            this.nudSize60.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(437, 120);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(101, 12);
            this.label27.TabIndex = 78;
            this.label27.Text = "54毫米提货数量：";
            // 
            // nudSize57
            // 
            this.nudSize57.BackColor = System.Drawing.Color.White;
            this.nudSize57.Location = new System.Drawing.Point(540, 146);
            this.nudSize57.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize57.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize57.Name = "nudSize57";
            this.nudSize57.Size = new System.Drawing.Size(50, 21);
            this.nudSize57.TabIndex = 77;
            this.nudSize57.Tag = "57";
            this.nudSize57.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // nudSize54
            // 
            this.nudSize54.BackColor = System.Drawing.Color.White;
            this.nudSize54.Location = new System.Drawing.Point(540, 116);
            this.nudSize54.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize54.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize54.Name = "nudSize54";
            this.nudSize54.Size = new System.Drawing.Size(50, 21);
            this.nudSize54.TabIndex = 75;
            this.nudSize54.Tag = "54";
            this.nudSize54.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(437, 90);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(101, 12);
            this.label29.TabIndex = 74;
            this.label29.Text = "51毫米提货数量：";
            // 
            // nudSize51
            // 
            this.nudSize51.BackColor = System.Drawing.Color.White;
            this.nudSize51.Location = new System.Drawing.Point(540, 86);
            this.nudSize51.Margin = new System.Windows.Forms.Padding(2);
            this.nudSize51.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudSize51.Name = "nudSize51";
            this.nudSize51.Size = new System.Drawing.Size(50, 21);
            this.nudSize51.TabIndex = 73;
            this.nudSize51.Tag = "51";
            this.nudSize51.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // lblPackName
            // 
            this.lblPackName.AutoSize = true;
            this.lblPackName.Location = new System.Drawing.Point(106, 30);
            this.lblPackName.Name = "lblPackName";
            this.lblPackName.Size = new System.Drawing.Size(0, 12);
            this.lblPackName.TabIndex = 85;
            // 
            // lblApplyNumber
            // 
            this.lblApplyNumber.AutoSize = true;
            this.lblApplyNumber.Location = new System.Drawing.Point(332, 30);
            this.lblApplyNumber.Name = "lblApplyNumber";
            this.lblApplyNumber.Size = new System.Drawing.Size(0, 12);
            this.lblApplyNumber.TabIndex = 87;
            // 
            // RandomGoods
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(649, 454);
            this.Controls.Add(this.lblApplyNumber);
            this.Controls.Add(this.lblPackName);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.nudSize63);
            this.Controls.Add(this.nudSize60);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.nudSize57);
            this.Controls.Add(this.nudSize54);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.nudSize51);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.nudSize65);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.nudSize64);
            this.Controls.Add(this.nudSize62);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.nudSize61);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.nudSize59);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.nudSize58);
            this.Controls.Add(this.nudSize56);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.nudSize55);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudSize53);
            this.Controls.Add(this.nudSize52);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudSize50);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nudSize49);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RandomGoods";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提货摇号";
            ((System.ComponentModel.ISupportInitialize)(this.nudSize49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize53)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize52)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize56)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize55)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize65)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize64)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize62)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize61)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize59)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize58)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize63)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize60)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize57)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize54)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize51)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.NumericUpDown nudSize49;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudSize50;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudSize53;
        private System.Windows.Forms.NumericUpDown nudSize52;
        private System.Windows.Forms.NumericUpDown nudSize56;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nudSize55;
        private System.Windows.Forms.NumericUpDown nudSize65;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown nudSize64;
        private System.Windows.Forms.NumericUpDown nudSize62;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nudSize61;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown nudSize59;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown nudSize58;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.NumericUpDown nudSize63;
        private System.Windows.Forms.NumericUpDown nudSize60;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.NumericUpDown nudSize57;
        private System.Windows.Forms.NumericUpDown nudSize54;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.NumericUpDown nudSize51;
        private System.Windows.Forms.Label lblPackName;
        private System.Windows.Forms.Label lblApplyNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn zsbh;
        private System.Windows.Forms.DataGridViewTextBoxColumn yzm;
        private System.Windows.Forms.DataGridViewTextBoxColumn qk;
        private System.Windows.Forms.DataGridViewTextBoxColumn zl;
        private System.Windows.Forms.DataGridView dataGridView1;
    }
}
