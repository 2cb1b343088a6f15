/*
 * A Windows Forms window that converts latitude/longitude to UTM and MGRS, and UTM back to
 * latitude/longitude. The four UTM boxes are shared state. To UTM fills them from the latitude and
 * longitude boxes, and both To Lat/Lng and To MGRS read them back through UTM.TryParse. MGRS
 * output therefore reflects whatever those boxes hold, edited or not. A failed parse in either
 * reverse conversion leaves that conversion's output boxes as they were.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace FENVERIA
{
    public class UtmCalcForm : Form
    {
        public UtmCalcForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parses the latitude and longitude boxes with Coord.Parse, wraps the result in a Position
        /// and fills the UTM boxes from its Utm(). Easting and northing use invariant culture, so
        /// the decimal separator stays a dot.
        /// </summary>
        private void BtnToUTM_Click(object sender, EventArgs e)
        {
            Position pos = new Position(new UTM(Coord.Parse(tbLat.Text), Coord.Parse(tbLng.Text)));
            UTM utm = pos.Utm();
            tbZone.Text = utm.Zone.ToString();
            tbBand.Text = utm.Band.ToString();
            tbEasting.Text = utm.Easting.ToString(CultureInfo.InvariantCulture);
            tbNorthing.Text = utm.Northing.ToString(CultureInfo.InvariantCulture);
            tbUtmString.Text = utm.ToString(UTM.UtmFormat.UTM_Spacy);

            UTM t;
            string s = String.Format(CultureInfo.InvariantCulture, "{0}{1} {2} {3}", utm.Zone, utm.Band, utm.Easting, utm.Northing);
            UTM.TryParse(s, out t);
        }

        private void BtnToLatLng_Click(object sender, EventArgs e)
        {
            UTM utm;
            // Zone, band, easting and northing are joined with spaces for UTM.TryParse. On failure
            // the method returns and the latitude and longitude boxes keep their text.
            if (!UTM.TryParse(String.Format("{0} {1} {2} {3}", tbZone.Text, tbBand.Text, tbEasting.Text, tbNorthing.Text), out utm))
                return;

            Position pos = new Position(utm);

            tbLat.Text = pos.LatString();
            tbLng.Text = pos.LngString();
        }

        /// <summary>
        /// Reads the UTM boxes, not latitude/longitude, so To UTM must run first or UTM values must
        /// be typed in. Fills the MGRS boxes with zone, band, the two grid letters, and the easting
        /// and northing inside that square.
        /// </summary>
        private void BtnToMGRS_Click(object sender, EventArgs e)
        {
            UTM utm;
            if (!UTM.TryParse(String.Format("{0} {1} {2} {3}", tbZone.Text, tbBand.Text, tbEasting.Text, tbNorthing.Text), out utm))
                return;

            tbMgrsZone.Text = utm.Zone.ToString();
            tbMgrsBand.Text = utm.Band.ToString();
            tbMGRS.Text = String.Format("{0}{1}", utm.MgrsEastChar, utm.MgrsNorthChar);
            tbMgrsEasting.Text = utm.MgrsEasting.ToString(CultureInfo.InvariantCulture);
            tbMgrsNorthing.Text = utm.MgrsNorthing.ToString(CultureInfo.InvariantCulture);
            tbMgrsString.Text = utm.ToString(UTM.UtmFormat.MGRS_Spacy);

            UTM t;
            string s = String.Format(CultureInfo.InvariantCulture, "{0}{1} {2}{3} {4:00000} {5:00000}", utm.Zone, utm.Band, utm.MgrsEastChar, utm.MgrsNorthChar, utm.MgrsEasting, utm.MgrsNorthing);
            UTM.TryParse(s, out t);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal. The null check
            // covers a form that never created one.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbLat = new System.Windows.Forms.TextBox();
            this.tbLng = new System.Windows.Forms.TextBox();
            this.tbZone = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbBand = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbNorthing = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbEasting = new System.Windows.Forms.TextBox();
            this.BtnToUTM = new System.Windows.Forms.Button();
            this.BtnToLatLng = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.tbMGRS = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbMgrsEasting = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbMgrsNorthing = new System.Windows.Forms.TextBox();
            this.BtnToMGRS = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.tbMgrsBand = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbMgrsZone = new System.Windows.Forms.TextBox();
            this.tbUtmString = new System.Windows.Forms.TextBox();
            this.tbMgrsString = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Latitude";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Longitude";
            // 
            // tbLat
            // 
            this.tbLat.Location = new System.Drawing.Point(72, 15);
            this.tbLat.Name = "tbLat";
            this.tbLat.Size = new System.Drawing.Size(100, 20);
            this.tbLat.TabIndex = 2;
            this.tbLat.Text = "48.123456";
            // 
            // tbLng
            // 
            this.tbLng.Location = new System.Drawing.Point(72, 41);
            this.tbLng.Name = "tbLng";
            this.tbLng.Size = new System.Drawing.Size(100, 20);
            this.tbLng.TabIndex = 3;
            this.tbLng.Text = "9.123456";
            // 
            // tbZone
            // 
            this.tbZone.Location = new System.Drawing.Point(49, 158);
            this.tbZone.Name = "tbZone";
            this.tbZone.Size = new System.Drawing.Size(32, 20);
            this.tbZone.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 161);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "UTM";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(49, 142);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Zone";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(84, 142);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Band";
            // 
            // tbBand
            // 
            this.tbBand.Location = new System.Drawing.Point(87, 158);
            this.tbBand.Name = "tbBand";
            this.tbBand.Size = new System.Drawing.Size(29, 20);
            this.tbBand.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(211, 142);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Northing";
            // 
            // tbNorthing
            // 
            this.tbNorthing.Location = new System.Drawing.Point(211, 158);
            this.tbNorthing.Name = "tbNorthing";
            this.tbNorthing.Size = new System.Drawing.Size(83, 20);
            this.tbNorthing.TabIndex = 9;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(122, 142);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Easting";
            // 
            // tbEasting
            // 
            this.tbEasting.Location = new System.Drawing.Point(122, 158);
            this.tbEasting.Name = "tbEasting";
            this.tbEasting.Size = new System.Drawing.Size(83, 20);
            this.tbEasting.TabIndex = 11;
            // 
            // BtnToUTM
            // 
            this.BtnToUTM.Location = new System.Drawing.Point(49, 88);
            this.BtnToUTM.Name = "BtnToUTM";
            this.BtnToUTM.Size = new System.Drawing.Size(75, 23);
            this.BtnToUTM.TabIndex = 13;
            this.BtnToUTM.Text = "To UTM";
            this.BtnToUTM.UseVisualStyleBackColor = true;
            this.BtnToUTM.Click += new System.EventHandler(this.BtnToUTM_Click);
            // 
            // BtnToLatLng
            // 
            this.BtnToLatLng.Location = new System.Drawing.Point(173, 88);
            this.BtnToLatLng.Name = "BtnToLatLng";
            this.BtnToLatLng.Size = new System.Drawing.Size(75, 23);
            this.BtnToLatLng.TabIndex = 14;
            this.BtnToLatLng.Text = "To Lat/Lng";
            this.BtnToLatLng.UseVisualStyleBackColor = true;
            this.BtnToLatLng.Click += new System.EventHandler(this.BtnToLatLng_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(122, 238);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "MGRS";
            // 
            // tbMGRS
            // 
            this.tbMGRS.Location = new System.Drawing.Point(122, 254);
            this.tbMGRS.Name = "tbMGRS";
            this.tbMGRS.Size = new System.Drawing.Size(32, 20);
            this.tbMGRS.TabIndex = 20;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(160, 238);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(42, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "Easting";
            // 
            // tbMgrsEasting
            // 
            this.tbMgrsEasting.Location = new System.Drawing.Point(160, 254);
            this.tbMgrsEasting.Name = "tbMgrsEasting";
            this.tbMgrsEasting.Size = new System.Drawing.Size(83, 20);
            this.tbMgrsEasting.TabIndex = 22;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(246, 238);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(47, 13);
            this.label11.TabIndex = 25;
            this.label11.Text = "Northing";
            // 
            // tbMgrsNorthing
            // 
            this.tbMgrsNorthing.Location = new System.Drawing.Point(249, 254);
            this.tbMgrsNorthing.Name = "tbMgrsNorthing";
            this.tbMgrsNorthing.Size = new System.Drawing.Size(83, 20);
            this.tbMgrsNorthing.TabIndex = 24;
            // 
            // BtnToMGRS
            // 
            this.BtnToMGRS.Location = new System.Drawing.Point(49, 195);
            this.BtnToMGRS.Name = "BtnToMGRS";
            this.BtnToMGRS.Size = new System.Drawing.Size(75, 23);
            this.BtnToMGRS.TabIndex = 26;
            this.BtnToMGRS.Text = "To MGRS";
            this.BtnToMGRS.UseVisualStyleBackColor = true;
            this.BtnToMGRS.Click += new System.EventHandler(this.BtnToMGRS_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(84, 238);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(32, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "Band";
            // 
            // tbMgrsBand
            // 
            this.tbMgrsBand.Location = new System.Drawing.Point(87, 254);
            this.tbMgrsBand.Name = "tbMgrsBand";
            this.tbMgrsBand.Size = new System.Drawing.Size(29, 20);
            this.tbMgrsBand.TabIndex = 29;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(49, 238);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(32, 13);
            this.label12.TabIndex = 28;
            this.label12.Text = "Zone";
            // 
            // tbMgrsZone
            // 
            this.tbMgrsZone.Location = new System.Drawing.Point(49, 254);
            this.tbMgrsZone.Name = "tbMgrsZone";
            this.tbMgrsZone.Size = new System.Drawing.Size(32, 20);
            this.tbMgrsZone.TabIndex = 27;
            // 
            // tbUtmString
            // 
            this.tbUtmString.Location = new System.Drawing.Point(389, 158);
            this.tbUtmString.Name = "tbUtmString";
            this.tbUtmString.Size = new System.Drawing.Size(157, 20);
            this.tbUtmString.TabIndex = 31;
            // 
            // tbMgrsString
            // 
            this.tbMgrsString.Location = new System.Drawing.Point(389, 254);
            this.tbMgrsString.Name = "tbMgrsString";
            this.tbMgrsString.Size = new System.Drawing.Size(157, 20);
            this.tbMgrsString.TabIndex = 32;
            // 
            // UtmCalcForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 297);
            this.Controls.Add(this.tbMgrsString);
            this.Controls.Add(this.tbUtmString);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbMgrsBand);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tbMgrsZone);
            this.Controls.Add(this.BtnToMGRS);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbMgrsNorthing);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbMgrsEasting);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbMGRS);
            this.Controls.Add(this.BtnToLatLng);
            this.Controls.Add(this.BtnToUTM);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbEasting);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbNorthing);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbBand);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbZone);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbLng);
            this.Controls.Add(this.tbLat);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "UtmCalcForm";
            this.Text = "UtmCalcForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Starts with sample coordinates, so To UTM works on the first click.
        /// </summary>
        private System.Windows.Forms.TextBox tbLat;
        private System.Windows.Forms.TextBox tbLng;
        /// <summary>
        /// tbZone, tbBand, tbEasting and tbNorthing carry the UTM values between the three button
        /// handlers.
        /// </summary>
        private System.Windows.Forms.TextBox tbZone;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbBand;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbNorthing;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbEasting;
        private System.Windows.Forms.Button BtnToUTM;
        private System.Windows.Forms.Button BtnToLatLng;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbMGRS;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbMgrsEasting;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbMgrsNorthing;
        private System.Windows.Forms.Button BtnToMGRS;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbMgrsBand;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbMgrsZone;
        private System.Windows.Forms.TextBox tbUtmString;
        private System.Windows.Forms.TextBox tbMgrsString;
    }
}
