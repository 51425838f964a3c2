namespace ir_kit {
	partial class Form1 {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing){
			if(disposing && (components != null)){
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			this.portLabel = new System.Windows.Forms.Label();
			this.portBox = new System.Windows.Forms.TextBox();
			this.baudBox = new System.Windows.Forms.TextBox();
			this.openButton = new System.Windows.Forms.Button();
			this.shieldBox = new System.Windows.Forms.GroupBox();
			this.receiveButton = new System.Windows.Forms.Button();
			this.sendButton = new System.Windows.Forms.Button();
			this.falconLabel = new System.Windows.Forms.Label();
			this.falconCh = new System.Windows.Forms.NumericUpDown();
			this.falconUd = new System.Windows.Forms.NumericUpDown();
			this.falconFb = new System.Windows.Forms.NumericUpDown();
			this.falconLr = new System.Windows.Forms.NumericUpDown();
			this.falconTr = new System.Windows.Forms.NumericUpDown();
			this.falconButton = new System.Windows.Forms.Button();
			this.beeLabel = new System.Windows.Forms.Label();
			this.beeCh = new System.Windows.Forms.NumericUpDown();
			this.beeUd = new System.Windows.Forms.NumericUpDown();
			this.beeLr = new System.Windows.Forms.NumericUpDown();
			this.beeTr = new System.Windows.Forms.NumericUpDown();
			this.beeButton = new System.Windows.Forms.Button();
			this.frameList = new System.Windows.Forms.ListBox();
			this.saveButton = new System.Windows.Forms.Button();
			this.loadButton = new System.Windows.Forms.Button();
			this.outputBox = new System.Windows.Forms.TextBox();
			this.bandLabel = new System.Windows.Forms.Label();
			this.bandPortBox = new System.Windows.Forms.TextBox();
			this.connectButton = new System.Windows.Forms.Button();
			this.bandBox = new System.Windows.Forms.TextBox();
			this.bandTimer = new System.Windows.Forms.Timer(this.components);
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.shieldBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// portLabel
			// 
			this.portLabel.AutoSize = true;
			this.portLabel.Location = new System.Drawing.Point(12, 15);
			this.portLabel.Text = "IR shield port, baud:";
			// 
			// portBox
			// 
			this.portBox.Location = new System.Drawing.Point(140, 12);
			this.portBox.Size = new System.Drawing.Size(150, 20);
			// 
			// baudBox
			// 
			this.baudBox.Location = new System.Drawing.Point(296, 12);
			this.baudBox.Size = new System.Drawing.Size(70, 20);
			this.baudBox.Text = "9600";
			// 
			// openButton
			// 
			this.openButton.Location = new System.Drawing.Point(372, 10);
			this.openButton.Size = new System.Drawing.Size(75, 23);
			this.openButton.Text = "Open";
			this.openButton.Click += new System.EventHandler(this.openButton_Click);
			// 
			// shieldBox
			// 
			this.shieldBox.Controls.Add(this.receiveButton);
			this.shieldBox.Controls.Add(this.sendButton);
			this.shieldBox.Controls.Add(this.falconLabel);
			this.shieldBox.Controls.Add(this.falconCh);
			this.shieldBox.Controls.Add(this.falconUd);
			this.shieldBox.Controls.Add(this.falconFb);
			this.shieldBox.Controls.Add(this.falconLr);
			this.shieldBox.Controls.Add(this.falconTr);
			this.shieldBox.Controls.Add(this.falconButton);
			this.shieldBox.Controls.Add(this.beeLabel);
			this.shieldBox.Controls.Add(this.beeCh);
			this.shieldBox.Controls.Add(this.beeUd);
			this.shieldBox.Controls.Add(this.beeLr);
			this.shieldBox.Controls.Add(this.beeTr);
			this.shieldBox.Controls.Add(this.beeButton);
			this.shieldBox.Enabled = false;
			this.shieldBox.Location = new System.Drawing.Point(12, 40);
			this.shieldBox.Size = new System.Drawing.Size(576, 110);
			this.shieldBox.Text = "IR shield";
			// 
			// receiveButton
			// 
			this.receiveButton.Location = new System.Drawing.Point(6, 19);
			this.receiveButton.Size = new System.Drawing.Size(75, 23);
			this.receiveButton.Text = "Receive";
			this.receiveButton.Click += new System.EventHandler(this.receiveButton_Click);
			// 
			// sendButton
			// 
			this.sendButton.Location = new System.Drawing.Point(87, 19);
			this.sendButton.Size = new System.Drawing.Size(75, 23);
			this.sendButton.Text = "Send";
			this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
			// 
			// falconLabel
			// 
			this.falconLabel.AutoSize = true;
			this.falconLabel.Location = new System.Drawing.Point(6, 53);
			this.falconLabel.Text = "Falcon ch, ud, fb, lr, tr:";
			// 
			// falconCh
			// 
			this.falconCh.Location = new System.Drawing.Point(150, 51);
			this.falconCh.Maximum = new decimal(new int[] {3, 0, 0, 0});
			this.falconCh.Size = new System.Drawing.Size(45, 20);
			// 
			// falconUd
			// 
			this.falconUd.Location = new System.Drawing.Point(201, 51);
			this.falconUd.Maximum = new decimal(new int[] {63, 0, 0, 0});
			this.falconUd.Size = new System.Drawing.Size(45, 20);
			// 
			// falconFb
			// 
			this.falconFb.Location = new System.Drawing.Point(252, 51);
			this.falconFb.Maximum = new decimal(new int[] {15, 0, 0, 0});
			this.falconFb.Minimum = new decimal(new int[] {15, 0, 0, -2147483648});
			this.falconFb.Size = new System.Drawing.Size(45, 20);
			// 
			// falconLr
			// 
			this.falconLr.Location = new System.Drawing.Point(303, 51);
			this.falconLr.Maximum = new decimal(new int[] {15, 0, 0, 0});
			this.falconLr.Minimum = new decimal(new int[] {15, 0, 0, -2147483648});
			this.falconLr.Size = new System.Drawing.Size(45, 20);
			// 
			// falconTr
			// 
			this.falconTr.Location = new System.Drawing.Point(354, 51);
			this.falconTr.Maximum = new decimal(new int[] {15, 0, 0, 0});
			this.falconTr.Minimum = new decimal(new int[] {15, 0, 0, -2147483648});
			this.falconTr.Size = new System.Drawing.Size(45, 20);
			// 
			// falconButton
			// 
			this.falconButton.Location = new System.Drawing.Point(405, 49);
			this.falconButton.Size = new System.Drawing.Size(90, 23);
			this.falconButton.Text = "Send Falcon";
			this.falconButton.Click += new System.EventHandler(this.falconButton_Click);
			// 
			// beeLabel
			// 
			this.beeLabel.AutoSize = true;
			this.beeLabel.Location = new System.Drawing.Point(6, 82);
			this.beeLabel.Text = "MiniBee ch, ud, lr, tr:";
			// 
			// beeCh
			// 
			this.beeCh.Location = new System.Drawing.Point(150, 80);
			this.beeCh.Maximum = new decimal(new int[] {3, 0, 0, 0});
			this.beeCh.Size = new System.Drawing.Size(45, 20);
			// 
			// beeUd
			// 
			this.beeUd.Location = new System.Drawing.Point(201, 80);
			this.beeUd.Maximum = new decimal(new int[] {31, 0, 0, 0});
			this.beeUd.Size = new System.Drawing.Size(45, 20);
			// 
			// beeLr
			// 
			this.beeLr.Location = new System.Drawing.Point(252, 80);
			this.beeLr.Maximum = new decimal(new int[] {7, 0, 0, 0});
			this.beeLr.Size = new System.Drawing.Size(45, 20);
			// 
			// beeTr
			// 
			this.beeTr.Location = new System.Drawing.Point(303, 80);
			this.beeTr.Maximum = new decimal(new int[] {3, 0, 0, 0});
			this.beeTr.Size = new System.Drawing.Size(45, 20);
			// 
			// beeButton
			// 
			this.beeButton.Location = new System.Drawing.Point(405, 78);
			this.beeButton.Size = new System.Drawing.Size(90, 23);
			this.beeButton.Text = "Send MiniBee";
			this.beeButton.Click += new System.EventHandler(this.beeButton_Click);
			// 
			// frameList
			// 
			this.frameList.Location = new System.Drawing.Point(12, 156);
			this.frameList.Size = new System.Drawing.Size(150, 160);
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(12, 322);
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.Text = "Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// loadButton
			// 
			this.loadButton.Location = new System.Drawing.Point(93, 322);
			this.loadButton.Size = new System.Drawing.Size(69, 23);
			this.loadButton.Text = "Load";
			this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
			// 
			// outputBox
			// 
			this.outputBox.Location = new System.Drawing.Point(168, 156);
			this.outputBox.Multiline = true;
			this.outputBox.ReadOnly = true;
			this.outputBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.outputBox.Size = new System.Drawing.Size(420, 189);
			// 
			// bandLabel
			// 
			this.bandLabel.AutoSize = true;
			this.bandLabel.Location = new System.Drawing.Point(12, 360);
			this.bandLabel.Text = "BrainBand port:";
			// 
			// bandPortBox
			// 
			this.bandPortBox.Location = new System.Drawing.Point(140, 357);
			this.bandPortBox.Size = new System.Drawing.Size(150, 20);
			// 
			// connectButton
			// 
			this.connectButton.Location = new System.Drawing.Point(296, 355);
			this.connectButton.Size = new System.Drawing.Size(75, 23);
			this.connectButton.Text = "Connect";
			this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
			// 
			// bandBox
			// 
			this.bandBox.Location = new System.Drawing.Point(12, 384);
			this.bandBox.Multiline = true;
			this.bandBox.ReadOnly = true;
			this.bandBox.Size = new System.Drawing.Size(576, 170);
			// 
			// bandTimer
			// 
			this.bandTimer.Tick += new System.EventHandler(this.bandTimer_Tick);
			// 
			// Form1
			// 
			this.ClientSize = new System.Drawing.Size(600, 566);
			this.Controls.Add(this.bandBox);
			this.Controls.Add(this.connectButton);
			this.Controls.Add(this.bandPortBox);
			this.Controls.Add(this.bandLabel);
			this.Controls.Add(this.outputBox);
			this.Controls.Add(this.loadButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.frameList);
			this.Controls.Add(this.shieldBox);
			this.Controls.Add(this.openButton);
			this.Controls.Add(this.baudBox);
			this.Controls.Add(this.portBox);
			this.Controls.Add(this.portLabel);
			this.Name = "Form1";
			this.Text = "ir_kit";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.shieldBox.ResumeLayout(false);
			this.shieldBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.TextBox portBox;
		private System.Windows.Forms.TextBox baudBox;
		private System.Windows.Forms.Button openButton;
		private System.Windows.Forms.GroupBox shieldBox;
		private System.Windows.Forms.Button receiveButton;
		private System.Windows.Forms.Button sendButton;
		private System.Windows.Forms.Label falconLabel;
		private System.Windows.Forms.NumericUpDown falconCh;
		private System.Windows.Forms.NumericUpDown falconUd;
		private System.Windows.Forms.NumericUpDown falconFb;
		private System.Windows.Forms.NumericUpDown falconLr;
		private System.Windows.Forms.NumericUpDown falconTr;
		private System.Windows.Forms.Button falconButton;
		private System.Windows.Forms.Label beeLabel;
		private System.Windows.Forms.NumericUpDown beeCh;
		private System.Windows.Forms.NumericUpDown beeUd;
		private System.Windows.Forms.NumericUpDown beeLr;
		private System.Windows.Forms.NumericUpDown beeTr;
		private System.Windows.Forms.Button beeButton;
		private System.Windows.Forms.ListBox frameList;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button loadButton;
		private System.Windows.Forms.TextBox outputBox;
		private System.Windows.Forms.Label bandLabel;
		private System.Windows.Forms.TextBox bandPortBox;
		private System.Windows.Forms.Button connectButton;
		private System.Windows.Forms.TextBox bandBox;
		private System.Windows.Forms.Timer bandTimer;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
	}
}
