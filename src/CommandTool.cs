/*
 * Console window bound to one WSG100Device for typing raw command lines and watching replies. The
 * constructor enables the device menu items and Send according to whether the device is open at
 * that moment, then subscribes CmdDataReady to the device's cmdDataReadyCallback; FormClosed
 * unsubscribes it. Incoming lines arrive on another thread and are marshalled to the UI thread
 * before being appended to the read-only output box. Menu actions call the device's mode and
 * restart methods on the UI thread and log their results there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace FENVERIA
{
    /// <summary>
    /// Raw command console: the user types a command line (e.g. @AL,7,1), sends it to the device
    /// and sees the device's replies. Replies are only shown in command mode, since the device
    /// raises cmdDataReadyCallback only then; in normal mode its output goes to the main window.
    /// </summary>
    public class CommandTool : Form
    {
        /// <summary>
        /// The device passed to the constructor; every handler uses it, so it must not be null.
        /// </summary>
        WSG100Device evmetix = null;


        // designer stuff

        private System.ComponentModel.IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem btnClose;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private ToolStripMenuItem btnEnterCommandMode;
        private ToolStripMenuItem btnExitCommandMode;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem btnColdStart;
        private ToolStripMenuItem btnWarmStart;
        private ToolStripMenuItem btnHotStart;
        private TextBox tbOutput;
        private TextBox tbCommand;
        private Button btnSend;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel labStatus;


        // initialization
        public CommandTool(WSG100Device evmetix)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.evmetix = evmetix;
            // As in SbasForm, the device items follow the state of the device at opening.
            bool open = evmetix.IsOpen();
            this.btnEnterCommandMode.Enabled = open;
            this.btnExitCommandMode.Enabled = open;
            this.btnColdStart.Enabled = open;
            this.btnWarmStart.Enabled = open;
            this.btnHotStart.Enabled = open;
            this.btnSend.Enabled = open;

            // Detached again in CommandTool_FormClosed.
            this.evmetix.cmdDataReadyCallback += CmdDataReady;
            UpdateStatus();
        }

        /// <summary>
        /// Shows one of three states, not open, command mode or normal mode, as the device reports
        /// them at the time of the call.
        /// </summary>
        private void UpdateStatus()
        {
            if (!this.evmetix.IsOpen())
                labStatus.Text = "Device not open";
            else
                labStatus.Text = this.evmetix.InCommandMode() ? "Command mode" : "Normal mode";
        }

        /// <summary>
        /// Touches a control, so it must run on the UI thread; CmdDataReady ensures this for lines
        /// that come from the device.
        /// </summary>
        private void AppendLine(string s)
        {
            this.tbOutput.AppendText(s + Environment.NewLine);
        }

        /// <summary>
        /// Runs on the serial port's thread: drains all complete lines and hands them to the UI
        /// thread.
        /// </summary>
        void CmdDataReady(object sender, EventArgs e)
        {
            string s;
            // Reads until ReadLineNoWait returns null, so every complete line waiting at the time
            // of the event is shown, not just one.
            while ((s = this.evmetix.ReadLineNoWait()) != null)
            {
                // A fresh variable per pass is needed because the delegate runs later, and
                // capturing s itself would let it see a later line or null.
                string line = s;
                // BeginInvoke queues the append without blocking the reading thread.
                if (this.InvokeRequired)
                    this.BeginInvoke(new MethodInvoker(delegate() { AppendLine(line); }));
                else
                    AppendLine(line);
            }
        }

        #region event_handler

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CommandTool_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.evmetix.cmdDataReadyCallback -= CmdDataReady;
        }

        /// <summary>
        /// Sends the typed line as it is; WriteLine adds the line end. The line stays in the box,
        /// selected, so it can be sent again or edited.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            string cmd = this.tbCommand.Text;
            // WriteLine reports failure with false; the line is still echoed, marked as not sent.
            if (this.evmetix.WriteLine(cmd))
                AppendLine("> " + cmd);
            else
                AppendLine("> " + cmd + "   (not sent)");
            this.tbCommand.SelectAll();
            this.tbCommand.Focus();
        }

        private void btnEnterCommandMode_Click(object sender, EventArgs e)
        {
            labStatus.Text = "Entering command mode...";
            // Lets the status text paint before EnterCommandMode, which runs on the UI thread
            // until it returns.
            Application.DoEvents();
            if (!this.evmetix.EnterCommandMode())
                AppendLine("ERROR: command mode not entered");
            // Refreshes from the device whether or not the switch worked.
            UpdateStatus();
        }

        private void btnExitCommandMode_Click(object sender, EventArgs e)
        {
            labStatus.Text = "Leaving command mode...";
            Application.DoEvents();
            this.evmetix.ExitCommandMode();
            UpdateStatus();
        }

        private void btnColdStart_Click(object sender, EventArgs e)
        {
            // Each restart call's boolean result is logged as OK or ERROR.
            AppendLine("Cold start: " + (this.evmetix.ColdStart() ? "OK" : "ERROR"));
        }

        private void btnWarmStart_Click(object sender, EventArgs e)
        {
            AppendLine("Warm start: " + (this.evmetix.WarmStart() ? "OK" : "ERROR"));
        }

        private void btnHotStart_Click(object sender, EventArgs e)
        {
            AppendLine("Hot start: " + (this.evmetix.HotStart() ? "OK" : "ERROR"));
        }

        #endregion //event_handler

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnClose = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEnterCommandMode = new System.Windows.Forms.ToolStripMenuItem();
            this.btnExitCommandMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColdStart = new System.Windows.Forms.ToolStripMenuItem();
            this.btnWarmStart = new System.Windows.Forms.ToolStripMenuItem();
            this.btnHotStart = new System.Windows.Forms.ToolStripMenuItem();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.tbCommand = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.deviceToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnClose});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // btnClose
            // 
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(189, 22);
            this.btnClose.Text = "Close tool";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEnterCommandMode,
            this.btnExitCommandMode,
            this.toolStripSeparator1,
            this.btnColdStart,
            this.btnWarmStart,
            this.btnHotStart});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.deviceToolStripMenuItem.Text = "Device";
            // 
            // btnEnterCommandMode
            // 
            this.btnEnterCommandMode.Name = "btnEnterCommandMode";
            this.btnEnterCommandMode.Size = new System.Drawing.Size(189, 22);
            this.btnEnterCommandMode.Text = "Enter command mode";
            this.btnEnterCommandMode.Click += new System.EventHandler(this.btnEnterCommandMode_Click);
            // 
            // btnExitCommandMode
            // 
            this.btnExitCommandMode.Name = "btnExitCommandMode";
            this.btnExitCommandMode.Size = new System.Drawing.Size(189, 22);
            this.btnExitCommandMode.Text = "Leave command mode";
            this.btnExitCommandMode.Click += new System.EventHandler(this.btnExitCommandMode_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
            // 
            // btnColdStart
            // 
            this.btnColdStart.Name = "btnColdStart";
            this.btnColdStart.Size = new System.Drawing.Size(189, 22);
            this.btnColdStart.Text = "Cold start";
            this.btnColdStart.Click += new System.EventHandler(this.btnColdStart_Click);
            // 
            // btnWarmStart
            // 
            this.btnWarmStart.Name = "btnWarmStart";
            this.btnWarmStart.Size = new System.Drawing.Size(189, 22);
            this.btnWarmStart.Text = "Warm start";
            this.btnWarmStart.Click += new System.EventHandler(this.btnWarmStart_Click);
            // 
            // btnHotStart
            // 
            this.btnHotStart.Name = "btnHotStart";
            this.btnHotStart.Size = new System.Drawing.Size(189, 22);
            this.btnHotStart.Text = "Hot start";
            this.btnHotStart.Click += new System.EventHandler(this.btnHotStart_Click);
            // 
            // tbOutput
            // 
            this.tbOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOutput.BackColor = System.Drawing.SystemColors.Window;
            this.tbOutput.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.tbOutput.Location = new System.Drawing.Point(12, 30);
            this.tbOutput.Multiline = true;
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.ReadOnly = true;
            this.tbOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbOutput.Size = new System.Drawing.Size(460, 270);
            this.tbOutput.TabIndex = 2;
            this.tbOutput.WordWrap = false;
            // 
            // tbCommand
            // 
            this.tbCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCommand.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.tbCommand.Location = new System.Drawing.Point(12, 308);
            this.tbCommand.Name = "tbCommand";
            this.tbCommand.Size = new System.Drawing.Size(379, 20);
            this.tbCommand.TabIndex = 0;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(397, 306);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 339);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(484, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // labStatus
            // 
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // CommandTool
            // 
            // Return in the command box sends the line.
            this.AcceptButton = this.btnSend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.tbCommand);
            this.Controls.Add(this.tbOutput);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimizeBox = false;
            this.Name = "CommandTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Command Tool";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CommandTool_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
