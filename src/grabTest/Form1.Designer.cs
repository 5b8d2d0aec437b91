namespace grabTest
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.btn_Connect = new System.Windows.Forms.Button();
            this.btn_Grab = new System.Windows.Forms.Button();
            this.btn_Disconnect = new System.Windows.Forms.Button();
            this.btn_FreeObj = new System.Windows.Forms.Button();
            this.btn_EnumCam = new System.Windows.Forms.Button();
            this.btn_Stop = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Btn_rFreq = new System.Windows.Forms.Button();
            this.Btn_rTriger = new System.Windows.Forms.Button();
            this.Btn_rExpo = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.LvVersion = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.Btn_wFreq = new System.Windows.Forms.Button();
            this.Btn_wExpo = new System.Windows.Forms.Button();
            this.Btn_wTriger = new System.Windows.Forms.Button();
            this.freq = new System.Windows.Forms.TextBox();
            this.expo = new System.Windows.Forms.TextBox();
            this.triger = new System.Windows.Forms.TextBox();
            this.WRStatus = new System.Windows.Forms.Label();
            this.direction = new System.Windows.Forms.Label();
            this.direct = new System.Windows.Forms.Label();
            this.lineout = new System.Windows.Forms.TextBox();
            this.Btn_wLineout = new System.Windows.Forms.Button();
            this.Btn_rLineout = new System.Windows.Forms.Button();
            this.isHistOn = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Connect
            // 
            this.btn_Connect.Location = new System.Drawing.Point(445, 615);
            this.btn_Connect.Margin = new System.Windows.Forms.Padding(4);
            this.btn_Connect.Name = "btn_Connect";
            this.btn_Connect.Size = new System.Drawing.Size(101, 46);
            this.btn_Connect.TabIndex = 1;
            this.btn_Connect.Text = "Connecting";
            this.btn_Connect.UseVisualStyleBackColor = true;
            this.btn_Connect.Click += new System.EventHandler(this.btn_Connect_Click);
            // 
            // btn_Grab
            // 
            this.btn_Grab.Location = new System.Drawing.Point(572, 615);
            this.btn_Grab.Margin = new System.Windows.Forms.Padding(4);
            this.btn_Grab.Name = "btn_Grab";
            this.btn_Grab.Size = new System.Drawing.Size(101, 46);
            this.btn_Grab.TabIndex = 2;
            this.btn_Grab.Text = "Start";
            this.btn_Grab.UseVisualStyleBackColor = true;
            this.btn_Grab.Click += new System.EventHandler(this.btn_Grab_Click);
            // 
            // btn_Disconnect
            // 
            this.btn_Disconnect.Location = new System.Drawing.Point(845, 615);
            this.btn_Disconnect.Margin = new System.Windows.Forms.Padding(4);
            this.btn_Disconnect.Name = "btn_Disconnect";
            this.btn_Disconnect.Size = new System.Drawing.Size(101, 46);
            this.btn_Disconnect.TabIndex = 3;
            this.btn_Disconnect.Text = "Disconnect";
            this.btn_Disconnect.UseVisualStyleBackColor = true;
            this.btn_Disconnect.Click += new System.EventHandler(this.btn_Disconnect_Click);
            // 
            // btn_FreeObj
            // 
            this.btn_FreeObj.Location = new System.Drawing.Point(1109, 615);
            this.btn_FreeObj.Margin = new System.Windows.Forms.Padding(4);
            this.btn_FreeObj.Name = "btn_FreeObj";
            this.btn_FreeObj.Size = new System.Drawing.Size(101, 46);
            this.btn_FreeObj.TabIndex = 4;
            this.btn_FreeObj.Text = "Release object";
            this.btn_FreeObj.UseVisualStyleBackColor = true;
            this.btn_FreeObj.Click += new System.EventHandler(this.btn_FreeObj_Click);
            // 
            // btn_EnumCam
            // 
            this.btn_EnumCam.Location = new System.Drawing.Point(306, 615);
            this.btn_EnumCam.Margin = new System.Windows.Forms.Padding(4);
            this.btn_EnumCam.Name = "btn_EnumCam";
            this.btn_EnumCam.Size = new System.Drawing.Size(108, 46);
            this.btn_EnumCam.TabIndex = 5;
            this.btn_EnumCam.Text = "Enumeration camera";
            this.btn_EnumCam.UseVisualStyleBackColor = true;
            this.btn_EnumCam.Click += new System.EventHandler(this.btn_EnumCam_Click);
            // 
            // btn_Stop
            // 
            this.btn_Stop.Location = new System.Drawing.Point(709, 615);
            this.btn_Stop.Margin = new System.Windows.Forms.Padding(4);
            this.btn_Stop.Name = "btn_Stop";
            this.btn_Stop.Size = new System.Drawing.Size(101, 46);
            this.btn_Stop.TabIndex = 6;
            this.btn_Stop.Text = "Stop";
            this.btn_Stop.UseVisualStyleBackColor = true;
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(28, 15);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(940, 575);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // Btn_rFreq
            // 
            this.Btn_rFreq.Location = new System.Drawing.Point(1000, 241);
            this.Btn_rFreq.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_rFreq.Name = "Btn_rFreq";
            this.Btn_rFreq.Size = new System.Drawing.Size(101, 46);
            this.Btn_rFreq.TabIndex = 8;
            this.Btn_rFreq.Text = "Read line frequency";
            this.Btn_rFreq.UseVisualStyleBackColor = true;
            this.Btn_rFreq.Click += new System.EventHandler(this.Btn_ReadFreq_Click);
            // 
            // Btn_rTriger
            // 
            this.Btn_rTriger.Location = new System.Drawing.Point(1000, 378);
            this.Btn_rTriger.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_rTriger.Name = "Btn_rTriger";
            this.Btn_rTriger.Size = new System.Drawing.Size(101, 46);
            this.Btn_rTriger.TabIndex = 9;
            this.Btn_rTriger.Text = "Trigger mode";
            this.Btn_rTriger.UseVisualStyleBackColor = true;
            this.Btn_rTriger.Click += new System.EventHandler(this.Btn_ReadTriger_Click);
            // 
            // Btn_rExpo
            // 
            this.Btn_rExpo.Location = new System.Drawing.Point(1000, 310);
            this.Btn_rExpo.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_rExpo.Name = "Btn_rExpo";
            this.Btn_rExpo.Size = new System.Drawing.Size(101, 46);
            this.Btn_rExpo.TabIndex = 10;
            this.Btn_rExpo.Text = "Exposure time";
            this.Btn_rExpo.UseVisualStyleBackColor = true;
            this.Btn_rExpo.Click += new System.EventHandler(this.Btn_ReadExpo_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DisplayMember = "0";
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "1-8",
            "2-9",
            "3-10",
            "4-11",
            "5-12",
            "6-13",
            "7-14",
            "8-15",
            "False Color"});
            this.comboBox1.Location = new System.Drawing.Point(1158, 80);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(101, 23);
            this.comboBox1.TabIndex = 12;
            this.comboBox1.ValueMember = "0";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1009, 61);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(207, 15);
            this.label1.TabIndex = 13;
            this.label1.Text = "Shift the original image:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1007, 28);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 15);
            this.label2.TabIndex = 14;
            this.label2.Text = "Write Valid Bits:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(25, 630);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 15);
            this.label5.TabIndex = 21;
            this.label5.Text = "version:";
            // 
            // LvVersion
            // 
            this.LvVersion.AutoSize = true;
            this.LvVersion.Location = new System.Drawing.Point(105, 630);
            this.LvVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LvVersion.Name = "LvVersion";
            this.LvVersion.Size = new System.Drawing.Size(0, 15);
            this.LvVersion.TabIndex = 22;
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "8",
            "10",
            "12",
            "14"});
            this.comboBox2.Location = new System.Drawing.Point(1158, 25);
            this.comboBox2.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(101, 23);
            this.comboBox2.TabIndex = 23;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // Btn_wFreq
            // 
            this.Btn_wFreq.Location = new System.Drawing.Point(1109, 241);
            this.Btn_wFreq.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_wFreq.Name = "Btn_wFreq";
            this.Btn_wFreq.Size = new System.Drawing.Size(101, 46);
            this.Btn_wFreq.TabIndex = 24;
            this.Btn_wFreq.Text = "Write Line Frequency";
            this.Btn_wFreq.UseVisualStyleBackColor = true;
            this.Btn_wFreq.Click += new System.EventHandler(this.Btn_wFreq_Click);
            // 
            // Btn_wExpo
            // 
            this.Btn_wExpo.Location = new System.Drawing.Point(1109, 310);
            this.Btn_wExpo.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_wExpo.Name = "Btn_wExpo";
            this.Btn_wExpo.Size = new System.Drawing.Size(101, 46);
            this.Btn_wExpo.TabIndex = 25;
            this.Btn_wExpo.Text = "SET";
            this.Btn_wExpo.UseVisualStyleBackColor = true;
            this.Btn_wExpo.Click += new System.EventHandler(this.Btn_wExpo_Click);
            // 
            // Btn_wTriger
            // 
            this.Btn_wTriger.Location = new System.Drawing.Point(1109, 378);
            this.Btn_wTriger.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_wTriger.Name = "Btn_wTriger";
            this.Btn_wTriger.Size = new System.Drawing.Size(101, 46);
            this.Btn_wTriger.TabIndex = 27;
            this.Btn_wTriger.Text = "SET";
            this.Btn_wTriger.UseVisualStyleBackColor = true;
            this.Btn_wTriger.Click += new System.EventHandler(this.Btn_wTriger_Click);
            // 
            // freq
            // 
            this.freq.Location = new System.Drawing.Point(1219, 252);
            this.freq.Margin = new System.Windows.Forms.Padding(4);
            this.freq.Name = "freq";
            this.freq.Size = new System.Drawing.Size(72, 25);
            this.freq.TabIndex = 28;
            this.freq.Text = "0";
            // 
            // expo
            // 
            this.expo.Location = new System.Drawing.Point(1219, 321);
            this.expo.Margin = new System.Windows.Forms.Padding(4);
            this.expo.Name = "expo";
            this.expo.Size = new System.Drawing.Size(72, 25);
            this.expo.TabIndex = 29;
            this.expo.Text = "0";
            // 
            // triger
            // 
            this.triger.Location = new System.Drawing.Point(1219, 388);
            this.triger.Margin = new System.Windows.Forms.Padding(4);
            this.triger.Name = "triger";
            this.triger.Size = new System.Drawing.Size(72, 25);
            this.triger.TabIndex = 31;
            this.triger.Text = "0";
            // 
            // WRStatus
            // 
            this.WRStatus.AutoSize = true;
            this.WRStatus.Location = new System.Drawing.Point(997, 525);
            this.WRStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.WRStatus.Name = "WRStatus";
            this.WRStatus.Size = new System.Drawing.Size(0, 15);
            this.WRStatus.TabIndex = 32;
            // 
            // direction
            // 
            this.direction.AutoSize = true;
            this.direction.Location = new System.Drawing.Point(1009, 132);
            this.direction.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.direction.Name = "direction";
            this.direction.Size = new System.Drawing.Size(158, 15);
            this.direction.TabIndex = 33;
            this.direction.Text = "current direction：";
            // 
            // direct
            // 
            this.direct.AutoSize = true;
            this.direct.Location = new System.Drawing.Point(1175, 132);
            this.direct.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.direct.Name = "direct";
            this.direct.Size = new System.Drawing.Size(15, 15);
            this.direct.TabIndex = 34;
            this.direct.Text = "0";
            // 
            // lineout
            // 
            this.lineout.Location = new System.Drawing.Point(1219, 456);
            this.lineout.Margin = new System.Windows.Forms.Padding(4);
            this.lineout.Name = "lineout";
            this.lineout.Size = new System.Drawing.Size(72, 25);
            this.lineout.TabIndex = 37;
            this.lineout.Text = "0";
            // 
            // Btn_wLineout
            // 
            this.Btn_wLineout.Location = new System.Drawing.Point(1109, 446);
            this.Btn_wLineout.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_wLineout.Name = "Btn_wLineout";
            this.Btn_wLineout.Size = new System.Drawing.Size(101, 55);
            this.Btn_wLineout.TabIndex = 36;
            this.Btn_wLineout.Text = "SET";
            this.Btn_wLineout.UseVisualStyleBackColor = true;
            this.Btn_wLineout.Click += new System.EventHandler(this.Btn_wLineout_Click);
            // 
            // Btn_rLineout
            // 
            this.Btn_rLineout.Location = new System.Drawing.Point(1000, 446);
            this.Btn_rLineout.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_rLineout.Name = "Btn_rLineout";
            this.Btn_rLineout.Size = new System.Drawing.Size(101, 55);
            this.Btn_rLineout.TabIndex = 35;
            this.Btn_rLineout.Text = "Number of output lines";
            this.Btn_rLineout.UseVisualStyleBackColor = true;
            this.Btn_rLineout.Click += new System.EventHandler(this.Btn_rLineout_Click);
            // 
            // isHistOn
            // 
            this.isHistOn.AutoSize = true;
            this.isHistOn.Location = new System.Drawing.Point(1012, 185);
            this.isHistOn.Margin = new System.Windows.Forms.Padding(4);
            this.isHistOn.Name = "isHistOn";
            this.isHistOn.Size = new System.Drawing.Size(205, 19);
            this.isHistOn.TabIndex = 38;
            this.isHistOn.Text = "histogram equalization";
            this.isHistOn.UseVisualStyleBackColor = true;
            this.isHistOn.CheckedChanged += new System.EventHandler(this.isHistOn_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(983, 615);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(101, 46);
            this.button1.TabIndex = 39;
            this.button1.Text = "Captrue";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1309, 691);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.isHistOn);
            this.Controls.Add(this.lineout);
            this.Controls.Add(this.Btn_wLineout);
            this.Controls.Add(this.Btn_rLineout);
            this.Controls.Add(this.direct);
            this.Controls.Add(this.direction);
            this.Controls.Add(this.WRStatus);
            this.Controls.Add(this.triger);
            this.Controls.Add(this.expo);
            this.Controls.Add(this.freq);
            this.Controls.Add(this.Btn_wTriger);
            this.Controls.Add(this.Btn_wExpo);
            this.Controls.Add(this.Btn_wFreq);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.LvVersion);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.Btn_rExpo);
            this.Controls.Add(this.Btn_rTriger);
            this.Controls.Add(this.Btn_rFreq);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btn_Stop);
            this.Controls.Add(this.btn_EnumCam);
            this.Controls.Add(this.btn_Disconnect);
            this.Controls.Add(this.btn_FreeObj);
            this.Controls.Add(this.btn_Grab);
            this.Controls.Add(this.btn_Connect);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximumSize = new System.Drawing.Size(1327, 738);
            this.MinimumSize = new System.Drawing.Size(1327, 738);
            this.Name = "Form1";
            this.Text = "cyriNor_SDK For C#";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btn_Connect;
        private System.Windows.Forms.Button btn_Grab;
        private System.Windows.Forms.Button btn_Disconnect;
        private System.Windows.Forms.Button btn_FreeObj;
        private System.Windows.Forms.Button btn_EnumCam;
        private System.Windows.Forms.Button btn_Stop;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button Btn_rFreq;
        private System.Windows.Forms.Button Btn_rTriger;
        private System.Windows.Forms.Button Btn_rExpo;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label LvVersion;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Button Btn_wFreq;
        private System.Windows.Forms.Button Btn_wExpo;
        private System.Windows.Forms.Button Btn_wTriger;
        private System.Windows.Forms.TextBox freq;
        private System.Windows.Forms.TextBox expo;
        private System.Windows.Forms.TextBox triger;
        private System.Windows.Forms.Label WRStatus;
        private System.Windows.Forms.Label direction;
        private System.Windows.Forms.Label direct;
        private System.Windows.Forms.TextBox lineout;
        private System.Windows.Forms.Button Btn_wLineout;
        private System.Windows.Forms.Button Btn_rLineout;
        private System.Windows.Forms.CheckBox isHistOn;
        private System.Windows.Forms.Button button1;
    }
}
