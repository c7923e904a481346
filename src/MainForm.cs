/*
 * Lets the user pick a serial port, open it, choose a frequency in hertz and send it as a decimal
 * text line. The setting controls stay disabled until the port opens, and disconnecting turns them
 * off again. A range radio button sets the trackbar's scale and the multiplier fstep. The trackbar
 * value times fstep feeds the numeric box, whose change handler redraws the unit label. A
 * frequency goes out through send_data when a range is clicked, the trackbar is released, or OK is
 * pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;  // Need this to use System.IO.Ports class for COM Port

namespace arduino_gen
{    
    public class MainForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ComboBox cbPort;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb6;
        private System.Windows.Forms.RadioButton rb5;
        private System.Windows.Forms.RadioButton rb4;
        private System.Windows.Forms.RadioButton rb3;
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.TrackBar ak1;
        private System.Windows.Forms.NumericUpDown seFreq;
        private System.Windows.Forms.Label lbFreq;
        private System.Windows.Forms.Button btnUrl;
        private System.Windows.Forms.Button btnDonate;

        /// <summary>
        /// All handlers share this port. Only the connect button opens it, and disconnect or form
        /// disposal closes it. PortName is changed only while it is closed.
        /// </summary>
        private SerialPort mySerialPort = new SerialPort();
        /// <summary>
        /// Multiplier from trackbar units to hertz, set by RangeClick. It starts at 1 to match rb1,
        /// which is checked at startup.
        /// </summary>
        private int fstep = 1;

        public MainForm()
        {
            InitializeComponent();
        }


    private void MainFormLoad(object sender, EventArgs e)
    {
      // PortName is only a default here and is replaced when the user picks an entry from the
      // list.
      mySerialPort.BaudRate = 9600;
		  mySerialPort.DataBits = 8;
		  mySerialPort.PortName = "COM1";
     	cbPort.Items.Clear();
      foreach (string s in SerialPort.GetPortNames())
      {
        cbPort.Items.Add(s);
      }  	
  		// With no ports found the combo box shows a notice, and Connect stays disabled because no
  		// selection can occur.
  		if (cbPort.Items.Count == 0)
      {
        cbPort.Text = "NO COM PORTS";
      }          
    }

    void BtnDisconnectClick(object sender, EventArgs e)
    {
      mySerialPort.Close();
      btnConnect.Enabled = true; 
      btnDisconnect.Enabled = false; 
      groupBox1.Enabled = false; 
      ak1.Enabled = false; 
      seFreq.Enabled = false;
      btnOK.Enabled = false;
      cbPort.Enabled = true;
    }
    
    void CbPortSelectedIndexChanged(object sender, EventArgs e)
    {
      btnConnect.Enabled = true;             
      // The port must be closed to rename it, which holds because cbPort is disabled while
      // connected.
      mySerialPort.PortName = cbPort.Text;
    }
    

    void BtnConnectClick(object sender, EventArgs e)
    {
       
      // If opening fails, the error is shown and every control stays in its disconnected state.
      try
      {
          mySerialPort.Open();
      }
      catch (Exception err)
      {
        System.Windows.Forms.MessageBox.Show(" Port Open Error: " + mySerialPort.PortName + "\n" + err); 
         return; 
      }     
    
      btnConnect.Enabled = false; 
      btnDisconnect.Enabled = true; 
      groupBox1.Enabled = true; 
      ak1.Enabled = true; 
      seFreq.Enabled = true;
      btnOK.Enabled = true;
      cbPort.Enabled = false;  
    }
    
    void send_data(int data)
    {
         // Sends nothing while closed, so moving the trackbar before connecting only updates the
         // display.
         if (!(mySerialPort.IsOpen)) { return;}
         // Clamps to the numeric box's own range of 1 to 8,000,000.
         if (data > 8000000) data = 8000000; else if (data < 1) data = 1; 
         mySerialPort.WriteLine(data.ToString() + "\n\r");
    }
    
    void BtnOKClick(object sender, EventArgs e)
    {
      send_data(System.Convert.ToInt32(seFreq.Value));      
    }
    void RangeClick(object sender, EventArgs e)
    {
  
      
      if (rb1.Checked) 
      {      
         // fstep is set before the trackbar limits and value so that any ValueChanged fired by
         // those changes computes with the new multiplier.
         fstep = 1;
         ak1.Minimum = 1;
         ak1.Maximum = 100;
         ak1.TickFrequency = 1;         
         ak1.Value = ak1.Maximum;
      }
      else if (rb2.Checked) 
      {
         fstep = 1;
         ak1.Minimum = 1;
         ak1.Maximum = 1000;
         ak1.TickFrequency = 1;         
         ak1.Value = ak1.Maximum;
      }
      else if (rb3.Checked) 
      {
         fstep = 10;
         ak1.Minimum = 1;
         ak1.Maximum = 1000;
         ak1.TickFrequency = 10;         
         ak1.Value = ak1.Maximum;
      }
      else if (rb4.Checked) 
      {
         fstep = 1000;
         ak1.Minimum = 1;
         ak1.Maximum = 100;
         ak1.TickFrequency = 1;         
         ak1.Value = ak1.Maximum;
      }
      else if (rb5.Checked) 
      {
         fstep = 1000;
         ak1.Minimum = 1;
         ak1.Maximum = 1000;
         ak1.TickFrequency = 10;         
         ak1.Value = ak1.Maximum;
      }
      else if (rb6.Checked) 
      {
         // 80 steps of 100000 reach 8,000,000, the numeric box maximum. The slider starts at 40,
         // giving 4,000,000 Hz.
         fstep = 100000;
         ak1.Minimum = 1;
         ak1.Maximum = 80;
         ak1.TickFrequency = 1;         
         ak1.Value = ak1.Maximum / 2;
      }           
      // Recomputed here because re-clicking the same range leaves ak1.Value unchanged and fires no
      // ValueChanged. For example, rb3 gives 1000 × 10 = 10000 Hz.
      seFreq.Value = ak1.Value * fstep;            
      send_data(System.Convert.ToInt32(seFreq.Value));
    }
    
    void Ak1ValueChanged(object sender, EventArgs e)
    {
      // Setting the value triggers SeFreqValueChanged, which updates the label. Nothing is sent
      // until the mouse is released.
      seFreq.Value = ak1.Value * fstep;            

    }
    
    
    void SeFreqValueChanged(object sender, EventArgs e)
    {
      Decimal f;
      string t;
           
      // Decimal division keeps fractions, so 1500 shows "1.5 kHz", 2500000 shows "2.5 MHz" and 999
      // stays "999 Hz".
      if (seFreq.Value > 999 && seFreq.Value <= 999999) { t = " kHz"; f = seFreq.Value/1000;}
      else if (seFreq.Value > 999999) { t = " MHz"; f = seFreq.Value/1000000;}
      else { t = " Hz"; f = seFreq.Value; } 
      
      lbFreq.Text = f.ToString() + t;
    }
    
    void Ak1MouseUp(object sender, MouseEventArgs e)
    {
       // Sends once when a drag ends rather than on each intermediate trackbar value.
       send_data(System.Convert.ToInt32(seFreq.Value));
    }
    
    void BtnUrlClick(object sender, EventArgs e)
    {
      System.Diagnostics.Process.Start("https://www.pelsavia.com/all/");      //PELSAVIA STORE
    }
    
    void BtnDonateClick(object sender, EventArgs e)
    {
      System.Diagnostics.Process.Start("https://pelsavia.com/all/donate/");  //PELSAVIA DONATE
    }
    
    
    #region Windows Forms Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
        // Disposing the port also releases it if it is still open.
        mySerialPort.Dispose();
      }
      base.Dispose( disposing );
    }
  
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb6 = new System.Windows.Forms.RadioButton();
            this.rb5 = new System.Windows.Forms.RadioButton();
            this.rb4 = new System.Windows.Forms.RadioButton();
            this.rb3 = new System.Windows.Forms.RadioButton();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.ak1 = new System.Windows.Forms.TrackBar();
            this.seFreq = new System.Windows.Forms.NumericUpDown();
            this.lbFreq = new System.Windows.Forms.Label();
            this.btnUrl = new System.Windows.Forms.Button();
            this.btnDonate = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ak1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seFreq)).BeginInit();
            this.SuspendLayout();
            // 
            // btnConnect
            // 
            this.btnConnect.Enabled = false;
            this.btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnConnect.Location = new System.Drawing.Point(5, 12);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(96, 30);
            this.btnConnect.TabIndex = 0;
            this.btnConnect.Text = "CONNECT";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.BtnConnectClick);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Enabled = false;
            this.btnDisconnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnDisconnect.Location = new System.Drawing.Point(144, 12);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(96, 30);
            this.btnDisconnect.TabIndex = 1;
            this.btnDisconnect.Text = "DISCONNECT";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new System.EventHandler(this.BtnDisconnectClick);
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(128, 186);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(41, 29);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOKClick);
            // 
            // cbPort
            // 
            this.cbPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbPort.FormattingEnabled = true;
            this.cbPort.Location = new System.Drawing.Point(305, 16);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(155, 24);
            this.cbPort.TabIndex = 3;
            this.cbPort.Text = "Select COM Port";
            this.cbPort.SelectedIndexChanged += new System.EventHandler(this.CbPortSelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb6);
            this.groupBox1.Controls.Add(this.rb5);
            this.groupBox1.Controls.Add(this.rb4);
            this.groupBox1.Controls.Add(this.rb3);
            this.groupBox1.Controls.Add(this.rb2);
            this.groupBox1.Controls.Add(this.rb1);
            this.groupBox1.Enabled = false;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(5, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(455, 88);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Freqency Range ";
            // 
            // rb6
            // 
            this.rb6.Location = new System.Drawing.Point(300, 56);
            this.rb6.Name = "rb6";
            this.rb6.Size = new System.Drawing.Size(147, 24);
            this.rb6.TabIndex = 5;
            this.rb6.Text = "100kHz - 8MHz";
            this.rb6.UseVisualStyleBackColor = true;
            this.rb6.Click += new System.EventHandler(this.RangeClick);
            // 
            // rb5
            // 
            this.rb5.Location = new System.Drawing.Point(300, 22);
            this.rb5.Name = "rb5";
            this.rb5.Size = new System.Drawing.Size(147, 24);
            this.rb5.TabIndex = 4;
            this.rb5.Text = "10kHz - 1MHz";
            this.rb5.UseVisualStyleBackColor = true;
            this.rb5.Click += new System.EventHandler(this.RangeClick);
            // 
            // rb4
            // 
            this.rb4.Location = new System.Drawing.Point(152, 56);
            this.rb4.Name = "rb4";
            this.rb4.Size = new System.Drawing.Size(144, 24);
            this.rb4.TabIndex = 3;
            this.rb4.Text = "1kHz - 100kHz";
            this.rb4.UseVisualStyleBackColor = true;
            this.rb4.Click += new System.EventHandler(this.RangeClick);
            // 
            // rb3
            // 
            this.rb3.Location = new System.Drawing.Point(152, 25);
            this.rb3.Name = "rb3";
            this.rb3.Size = new System.Drawing.Size(142, 24);
            this.rb3.TabIndex = 2;
            this.rb3.Text = "10Hz - 10kHz";
            this.rb3.UseVisualStyleBackColor = true;
            this.rb3.Click += new System.EventHandler(this.RangeClick);
            // 
            // rb2
            // 
            this.rb2.Location = new System.Drawing.Point(4, 56);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(150, 24);
            this.rb2.TabIndex = 1;
            this.rb2.Text = "1Hz - 1kHz";
            this.rb2.UseVisualStyleBackColor = true;
            this.rb2.Click += new System.EventHandler(this.RangeClick);
            // 
            // rb1
            // 
            this.rb1.Checked = true;
            this.rb1.Location = new System.Drawing.Point(4, 25);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(142, 24);
            this.rb1.TabIndex = 0;
            this.rb1.TabStop = true;
            this.rb1.Text = "1Hz - 100Hz";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.Click += new System.EventHandler(this.RangeClick);
            // 
            // ak1
            // 
            this.ak1.Enabled = false;
            this.ak1.Location = new System.Drawing.Point(5, 142);
            this.ak1.Maximum = 100;
            this.ak1.Minimum = 1;
            this.ak1.Name = "ak1";
            this.ak1.Size = new System.Drawing.Size(455, 45);
            this.ak1.TabIndex = 5;
            this.ak1.Value = 1;
            this.ak1.ValueChanged += new System.EventHandler(this.Ak1ValueChanged);
            this.ak1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Ak1MouseUp);
            // 
            // seFreq
            // 
            this.seFreq.Enabled = false;
            this.seFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.seFreq.Location = new System.Drawing.Point(12, 186);
            this.seFreq.Maximum = new decimal(new int[] {
            8000000,
            0,
            0,
            0});
            this.seFreq.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seFreq.Name = "seFreq";
            this.seFreq.Size = new System.Drawing.Size(110, 29);
            this.seFreq.TabIndex = 6;
            this.seFreq.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seFreq.ValueChanged += new System.EventHandler(this.SeFreqValueChanged);
            // 
            // lbFreq
            // 
            this.lbFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbFreq.ForeColor = System.Drawing.Color.Green;
            this.lbFreq.Location = new System.Drawing.Point(204, 183);
            this.lbFreq.Name = "lbFreq";
            this.lbFreq.Size = new System.Drawing.Size(122, 35);
            this.lbFreq.TabIndex = 7;
            this.lbFreq.Text = "0.0 MHz";
            // 
            // btnUrl
            // 
            this.btnUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnUrl.Location = new System.Drawing.Point(9, 238);
            this.btnUrl.Name = "btnUrl";
            this.btnUrl.Size = new System.Drawing.Size(221, 28);
            this.btnUrl.TabIndex = 8;
            this.btnUrl.Text = "WWW.PELSAVIA.COM";
            this.btnUrl.UseVisualStyleBackColor = true;
            this.btnUrl.Click += new System.EventHandler(this.BtnUrlClick);
            // 
            // btnDonate
            // 
            this.btnDonate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnDonate.ForeColor = System.Drawing.Color.Green;
            this.btnDonate.Location = new System.Drawing.Point(236, 238);
            this.btnDonate.Name = "btnDonate";
            this.btnDonate.Size = new System.Drawing.Size(224, 28);
            this.btnDonate.TabIndex = 9;
            this.btnDonate.Text = "DONATE";
            this.btnDonate.UseVisualStyleBackColor = true;
            this.btnDonate.Click += new System.EventHandler(this.BtnDonateClick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 275);
            this.Controls.Add(this.btnDonate);
            this.Controls.Add(this.btnUrl);
            this.Controls.Add(this.lbFreq);
            this.Controls.Add(this.seFreq);
            this.Controls.Add(this.ak1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbPort);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnDisconnect);
            this.Controls.Add(this.btnConnect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SQR AVR GEN WWW.PELSAVIA.COM C# Version";
            this.Load += new System.EventHandler(this.MainFormLoad);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ak1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seFreq)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
