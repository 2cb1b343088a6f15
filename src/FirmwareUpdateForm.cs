/*
 * Runs a serial-port firmware update from a fixed dialog in three steps: pick a file, open a COM
 * port, start the update. Opening the port resets fw and starts a one-shot timer, which the first
 * received bytes cancel. Each received byte is passed on the UI thread to MyProcessChar, which
 * feeds fw and turns its state into button, progress-bar and status changes. Start Update gives fw
 * the file path and SendDataHandler, which writes each buffer and restarts a receive timer. If
 * either timer fires first, Abort closes the port and resets the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Threading;
using System.Timers;

namespace FENVERIA
{
    public class FirmwareUpdateForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Milliseconds the port may stay silent after opening before the attempt is aborted with a
		/// "no data received" error.
		/// </summary>
		private const int openPortTimeout = 1000;
		/// <summary>
		/// Milliseconds allowed between a write in SendDataHandler and the next received byte
		/// before the update is aborted.
		/// </summary>
		private const int rxDataTimeout = 1000;
		
		/// <summary>
		/// Null whenever no port is open; CloseComPort, Abort and the open/close button set it back
		/// to null.
		/// </summary>
		private System.IO.Ports.SerialPort serPort;
		/// <summary>
		/// Created once and reused across attempts; Reset is called on each port open and in Abort.
		/// </summary>
		private EvmetixFirmwareUpdate fw = null;
		/// <summary>
		/// Both timers are created per use and set to null once disposed, and the null checks in
		/// the handlers depend on that.
		/// </summary>
		private System.Timers.Timer openTimer = null;
		private System.Timers.Timer rxTimer = null;
		/// <summary>
		/// Lets BeginInvoke move each received char from the serial port's event thread onto the UI
		/// thread.
		/// </summary>
		private delegate void ProcessCharDelegate(char rxChar);
        /// <summary>
        /// Paired by index with the combo box items: entry i is shown as item i through Value1, and
        /// its Value2 goes to tbComInfo.
        /// </summary>
        private Tuple<String, String>[] comPortList;

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnOpenComPort;
		private System.Windows.Forms.ComboBox cbComPort;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnStartUpdate;
		private System.Windows.Forms.Button btnSelectFirmware;
		private System.Windows.Forms.TextBox tbFirmwareFile;
		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.GroupBox groupBox3;
        private Label lblStatus;
        private TextBox tbStatus;
        private Button btnRefreshComPortList;
        private TextBox tbComInfo;

		///////////////////////////////////////////////////////////////////////
		public FirmwareUpdateForm()
		{
			// Must run first, because LoadComPortList and the lines below use the controls it
			// creates.
			InitializeComponent();

			openTimer = null;
			rxTimer = null;
			serPort = null;
			fw = new EvmetixFirmwareUpdate();

            LoadComPortList();
			tbFirmwareFile.Text = OptionManager.GetVal("FirmwareUpdateForm", "FirmwareFile", "");
			btnOpenComPort.Text = "Open Port";
			btnOpenComPort.Enabled = true;
			btnSelectFirmware.Enabled = true;
			// Start Update stays disabled until a received byte puts fw into NotStarted.
			btnStartUpdate.Enabled = false;
		}

        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// load all available com ports into combine box for selection 
        /// </summary>
        private void LoadComPortList()
        {
            // Save currently selected item
            string val = (cbComPort.Text != null) && (cbComPort.Text.Length > 0) ? cbComPort.Text : null;
            
            // Reload combo box
            cbComPort.Items.Clear();
            // The list is replaced before any selection is made, so combo indices and array
            // indices stay aligned.
            comPortList = Utils.GetComPorts();
            foreach (Tuple<String, String> port in comPortList)
                cbComPort.Items.Add(port.Value1);

            // A previous on-screen choice wins, then the saved Main/ComPort option, then "COM9".
            val = (val != null) ? val : OptionManager.GetVal("Main", "ComPort", "COM9");

            // Set selected item to original value if we can
            if (comPortList.Length > 0)
            {
                // IndexOf gives -1 when the wanted port is gone, so the first port is chosen
                // instead. With no ports at all, the box stays empty and nothing is saved.
                int itemIndex = cbComPort.Items.IndexOf(val);
                cbComPort.SelectedIndex = (itemIndex >= 0) ? itemIndex : 0;
                // The SelectedIndex set above also raises cbComPort_SelectedIndexChanged, which
                // writes the same info and option.
                tbComInfo.Text = comPortList[cbComPort.SelectedIndex].Value2;
                OptionManager.SetVal("Main", "ComPort", cbComPort.Text);
            }
        }

        /////////////////////////////////////////////////////////////////////////
		private void CloseComPort()
		{
    			// Timer and port each get their own try, so a failure with the timer still lets
    			// the port close, and both fields end as null.
    			try
    			{
    				if (rxTimer != null)
    				{
    					rxTimer.Stop();
    					rxTimer.Dispose();
    				}
    			}
    			catch
    			{
    			}
    			finally
    			{
    				rxTimer = null;
    			}

    			try
    			{
    				if (serPort != null)
    				{
    					// Unsubscribing before Close keeps further DataReceived callbacks from
    					// running against a port being torn down.
    					serPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.DataReceivedCallback);
    					serPort.Close();
    					serPort.Dispose();
    				}
    			}
    			catch
    			{
    			}
    			finally
    			{
    				serPort = null;
    			}
		}

		///////////////////////////////////////////////////////////////////////
		private void SetStatus(string msg, System.Drawing.Color color, bool add)
		{
			tbStatus.ForeColor = color;
			// Appending puts " Finished." or " ERROR!" after the "Updating firmware..." text that
			// btnStartUpdate_Click set.
			if (add)
			{
				tbStatus.Text += msg;
			}
			else
			{
				tbStatus.Text = msg;
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void MyProcessChar(char rxChar)
		{	
			// fw consumes the char first, so the state checks below see its effect.
			fw.FwUpdateCharReceived(rxChar);

			if (fw.curState == EvmetixFirmwareUpdate.State.NotStarted)  // device is in firmware update mode
			{
				btnStartUpdate.Enabled = true;
			}
			else if (fw.curState == EvmetixFirmwareUpdate.State.InProgress)
			{
				// A negative total leaves the bar at zero. Otherwise, with totalBytes 2048 and
				// bytesSent 512, the bar shows one quarter.
				if (fw.totalBytes >= 0)
				{
					pbProgress.Minimum = 0;
					pbProgress.Maximum = fw.totalBytes;
					pbProgress.Value = fw.bytesSent;
				}
				else
				{
					pbProgress.Value = 0;
				}
			}
			else if (fw.curState == EvmetixFirmwareUpdate.State.Finished || fw.curState == EvmetixFirmwareUpdate.State.Error || fw.curState == EvmetixFirmwareUpdate.State.ErrorNotUpdateMode) // done
			{
				// The port is closed first, so no further chars reach fw after a final state.
				CloseComPort();
				if (fw.curState == EvmetixFirmwareUpdate.State.Finished)
				{
                    pbProgress.Value = pbProgress.Minimum;
					SetStatus(" Finished.", System.Drawing.Color.Black, true);
				}
				else if (fw.curState == EvmetixFirmwareUpdate.State.Error)
				{
					pbProgress.Value = pbProgress.Minimum;
					SetStatus(" ERROR!", System.Drawing.Color.Red, true);
				}
				else
				{
                    pbProgress.Value = pbProgress.Minimum;
					// Replaces the status text instead of appending, because no update text
					// precedes this error.
					SetStatus("ERROR: device is not in update mode!", System.Drawing.Color.Red, false);
				}
				// Restores the buttons that btnStartUpdate_Click disabled.
				btnClose.Enabled = true;
				btnSelectFirmware.Enabled = true;
				btnOpenComPort.Text = "Open Port";
				btnOpenComPort.Enabled = true;
				btnStartUpdate.Enabled = false;
			}
		}

		///////////////////////////////////////////////////////////////////////
		private bool SendDataHandler(byte[] buffer)
		{
			try
			{
				// Dropping pending bytes in both directions means the next bytes read answer this
				// write.
				serPort.DiscardOutBuffer();
				serPort.DiscardInBuffer();
				serPort.Write(buffer, 0, buffer.Length);
			}
			catch
			{
				// Any write failure is reported to fw as false, and the receive timer is not
				// restarted.
				return false;
			}
			if (rxTimer != null)
			{
				// The timer is one-shot, and DataReceivedCallback stops it, so each write restarts
				// a full rxDataTimeout wait for the device's answer.
				rxTimer.Start();
			}
			return true;
		}

		///////////////////////////////////////////////////////////////////////
		private void DataReceivedCallback(object sender, SerialDataReceivedEventArgs args)
		{
			// close openTimer if open port success
			if (openTimer != null)
			{
				// Any incoming data shows the port is alive, so the no-data abort is cancelled.
				openTimer.Stop();
				openTimer.Dispose();
				openTimer = null;
			}

			// stop rxTimer
			if (rxTimer != null)
			{
				// Stopped, not disposed, so SendDataHandler can start it again after the next
				// write.
				rxTimer.Stop();
			}

            // Reads every byte that has arrived, since DataReceived is not raised once per
            // byte, and hands each char on in order.
            while (serPort != null && serPort.BytesToRead > 0)
            {
            // ReadByte returns 0 to 255 here, and the cast keeps that value as the char code.
            char rxChar = (char)serPort.ReadByte();
			// BeginInvoke calls run in the order they are queued, so fw receives chars in the
			// order they were read.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ProcessCharDelegate(this.MyProcessChar), 
                                 new object[] {rxChar});
			}
			else
			{
				MyProcessChar(rxChar);
			}
            }
		}

		///////////////////////////////////////////////////////////////////////
		private void btnOpenComPort_Click(object sender, System.EventArgs e)
		{
			// The same button opens and closes the port, choosing by whether a port is currently
			// open.
			if (serPort != null && serPort.IsOpen)
			{
				serPort.Close();
                serPort.Dispose();
				serPort = null;
				btnOpenComPort.Text = "Open Port";
				btnStartUpdate.Enabled = false;
			}
			else
			{
				serPort = new System.IO.Ports.SerialPort();
				serPort.PortName = cbComPort.Text;
                // The link uses 57600 baud, 8 data bits, no parity and one stop bit.
                serPort.BaudRate = 57600; 
				serPort.DataBits = 8;
				serPort.StopBits = System.IO.Ports.StopBits.One;
				serPort.Parity = System.IO.Ports.Parity.None;
				// Attached before Open, so no early bytes are missed.
				serPort.DataReceived += new SerialDataReceivedEventHandler(DataReceivedCallback);
			
				// clear status
				SetStatus("", System.Drawing.Color.Black, false);
				
				// Reset runs before the port opens, so the first bytes are parsed from a fresh
				// state.
				fw.Reset();
				// Open port and check RX
				try
				{
					// Exceptions are ignored here; the IsOpen check below decides between success
					// and failure.
					serPort.Open();
					serPort.DiscardInBuffer();
				}
				catch
				{
				}
				// error
				if (serPort.IsOpen == false)
				{
					serPort.Dispose();
					serPort = null;
					MessageBox.Show(String.Format("Cannot open serial port {0}!", cbComPort.Text), "Open COM Port Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else     // success
				{
					pbProgress.Value = 0;
					btnOpenComPort.Text = "Close Port";
					btnOpenComPort.Enabled = true;
					// start open port timer
					openTimer = new System.Timers.Timer(openPortTimeout);
					openTimer.Elapsed += new ElapsedEventHandler(this.OpenComPortTimeout);
					openTimer.AutoReset = false;
					// One-shot, so OpenComPortTimeout fires at most once per open.
					openTimer.Start();
				}
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void Abort(string errorMsg)
		{
			// Reached from both timers through BeginInvoke, so it always runs on the UI thread.
			CloseComPort();
			fw.Reset();
			btnSelectFirmware.Enabled = true;
			btnOpenComPort.Text = "Open Port";
			btnOpenComPort.Enabled = true;
			btnStartUpdate.Enabled = false;
			btnClose.Enabled = true;
			SetStatus(errorMsg, System.Drawing.Color.Red, false);
		}

		///////////////////////////////////////////////////////////////////////
		private void OpenComPortTimeout(Object sender, ElapsedEventArgs e)
		{
			// Runs on a thread-pool thread, so the UI work in Abort is marshalled.
			openTimer.Dispose();
			openTimer = null;
			string errorMsg = "ERROR: no data received on COM port!";
			if (this.InvokeRequired)
			{
                this.BeginInvoke(new MethodInvoker(delegate() { Abort(errorMsg); }));
			}
			else
			{
				Abort(errorMsg);
			}
		}
		
		///////////////////////////////////////////////////////////////////////
		private void btnSelectFirmware_Click(object sender, System.EventArgs e)
		{	
			// Uses the saved directory if one exists, otherwise the user's Personal folder.
			string dir = OptionManager.GetVal("FirmwareUpdateForm", "OpenFileDir", "");
			if (dir == "")
			{
				dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			}
		
            OpenFileDialog opendiag = new OpenFileDialog();
			opendiag.InitialDirectory = dir;
			opendiag.Title = "Select EvmeTix Firmware Update File...";
            opendiag.Filter = "EvmeTix Firmware File (*.bin)|*.bin|All files (*.*)|*.*";
			opendiag.FilterIndex = 1;
			opendiag.RestoreDirectory = true;
            opendiag.CheckFileExists = true;
            opendiag.CheckPathExists = true;

            if (opendiag.ShowDialog() == DialogResult.OK)
			{
				tbFirmwareFile.Text = opendiag.FileName;
				// Saved so the constructor can refill the path next time.
				OptionManager.SetVal("FirmwareUpdateForm", "FirmwareFile", opendiag.FileName);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void btnStartUpdate_Click(object sender, System.EventArgs e)
		{
			string errorMsg;
			// StartUpgrade() will callback SendDataHandler() 

			errorMsg = fw.StartUpgrade(tbFirmwareFile.Text, new EvmetixFirmwareUpdate.SendToDeviceHandler(this.SendDataHandler));

			if (errorMsg != null)
			{
				MessageBox.Show(errorMsg);
			}
			else
			{
				// All buttons stay disabled during the update; MyProcessChar or Abort enables them
				// again.
				btnOpenComPort.Enabled = false;
				btnSelectFirmware.Enabled = false;
				btnStartUpdate.Enabled = false;
				btnClose.Enabled = false;
				SetStatus("Updating firmware...", System.Drawing.Color.Black, false);
				// Lets the new status text paint before the receive wait begins.
				Application.DoEvents();
				// rxTimer is still null while StartUpgrade runs, so SendDataHandler skips Start
				// then; this timer covers the first reply.
				rxTimer = new System.Timers.Timer(rxDataTimeout);
				rxTimer.Elapsed += new ElapsedEventHandler(rxTimer_Elapsed);
				rxTimer.AutoReset = false;
				rxTimer.Start();
			}
		}

		///////////////////////////////////////////////////////////////////////
		// use an extra thread for rx time out, dev may issue back-and-forth
		// dialog box
        void rxTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Runs on a thread-pool thread, and the field is cleared before Abort is queued.
			rxTimer.Dispose();
			rxTimer = null;
			string errorMsg = "ERROR: data read timeout!";
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(delegate() { Abort(errorMsg); }), null);

			}
			else 
			{
				Abort(errorMsg);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			CloseComPort();
			this.Close();
		}

		///////////////////////////////////////////////////////////////////////
		private void tbStatus_KeyDown(object sender, KeyEventArgs e)
		{
			// Swallowing keys keeps the user from typing into the status box, whose text is set
			// only through SetStatus.
			e.Handled = true;
		}

		///////////////////////////////////////////////////////////////////////
		private void tbStatus_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

        /////////////////////////////////////////////////////////////////////////
        private void btnRefreshComPortList_Click(object sender, System.EventArgs e)
        {
            // Reload combo box
            LoadComPortList();
        }

        private void cbComPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 after the combo box is cleared, and the length check guards
            // against a mismatch with comPortList.
            if (cbComPort.SelectedIndex < 0 || comPortList == null || cbComPort.SelectedIndex >= comPortList.Length)
                return;
            tbComInfo.Text = comPortList[cbComPort.SelectedIndex].Value2;
            OptionManager.SetVal("Main", "ComPort", cbComPort.Text);
        }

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
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbComInfo = new System.Windows.Forms.TextBox();
            this.btnRefreshComPortList = new System.Windows.Forms.Button();
            this.btnOpenComPort = new System.Windows.Forms.Button();
            this.cbComPort = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tbStatus = new System.Windows.Forms.TextBox();
            this.btnStartUpdate = new System.Windows.Forms.Button();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.tbFirmwareFile = new System.Windows.Forms.TextBox();
            this.btnSelectFirmware = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbComInfo);
            this.groupBox1.Controls.Add(this.btnRefreshComPortList);
            this.groupBox1.Controls.Add(this.btnOpenComPort);
            this.groupBox1.Controls.Add(this.cbComPort);
            this.groupBox1.Location = new System.Drawing.Point(12, 95);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(520, 82);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Step 2: Select and Open COM Port";
            // 
            // tbComInfo
            // 
            this.tbComInfo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbComInfo.Location = new System.Drawing.Point(6, 49);
            this.tbComInfo.Name = "tbComInfo";
            this.tbComInfo.ReadOnly = true;
            this.tbComInfo.Size = new System.Drawing.Size(124, 20);
            this.tbComInfo.TabIndex = 4;
            // 
            // btnRefreshComPortList
            // 
            this.btnRefreshComPortList.Location = new System.Drawing.Point(420, 34);
            this.btnRefreshComPortList.Name = "btnRefreshComPortList";
            this.btnRefreshComPortList.Size = new System.Drawing.Size(94, 23);
            this.btnRefreshComPortList.TabIndex = 2;
            this.btnRefreshComPortList.Text = "Refresh";
            this.btnRefreshComPortList.UseVisualStyleBackColor = true;
            this.btnRefreshComPortList.Click += new System.EventHandler(this.btnRefreshComPortList_Click);
            // 
            // btnOpenComPort
            // 
            this.btnOpenComPort.Location = new System.Drawing.Point(151, 34);
            this.btnOpenComPort.Name = "btnOpenComPort";
            this.btnOpenComPort.Size = new System.Drawing.Size(94, 23);
            this.btnOpenComPort.TabIndex = 1;
            this.btnOpenComPort.Text = "Open Port";
            this.btnOpenComPort.UseVisualStyleBackColor = true;
            this.btnOpenComPort.Click += new System.EventHandler(this.btnOpenComPort_Click);
            // 
            // cbComPort
            // 
            this.cbComPort.FormattingEnabled = true;
            this.cbComPort.Location = new System.Drawing.Point(6, 22);
            this.cbComPort.Name = "cbComPort";
            this.cbComPort.Size = new System.Drawing.Size(124, 21);
            this.cbComPort.TabIndex = 0;
            this.cbComPort.SelectedIndexChanged += new System.EventHandler(this.cbComPort_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblStatus);
            this.groupBox2.Controls.Add(this.tbStatus);
            this.groupBox2.Controls.Add(this.btnStartUpdate);
            this.groupBox2.Controls.Add(this.pbProgress);
            this.groupBox2.Location = new System.Drawing.Point(12, 183);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(520, 81);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Step 3: Start Firmware Update";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(162, 53);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(37, 13);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "Status";
            // 
            // tbStatus
            // 
            this.tbStatus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbStatus.Location = new System.Drawing.Point(205, 50);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Size = new System.Drawing.Size(309, 20);
            this.tbStatus.TabIndex = 3;
            this.tbStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbStatus_KeyDown);
            this.tbStatus.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbStatus_KeyPress);
            // 
            // btnStartUpdate
            // 
            this.btnStartUpdate.Location = new System.Drawing.Point(6, 48);
            this.btnStartUpdate.Name = "btnStartUpdate";
            this.btnStartUpdate.Size = new System.Drawing.Size(94, 23);
            this.btnStartUpdate.TabIndex = 1;
            this.btnStartUpdate.Text = "Start Update";
            this.btnStartUpdate.UseVisualStyleBackColor = true;
            this.btnStartUpdate.Click += new System.EventHandler(this.btnStartUpdate_Click);
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(6, 19);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(508, 23);
            this.pbProgress.TabIndex = 0;
            // 
            // tbFirmwareFile
            // 
            this.tbFirmwareFile.Location = new System.Drawing.Point(6, 19);
            this.tbFirmwareFile.Name = "tbFirmwareFile";
            this.tbFirmwareFile.Size = new System.Drawing.Size(508, 20);
            this.tbFirmwareFile.TabIndex = 0;
            // 
            // btnSelectFirmware
            // 
            this.btnSelectFirmware.Location = new System.Drawing.Point(6, 45);
            this.btnSelectFirmware.Name = "btnSelectFirmware";
            this.btnSelectFirmware.Size = new System.Drawing.Size(94, 23);
            this.btnSelectFirmware.TabIndex = 1;
            this.btnSelectFirmware.Text = "Select Firmware";
            this.btnSelectFirmware.UseVisualStyleBackColor = true;
            this.btnSelectFirmware.Click += new System.EventHandler(this.btnSelectFirmware_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Location = new System.Drawing.Point(235, 278);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close Tool";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbFirmwareFile);
            this.groupBox3.Controls.Add(this.btnSelectFirmware);
            this.groupBox3.Location = new System.Drawing.Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(520, 77);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Step 1: Select Firmware File";
            // 
            // FirmwareUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 313);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FirmwareUpdateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WSG-1000 Firmware Upgrade";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion		
	}
}
