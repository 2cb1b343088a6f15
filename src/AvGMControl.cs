/*
 * Hosts a web browser inside a group box, with a button that moves the whole control between a
 * docked parent and a floating window. The dock target is the parent captured at load time, or one
 * set later through DockParent. The first undock creates the floating form, which is reused after
 * that. Whenever the dock target is a SplitContainer panel, showing, hiding and undocking expand
 * or collapse that panel instead of touching visibility. Closing the floating form is intercepted
 * to put the control back, unless CloseForce has been called. Each dock change is reported through
 * DockUndockCallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Mail;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Media;

namespace FENVERIA
{
    public class AvGMControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox avGmGroupBox;
        private System.Windows.Forms.WebBrowser avGoogleMaps;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnDockUndock;

        public delegate void DockUndockHandler(object sender, Boolean dockItNow);
        private DockUndockHandler dockUndockCallback;

        /// <summary>
        /// Kept in step with the button caption through the IsDocked setter, so assign through the
        /// property rather than this field.
        /// </summary>
        private bool isDocked = true;
		// true = docked, false = undocked

        private Control dockParent;
        /// <summary>
        /// Stays null until the first undock, so Show and Hide in the undocked branch depend on an
        /// undock having happened before.
        /// </summary>
        private Form shellForm;

        /// <summary>
        /// Once set, TopFormClosing no longer cancels the close, and the form closes with this
        /// control still inside it.
        /// </summary>
        private bool closeForce;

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
            avGmGroupBox = new System.Windows.Forms.GroupBox();
            avGoogleMaps = new System.Windows.Forms.WebBrowser();
            panel1 = new System.Windows.Forms.Panel();
            btnDockUndock = new System.Windows.Forms.Button();
            avGmGroupBox.SuspendLayout();
            panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // avGmGroupBox
            //
            avGmGroupBox.Controls.Add(btnDockUndock);
            avGmGroupBox.Controls.Add(panel1);
            avGmGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            avGmGroupBox.Location = new System.Drawing.Point(0, 0);
            avGmGroupBox.Name = "avGmGroupBox";
            avGmGroupBox.Size = new System.Drawing.Size(150, 150);
            avGmGroupBox.TabIndex = 0;
            avGmGroupBox.TabStop = false;
            avGmGroupBox.Text = "Track on Google Maps";
            //
            // avGoogleMaps
            //
            avGoogleMaps.Dock = System.Windows.Forms.DockStyle.Fill;
            avGoogleMaps.Location = new System.Drawing.Point(0, 0);
            avGoogleMaps.MinimumSize = new System.Drawing.Size(20, 20);
            avGoogleMaps.Name = "avGoogleMaps";
            avGoogleMaps.ScrollBarsEnabled = false;
            avGoogleMaps.Size = new System.Drawing.Size(146, 106);
            avGoogleMaps.TabIndex = 0;
            //
            // panel1
            //
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(avGoogleMaps);
            panel1.Location = new System.Drawing.Point(0, 40);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(150, 110);
            panel1.TabIndex = 1;
            //
            // btnDockUndock
            //
            btnDockUndock.Location = new System.Drawing.Point(6, 15);
            btnDockUndock.Name = "btnDockUndock";
            btnDockUndock.Size = new System.Drawing.Size(95, 23);
            btnDockUndock.TabIndex = 2;
            btnDockUndock.Text = "Undock";
            btnDockUndock.UseVisualStyleBackColor = true;
            btnDockUndock.Click += new System.EventHandler(this.btnDockUndock_Click);
            //
            // AvGMControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(avGmGroupBox);
            this.Name = "AvGMControl";
            avGmGroupBox.ResumeLayout(false);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Subscribers receive the new state: false right after an undock, and true after the
        /// floating form's close has been turned into a re-dock.
        /// </summary>
        public event DockUndockHandler DockUndockCallback
        {
            add
            {
                dockUndockCallback += value;
            }
            remove
            {
                dockUndockCallback -= value;
            }
        }

        public AvGMControl()
        {
            InitializeComponent();

            shellForm = null;
            closeForce = false;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Re-docking adds the control back into this parent, so it must be non-null by then;
            // DockParent can replace it afterwards.
            dockParent = this.Parent;
        }

        public WebBrowser GmControl
        {
            get
            {
                return avGoogleMaps;
            }
        }

        public void DockParent(Control dp)
        {
            dockParent = dp;
        }

        /// <summary>
        /// While docked, this only expands the SplitContainer panel that holds the control; for any
        /// other parent type it does nothing.
        /// </summary>
        public new void Show()
        {
            if (IsDocked == true)
            {
                if (dockParent is System.Windows.Forms.SplitterPanel)
                {
                    SplitterPanel sp = (SplitterPanel)dockParent;
                    SplitContainer spc = (SplitContainer)dockParent.Parent;

                    if (sp == spc.Panel1)
                    {
                        spc.Panel1Collapsed = false;
                    }
                    else
                    {
                        spc.Panel2Collapsed = false;
                    }
                }
            }
            else
            {
                shellForm.Show();
            }
        }

        /// <summary>
        /// Mirrors Show: while docked it collapses the matching splitter panel, and while undocked
        /// it hides the floating form without closing it.
        /// </summary>
        public new void Hide()
        {
            if (IsDocked == true)
            {
                if (dockParent is System.Windows.Forms.SplitterPanel)
                {
                    SplitterPanel sp = (SplitterPanel)dockParent;
                    SplitContainer spc = (SplitContainer)dockParent.Parent;

                    if (sp == spc.Panel1)
                    {
                        spc.Panel1Collapsed = true;
                    }
                    else
                    {
                        spc.Panel2Collapsed = true;
                    }
                }
            }
            else
            {
                shellForm.Hide();
            }
        }

        public bool IsDocked
        {
            get
            {
                return isDocked;
            }

            set
            {
                isDocked = value;
                // Setting this rewrites the caption, so any text given through ButtonLabel is
                // replaced on the next dock change.
                this.btnDockUndock.Text = isDocked ? "Undock" : "Dock";
            }
        }

        public string ButtonLabel
        {
            get
            {
                return btnDockUndock.Text;
            }

            set
            {
                btnDockUndock.Text = value;
            }
        }

        /// <summary>
        /// When undocked, the button only asks the form to close, and TopFormClosing then does the
        /// actual re-docking.
        /// </summary>
        private void btnDockUndock_Click(object sender, EventArgs e)
        {
            if (IsDocked == true)
            {
                // hide the dock panel
                if (dockParent is System.Windows.Forms.SplitterPanel)
                {
                    SplitterPanel sp = (SplitterPanel)dockParent;
                    SplitContainer spc = (SplitContainer)dockParent.Parent;


                    if (sp == spc.Panel1)
                    {
                        spc.Panel1Collapsed = true;
                    }
                    else
                    {
                        spc.Panel2Collapsed = true;
                    }
                }

                // set up the new form
                if (shellForm == null)
                {
                    shellForm = new Form();
                    shellForm.Text = "Track on Google Maps";
                    shellForm.ShowIcon = false;
                    shellForm.FormClosing += TopFormClosing;
                }

                // move user/device control into this new form
                shellForm.Controls.Add(this);
                shellForm.Show();

                // Set only after the form is shown, so the callback below reports false.
                IsDocked = false;

                if (dockUndockCallback != null)
                {
                    dockUndockCallback(this, isDocked);
                }
            }
            else
            {
                // move user/device control back
                shellForm.Close();
            }
        }

        public void CloseForce()
        {
            closeForce = true;

            if (shellForm != null)
            {
                shellForm.Close();
            }
        }

        private void TopFormClosing(object sender, FormClosingEventArgs e)
        {
            if (closeForce == true)
            {
                return;
            }
            Form f = (Form)sender;
            // The close is cancelled below, so the form survives hidden and empty and the next
            // undock reuses it.
            f.Visible = false;
            f.Controls.Remove(this);

            dockParent.Controls.Add(this);

            if (dockParent is System.Windows.Forms.SplitterPanel)
            {
                SplitterPanel sp = (SplitterPanel)dockParent;
                SplitContainer spc = (SplitContainer)dockParent.Parent;

                if (sp == spc.Panel1)
                {
                    spc.Panel1Collapsed = false;
                }
                else
                {
                    spc.Panel2Collapsed = false;
                }
            }

            e.Cancel = true;

            IsDocked = true;

            if (dockUndockCallback != null)
            {
                dockUndockCallback(this, isDocked);
            }
        }
    }
}
