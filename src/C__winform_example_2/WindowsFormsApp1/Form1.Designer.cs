namespace WindowsFormsApp1
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.GetDataDialog = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ReadRadioButton = new System.Windows.Forms.RadioButton();
            this.YesButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.NoButton = new System.Windows.Forms.Button();
            this.AllRadioButton = new System.Windows.Forms.RadioButton();
            this.MaxTextBox = new System.Windows.Forms.TextBox();
            this.MinTextBox = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.DoLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ReadButton = new System.Windows.Forms.Button();
            this.OutButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ComTextBox = new System.Windows.Forms.TextBox();
            this.OpenTextBox = new System.Windows.Forms.TextBox();
            this.IsSuccessTextBox = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.comports = new System.Windows.Forms.ComboBox();
            this.CommunicationLabel = new System.Windows.Forms.Label();
            this.VersionPanel = new System.Windows.Forms.Panel();
            this.VersionButton = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.COMlabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.DataGridView1 = new System.Windows.Forms.DataGridView();
            this.Groups = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.I1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.I2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.I3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.elec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataSet1 = new System.Data.DataSet();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NowVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.ConnTimer = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.GetDataDialog.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.VersionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AllowDrop = true;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("黑体", 40F);
            this.label4.Location = new System.Drawing.Point(37, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(158, 54);
            this.label4.TabIndex = 4;
            this.label4.Text = "0.00A";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("黑体", 40F);
            this.label5.Location = new System.Drawing.Point(478, 61);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(158, 54);
            this.label5.TabIndex = 5;
            this.label5.Text = "0.00A";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("黑体", 40F);
            this.label6.Location = new System.Drawing.Point(249, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(158, 54);
            this.label6.TabIndex = 6;
            this.label6.Text = "0.00A";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.GetDataDialog);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.StatusLabel);
            this.groupBox1.Controls.Add(this.DoLabel);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.comports);
            this.groupBox1.Controls.Add(this.CommunicationLabel);
            this.groupBox1.Controls.Add(this.VersionPanel);
            this.groupBox1.Controls.Add(this.COMlabel);
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.DataGridView1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(882, 663);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter_1);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 12F);
            this.label9.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label9.Location = new System.Drawing.Point(439, 46);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 16);
            this.label9.TabIndex = 30;
            this.label9.Text = "I3：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 12F);
            this.label8.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label8.Location = new System.Drawing.Point(212, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(39, 16);
            this.label8.TabIndex = 29;
            this.label8.Text = "I2：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 12F);
            this.label3.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label3.Location = new System.Drawing.Point(12, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 16);
            this.label3.TabIndex = 28;
            this.label3.Text = "I1：";
            // 
            // GetDataDialog
            // 
            this.GetDataDialog.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.GetDataDialog.Controls.Add(this.label2);
            this.GetDataDialog.Controls.Add(this.ReadRadioButton);
            this.GetDataDialog.Controls.Add(this.YesButton);
            this.GetDataDialog.Controls.Add(this.label1);
            this.GetDataDialog.Controls.Add(this.NoButton);
            this.GetDataDialog.Controls.Add(this.AllRadioButton);
            this.GetDataDialog.Controls.Add(this.MaxTextBox);
            this.GetDataDialog.Controls.Add(this.MinTextBox);
            this.GetDataDialog.ForeColor = System.Drawing.SystemColors.Desktop;
            this.GetDataDialog.Location = new System.Drawing.Point(148, 251);
            this.GetDataDialog.Name = "GetDataDialog";
            this.GetDataDialog.Size = new System.Drawing.Size(474, 245);
            this.GetDataDialog.TabIndex = 23;
            this.GetDataDialog.TabStop = false;
            this.GetDataDialog.Text = "读取数据选项";
            this.GetDataDialog.Visible = false;
            this.GetDataDialog.Enter += new System.EventHandler(this.GetDataDialog_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 15F);
            this.label2.Location = new System.Drawing.Point(303, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "组";
            // 
            // ReadRadioButton
            // 
            this.ReadRadioButton.AutoSize = true;
            this.ReadRadioButton.Checked = true;
            this.ReadRadioButton.Font = new System.Drawing.Font("黑体", 15F);
            this.ReadRadioButton.Location = new System.Drawing.Point(26, 68);
            this.ReadRadioButton.Name = "ReadRadioButton";
            this.ReadRadioButton.Size = new System.Drawing.Size(77, 24);
            this.ReadRadioButton.TabIndex = 2;
            this.ReadRadioButton.TabStop = true;
            this.ReadRadioButton.Text = "读取:";
            this.ReadRadioButton.UseVisualStyleBackColor = true;
            // 
            // YesButton
            // 
            this.YesButton.Location = new System.Drawing.Point(110, 186);
            this.YesButton.Name = "YesButton";
            this.YesButton.Size = new System.Drawing.Size(75, 40);
            this.YesButton.TabIndex = 0;
            this.YesButton.Text = "确定";
            this.YesButton.UseVisualStyleBackColor = true;
            this.YesButton.Click += new System.EventHandler(this.YesButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("黑体", 20F);
            this.label1.Location = new System.Drawing.Point(195, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 27);
            this.label1.TabIndex = 6;
            this.label1.Text = "-";
            // 
            // NoButton
            // 
            this.NoButton.Location = new System.Drawing.Point(280, 186);
            this.NoButton.Name = "NoButton";
            this.NoButton.Size = new System.Drawing.Size(75, 40);
            this.NoButton.TabIndex = 1;
            this.NoButton.Text = "取消";
            this.NoButton.UseVisualStyleBackColor = true;
            this.NoButton.Click += new System.EventHandler(this.NoButton_Click);
            // 
            // AllRadioButton
            // 
            this.AllRadioButton.AutoSize = true;
            this.AllRadioButton.Font = new System.Drawing.Font("黑体", 15F);
            this.AllRadioButton.Location = new System.Drawing.Point(26, 119);
            this.AllRadioButton.Name = "AllRadioButton";
            this.AllRadioButton.Size = new System.Drawing.Size(67, 24);
            this.AllRadioButton.TabIndex = 3;
            this.AllRadioButton.Text = "全部";
            this.AllRadioButton.UseVisualStyleBackColor = true;
            // 
            // MaxTextBox
            // 
            this.MaxTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MaxTextBox.Font = new System.Drawing.Font("黑体", 15F);
            this.MaxTextBox.Location = new System.Drawing.Point(230, 68);
            this.MaxTextBox.Name = "MaxTextBox";
            this.MaxTextBox.Size = new System.Drawing.Size(67, 30);
            this.MaxTextBox.TabIndex = 5;
            this.MaxTextBox.Text = "100";
            this.MaxTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MaxTextBox.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // MinTextBox
            // 
            this.MinTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MinTextBox.Font = new System.Drawing.Font("黑体", 15F);
            this.MinTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.MinTextBox.Location = new System.Drawing.Point(122, 68);
            this.MinTextBox.Name = "MinTextBox";
            this.MinTextBox.Size = new System.Drawing.Size(67, 30);
            this.MinTextBox.TabIndex = 4;
            this.MinTextBox.Text = "1";
            this.MinTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MinTextBox.TextChanged += new System.EventHandler(this.MinTextBox_TextChanged);
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.progressBar1.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.progressBar1.Location = new System.Drawing.Point(23, 559);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(674, 41);
            this.progressBar1.TabIndex = 24;
            this.progressBar1.Visible = false;
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Location = new System.Drawing.Point(750, 494);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(53, 12);
            this.StatusLabel.TabIndex = 18;
            this.StatusLabel.Text = "状态信息";
            // 
            // DoLabel
            // 
            this.DoLabel.AutoSize = true;
            this.DoLabel.Location = new System.Drawing.Point(750, 141);
            this.DoLabel.Name = "DoLabel";
            this.DoLabel.Size = new System.Drawing.Size(29, 12);
            this.DoLabel.TabIndex = 4;
            this.DoLabel.Text = "操作";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.ReadButton);
            this.panel2.Controls.Add(this.OutButton);
            this.panel2.Controls.Add(this.SaveButton);
            this.panel2.Controls.Add(this.ClearButton);
            this.panel2.Location = new System.Drawing.Point(727, 125);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(143, 330);
            this.panel2.TabIndex = 22;
            // 
            // ReadButton
            // 
            this.ReadButton.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.ReadButton.Location = new System.Drawing.Point(15, 21);
            this.ReadButton.Name = "ReadButton";
            this.ReadButton.Size = new System.Drawing.Size(110, 46);
            this.ReadButton.TabIndex = 0;
            this.ReadButton.Text = "读取";
            this.ReadButton.UseVisualStyleBackColor = false;
            this.ReadButton.Click += new System.EventHandler(this.ReadButton_Click);
            // 
            // OutButton
            // 
            this.OutButton.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.OutButton.Location = new System.Drawing.Point(15, 255);
            this.OutButton.Name = "OutButton";
            this.OutButton.Size = new System.Drawing.Size(110, 46);
            this.OutButton.TabIndex = 3;
            this.OutButton.Text = "退出";
            this.OutButton.UseVisualStyleBackColor = false;
            this.OutButton.Click += new System.EventHandler(this.OutButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.SaveButton.Location = new System.Drawing.Point(15, 100);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(111, 46);
            this.SaveButton.TabIndex = 1;
            this.SaveButton.Text = "保存";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.button6_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.ClearButton.Location = new System.Drawing.Point(15, 178);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(111, 46);
            this.ClearButton.TabIndex = 2;
            this.ClearButton.Text = "数据清除";
            this.ClearButton.UseVisualStyleBackColor = false;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ComTextBox);
            this.panel1.Controls.Add(this.OpenTextBox);
            this.panel1.Controls.Add(this.IsSuccessTextBox);
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Location = new System.Drawing.Point(727, 500);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(143, 102);
            this.panel1.TabIndex = 21;
            // 
            // ComTextBox
            // 
            this.ComTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ComTextBox.Location = new System.Drawing.Point(14, 14);
            this.ComTextBox.Name = "ComTextBox";
            this.ComTextBox.ReadOnly = true;
            this.ComTextBox.Size = new System.Drawing.Size(111, 21);
            this.ComTextBox.TabIndex = 14;
            this.ComTextBox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // OpenTextBox
            // 
            this.OpenTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.OpenTextBox.Location = new System.Drawing.Point(14, 32);
            this.OpenTextBox.Name = "OpenTextBox";
            this.OpenTextBox.ReadOnly = true;
            this.OpenTextBox.Size = new System.Drawing.Size(111, 21);
            this.OpenTextBox.TabIndex = 15;
            // 
            // IsSuccessTextBox
            // 
            this.IsSuccessTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.IsSuccessTextBox.Location = new System.Drawing.Point(14, 52);
            this.IsSuccessTextBox.Name = "IsSuccessTextBox";
            this.IsSuccessTextBox.ReadOnly = true;
            this.IsSuccessTextBox.Size = new System.Drawing.Size(111, 21);
            this.IsSuccessTextBox.TabIndex = 17;
            // 
            // textBox3
            // 
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox3.Location = new System.Drawing.Point(14, 68);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(111, 21);
            this.textBox3.TabIndex = 16;
            // 
            // comports
            // 
            this.comports.FormattingEnabled = true;
            this.comports.Location = new System.Drawing.Point(800, 50);
            this.comports.Name = "comports";
            this.comports.Size = new System.Drawing.Size(50, 20);
            this.comports.TabIndex = 1;
            this.comports.SelectedIndexChanged += new System.EventHandler(this.comports_SelectedIndexChanged);
            // 
            // CommunicationLabel
            // 
            this.CommunicationLabel.AutoSize = true;
            this.CommunicationLabel.Location = new System.Drawing.Point(750, 28);
            this.CommunicationLabel.Name = "CommunicationLabel";
            this.CommunicationLabel.Size = new System.Drawing.Size(29, 12);
            this.CommunicationLabel.TabIndex = 18;
            this.CommunicationLabel.Text = "通信";
            // 
            // VersionPanel
            // 
            this.VersionPanel.BackColor = System.Drawing.Color.LightGray;
            this.VersionPanel.Controls.Add(this.VersionButton);
            this.VersionPanel.Controls.Add(this.label7);
            this.VersionPanel.Location = new System.Drawing.Point(230, 247);
            this.VersionPanel.Name = "VersionPanel";
            this.VersionPanel.Size = new System.Drawing.Size(285, 117);
            this.VersionPanel.TabIndex = 10;
            this.VersionPanel.TabStop = true;
            this.VersionPanel.Visible = false;
            // 
            // VersionButton
            // 
            this.VersionButton.Location = new System.Drawing.Point(196, 75);
            this.VersionButton.Name = "VersionButton";
            this.VersionButton.Size = new System.Drawing.Size(75, 29);
            this.VersionButton.TabIndex = 1;
            this.VersionButton.Text = "确定";
            this.VersionButton.UseVisualStyleBackColor = true;
            this.VersionButton.Click += new System.EventHandler(this.VersionButton_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 33);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(233, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "当前版本：V2.0 更新时间：2024年4月19日";
            // 
            // COMlabel
            // 
            this.COMlabel.AutoSize = true;
            this.COMlabel.Font = new System.Drawing.Font("宋体", 11F);
            this.COMlabel.Location = new System.Drawing.Point(750, 50);
            this.COMlabel.Name = "COMlabel";
            this.COMlabel.Size = new System.Drawing.Size(37, 15);
            this.COMlabel.TabIndex = 1;
            this.COMlabel.Text = "串口";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(727, 34);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(143, 50);
            this.flowLayoutPanel1.TabIndex = 12;
            // 
            // DataGridView1
            // 
            this.DataGridView1.AllowUserToAddRows = false;
            this.DataGridView1.AllowUserToDeleteRows = false;
            this.DataGridView1.AllowUserToOrderColumns = true;
            this.DataGridView1.AutoGenerateColumns = false;
            this.DataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DataGridView1.BackgroundColor = System.Drawing.SystemColors.Menu;
            this.DataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Groups,
            this.I1,
            this.I2,
            this.I3,
            this.Time,
            this.elec});
            this.DataGridView1.DataSource = this.dataSet1;
            this.DataGridView1.Location = new System.Drawing.Point(23, 147);
            this.DataGridView1.Name = "DataGridView1";
            this.DataGridView1.ReadOnly = true;
            this.DataGridView1.RowTemplate.Height = 23;
            this.DataGridView1.Size = new System.Drawing.Size(674, 415);
            this.DataGridView1.TabIndex = 4;
            this.DataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // Groups
            // 
            this.Groups.DataPropertyName = "组数";
            this.Groups.FillWeight = 60F;
            this.Groups.HeaderText = "组数";
            this.Groups.Name = "Groups";
            this.Groups.ReadOnly = true;
            // 
            // I1
            // 
            this.I1.DataPropertyName = "一路电流";
            this.I1.FillWeight = 60F;
            this.I1.HeaderText = "一路电流";
            this.I1.Name = "I1";
            this.I1.ReadOnly = true;
            // 
            // I2
            // 
            this.I2.DataPropertyName = "二路电流";
            this.I2.FillWeight = 60F;
            this.I2.HeaderText = "二路电流";
            this.I2.Name = "I2";
            this.I2.ReadOnly = true;
            this.I2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // I3
            // 
            this.I3.DataPropertyName = "三路电流";
            this.I3.FillWeight = 60F;
            this.I3.HeaderText = "三路电流";
            this.I3.Name = "I3";
            this.I3.ReadOnly = true;
            // 
            // Time
            // 
            this.Time.DataPropertyName = "时间";
            this.Time.HeaderText = "时间";
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            // 
            // elec
            // 
            this.elec.DataPropertyName = "电量";
            this.elec.HeaderText = "电量";
            this.elec.Name = "elec";
            this.elec.ReadOnly = true;
            this.elec.Visible = false;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.DoToolStripMenuItem,
            this.VersionToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(882, 25);
            this.menuStrip1.TabIndex = 12;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveToolStripMenuItem,
            this.OutToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.FileToolStripMenuItem.Text = "文件";
            // 
            // SaveToolStripMenuItem
            // 
            this.SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
            this.SaveToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.SaveToolStripMenuItem.Text = "保存";
            this.SaveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // OutToolStripMenuItem
            // 
            this.OutToolStripMenuItem.Name = "OutToolStripMenuItem";
            this.OutToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.OutToolStripMenuItem.Text = "退出";
            this.OutToolStripMenuItem.Click += new System.EventHandler(this.OutToolStripMenuItem_Click);
            // 
            // DoToolStripMenuItem
            // 
            this.DoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReadToolStripMenuItem,
            this.ClearToolStripMenuItem});
            this.DoToolStripMenuItem.Name = "DoToolStripMenuItem";
            this.DoToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.DoToolStripMenuItem.Text = "操作";
            // 
            // ReadToolStripMenuItem
            // 
            this.ReadToolStripMenuItem.Name = "ReadToolStripMenuItem";
            this.ReadToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.ReadToolStripMenuItem.Text = "读取";
            this.ReadToolStripMenuItem.Click += new System.EventHandler(this.ReadToolStripMenuItem_Click);
            // 
            // ClearToolStripMenuItem
            // 
            this.ClearToolStripMenuItem.Name = "ClearToolStripMenuItem";
            this.ClearToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.ClearToolStripMenuItem.Text = "数据清除";
            this.ClearToolStripMenuItem.Click += new System.EventHandler(this.ClearToolStripMenuItem_Click);
            // 
            // VersionToolStripMenuItem
            // 
            this.VersionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NowVersionToolStripMenuItem});
            this.VersionToolStripMenuItem.Name = "VersionToolStripMenuItem";
            this.VersionToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.VersionToolStripMenuItem.Text = "版本";
            // 
            // NowVersionToolStripMenuItem
            // 
            this.NowVersionToolStripMenuItem.Name = "NowVersionToolStripMenuItem";
            this.NowVersionToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.NowVersionToolStripMenuItem.Text = "当前版本";
            this.NowVersionToolStripMenuItem.Click += new System.EventHandler(this.NowVersionToolStripMenuItem_Click);
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 115200;
            this.serialPort1.PortName = "-1";
            this.serialPort1.WriteBufferSize = 256;
            this.serialPort1.WriteTimeout = 200;
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.SerialPort1_DataReceived);
            // 
            // ConnTimer
            // 
            this.ConnTimer.Interval = 1000;
            this.ConnTimer.Tick += new System.EventHandler(this.ConnTimer_Tick_1);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 688);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "三通道电流监控软件";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.GetDataDialog.ResumeLayout(false);
            this.GetDataDialog.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.VersionPanel.ResumeLayout(false);
            this.VersionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ReadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem VersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NowVersionToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label COMlabel;
        private System.Windows.Forms.ComboBox comports;
        private System.Windows.Forms.TextBox ComTextBox;
        private System.Windows.Forms.TextBox OpenTextBox;
        private System.Windows.Forms.TextBox IsSuccessTextBox;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label CommunicationLabel;
        private System.Windows.Forms.Button ReadButton;
        private System.Windows.Forms.Button OutButton;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Label DoLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label StatusLabel;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.GroupBox GetDataDialog;
        private System.Windows.Forms.Button YesButton;
        private System.Windows.Forms.Button NoButton;
        private System.Windows.Forms.RadioButton ReadRadioButton;
        private System.Windows.Forms.RadioButton AllRadioButton;
        private System.Windows.Forms.TextBox MinTextBox;
        private System.Windows.Forms.TextBox MaxTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Data.DataSet dataSet1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer ConnTimer;
        private System.Windows.Forms.Panel VersionPanel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button VersionButton;
        private System.Windows.Forms.DataGridView DataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Groups;
        private System.Windows.Forms.DataGridViewTextBoxColumn I1;
        private System.Windows.Forms.DataGridViewTextBoxColumn I2;
        private System.Windows.Forms.DataGridViewTextBoxColumn I3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private System.Windows.Forms.DataGridViewTextBoxColumn elec;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
    }
}
