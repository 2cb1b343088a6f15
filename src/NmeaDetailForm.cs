/*
 * Shows one NMEA entry in a window filled by a single NmeaRMC control. The constructor builds the
 * layout, keeps the entry, titles the window with its name and renders it. Display and Clear later
 * redraw or empty that control.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Web;

namespace FENVERIA
{
    public class NmeaDetailForm : Form
    {
        private IContainer components;
        private NmeaRMC nmeaRMC1;
        private MainForm.TvNmeaEntry entry;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.nmeaRMC1 = new NmeaRMC();
            this.SuspendLayout();
            // 
            // nmeaRMC1
            // 
            this.nmeaRMC1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.nmeaRMC1.Dock = DockStyle.Fill;
            this.nmeaRMC1.Location = new Point(0, 0);
            this.nmeaRMC1.Name = "nmeaRMC1";
            this.nmeaRMC1.Size = new System.Drawing.Size(360, 253);
            this.nmeaRMC1.TabIndex = 0;
            // 
            // NmeaDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 253);
            this.Controls.Add(this.nmeaRMC1);
            this.Name = "NmeaDetailForm";
            this.ShowIcon = false;
            this.Text = "NmeaDetailForm";
            this.ResumeLayout(false);

        }

        public NmeaDetailForm(MainForm.TvNmeaEntry entry)
        {
            // This must run first: it creates nmeaRMC1, which Display and ResizeColumns use.
            InitializeComponent();
            this.entry = entry;
            this.Text = entry.name;

            this.Display();
            this.nmeaRMC1.ResizeColumns();
        }

        public void Display()
        {
            this.nmeaRMC1.Display(this.entry);
        }

        public void Clear()
        {
            this.nmeaRMC1.Clear();
        }
    }

}
