/*
 * A Windows Forms control that shows one received NMEA sentence entry as a table of fields, with
 * the raw sentence below it, a title label and an age label. Display is the entry point. It
 * colours the labels by the entry's age, then dispatches on the entry name to a Display* method.
 * That method picks a column layout through SetHeader, splits the sentence with GetNmeaValues, and
 * writes one row per field through AddLine, reading fields in order with Item. Rows are never
 * removed from the list view; they are overwritten in place, and Display blanks any rows past the
 * count the Display* method returns. The curHeaderStyle and curEntry fields are shared between
 * these calls, and they decide how AddLine colours cells that changed.
 */
using System;

namespace FENVERIA
{
/// <summary>
/// The control has four child controls: a list view of decoded fields and a read-only text box for
/// the raw sentence, stacked in a split container, plus two labels above them for the title and the
/// age.
/// </summary>
public class NmeaRMC : System.Windows.Forms.UserControl
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.SplitContainer splitContainer1;
	private System.Windows.Forms.TextBox tbDetails;
	private System.Windows.Forms.ListView lvDetails;
	private System.Windows.Forms.Label labTitle;
	private System.Windows.Forms.Label labTime;
	
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if ( disposing && components != null ) {
			components.Dispose();
		}
		
		base.Dispose(disposing);
	}
	
	#region Designer generated code
	
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		splitContainer1 = new System.Windows.Forms.SplitContainer();
		lvDetails = new System.Windows.Forms.ListView();
		tbDetails = new System.Windows.Forms.TextBox();
		labTitle = new System.Windows.Forms.Label();
		labTime = new System.Windows.Forms.Label();
		splitContainer1.Panel1.SuspendLayout();
		splitContainer1.Panel2.SuspendLayout();
		splitContainer1.SuspendLayout();
		SuspendLayout();
		//
		//splitContainer1
		//
		splitContainer1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
		splitContainer1.Location = new System.Drawing.Point(0, 16);
		splitContainer1.Name = "splitContainer1";
		splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
		//
		//splitContainer1.Panel1
		//
		splitContainer1.Panel1.Controls.Add(lvDetails);
		//
		//splitContainer1.Panel2
		//
		splitContainer1.Panel2.Controls.Add(tbDetails);
		splitContainer1.Size = new System.Drawing.Size(404, 284);
		splitContainer1.SplitterDistance = 235;
		splitContainer1.TabIndex = 1;
		//
		//lvDetails
		//
		lvDetails.Dock = System.Windows.Forms.DockStyle.Fill;
		lvDetails.FullRowSelect = true;
		lvDetails.LabelWrap = false;
		lvDetails.Location = new System.Drawing.Point(0, 0);
		lvDetails.MultiSelect = false;
		lvDetails.Name = "lvDetails";
		lvDetails.Size = new System.Drawing.Size(404, 235);
		lvDetails.TabIndex = 0;
		lvDetails.UseCompatibleStateImageBehavior = false;
		lvDetails.View = System.Windows.Forms.View.Details;
		//
		//tbDetails
		//
		tbDetails.BackColor = System.Drawing.SystemColors.ControlLight;
		tbDetails.Dock = System.Windows.Forms.DockStyle.Fill;
		tbDetails.Location = new System.Drawing.Point(0, 0);
		tbDetails.Multiline = true;
		tbDetails.Name = "tbDetails";
		tbDetails.ReadOnly = true;
		tbDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		tbDetails.Size = new System.Drawing.Size(404, 45);
		tbDetails.TabIndex = 0;
		tbDetails.WordWrap = false;
		//
		//labTitle
		//
		labTitle.AutoSize = true;
		labTitle.Location = new System.Drawing.Point(3, 0);
		labTitle.Name = "labTitle";
		labTitle.Size = new System.Drawing.Size(41, 13);
		labTitle.TabIndex = 2;
		labTitle.Text = "labTitle";
		labTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		//
		//labTime
		//
		labTime.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		labTime.AutoSize = true;
		labTime.Location = new System.Drawing.Point(315, 0);
		labTime.Name = "labTime";
		labTime.Size = new System.Drawing.Size(44, 13);
		labTime.TabIndex = 3;
		labTime.Text = "labTime";
		labTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//NmeaRMC
		//
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.Controls.Add(labTime);
		this.Controls.Add(labTitle);
		this.Controls.Add(splitContainer1);
		this.Name = "NmeaRMC";
		this.Size = new System.Drawing.Size(404, 300);
		splitContainer1.Panel1.ResumeLayout(false);
		splitContainer1.Panel2.ResumeLayout(false);
		splitContainer1.Panel2.PerformLayout();
		splitContainer1.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
	#endregion
	
	/// <summary>
	/// Records which column layout lvDetails currently has. GpDEFAULT and GpGSV both use four
	/// columns, and GpTXT uses two. None exists only between construction and the first SetHeader
	/// call, so that first call always builds the headers.
	/// </summary>
	private enum HeaderStyle {
		None,
		GpDEFAULT,
		GpTXT,
		GpGSV
	}

	/// <summary>
	/// These colours are applied to both labels by Display: green when the entry arrived within the
	/// last 1.5 seconds, red when it is older, black when it has never been received.
	/// </summary>
	private System.Drawing.Color colorActive = System.Drawing.Color.Green;
	private System.Drawing.Color colorOld = System.Drawing.Color.Red;
	private System.Drawing.Color colorNever = System.Drawing.Color.Black;
	
	/// <summary>
	/// AddLine paints a cell red when its text changed since the previous display of the same
	/// entry, and black otherwise.
	/// </summary>
	private System.Drawing.Color colorChanged = System.Drawing.Color.Red;
	private System.Drawing.Color colorUnchanged = System.Drawing.Color.Black;
	/// <summary>
	/// SetHeader compares against this value to skip rebuilding headers that are already in place.
	/// AddLine also reads it to decide which columns take change highlighting.
	/// </summary>
	private HeaderStyle curHeaderStyle;
	
	/// <summary>
	/// This is the entry last passed to Display. AddLine reads its displayed flag, so the entry
	/// must be assigned before any rows are written.
	/// </summary>
	private MainForm.TvNmeaEntry curEntry;
	
	/// <summary>
	/// The code after InitializeComponent blanks the placeholder texts set by the designer. It also
	/// leaves the header style as None, so the first SetHeader call creates the columns.
	/// </summary>
	public NmeaRMC()
	{
		//
		// The InitializeComponent() call is required for Windows Forms designer support.
		//
		InitializeComponent();

		tbDetails.Text = "";
		labTitle.Text = "";
		labTime.Text = "";
		curHeaderStyle = HeaderStyle.None;
		curEntry = null;
	}
	
	/// <summary>
	/// Blanks the text of every cell but keeps the rows and their colours, then switches to the
	/// four-column Name/Value/Unit/Description header.
	/// </summary>
	public void Clear()
	{
		foreach(System.Windows.Forms.ListViewItem item in lvDetails.Items) {
			for (int i=0; i<item.SubItems.Count; i++) {
				item.SubItems[i].Text = "";
			}
		}
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = "";
		labTitle.Text = "";
		labTime.Text = "";
	}
	
	/// <summary>
	/// Repaints the whole control after each size change, in addition to the base layout.
	/// </summary>
	protected override void OnResize(System.EventArgs e)
	{
		base.OnResize(e);
		Refresh();
	}
	
	/// <summary>
	/// Writes values into list row `row`, one value per column. An existing row is updated in
	/// place; otherwise a new row is appended. If every value is empty, including when the array is
	/// empty, nothing is written and no row is added. This early return also guarantees that
	/// values[0] exists further down.
	/// </summary>
	private void AddLine(int row, params string[] values)
	{
		bool anyContent = false;
		foreach (string val in values) {
			if (val.Length > 0) {
				anyContent = true;
				break;
			}
		}
		if (!anyContent) {
			return;
		}
		// Chooses the column indices that may turn red on change. The default layout highlights
		// only the Value column (1). The satellite layout highlights all four columns, and the
		// text layout highlights both.
		int[] chgCols;
		switch (curHeaderStyle) {
			case HeaderStyle.GpDEFAULT:
				chgCols = new int[] {1};
				break;
			case HeaderStyle.GpGSV:
				chgCols = new int[] {0,1,2,3};
				break;
			case HeaderStyle.GpTXT:
				chgCols = new int[] {0,1};
				break;
			default:
				chgCols = new int[] {};
				break;
		}
		// Change highlighting only starts once the entry has been shown before. Display sets
		// displayed after the first render, so a first display is drawn entirely in black.
		bool hadData = (curEntry != null && curEntry.displayed);
		if (row < lvDetails.Items.Count) {
			for (int i=0; i < values.Length; i++) {
				System.Windows.Forms.ListViewItem.ListViewSubItem lvsi;
				// Pads the row with empty cells when it has fewer cells than there are values, for
				// example after a two-column text layout was shown in the same row.
				if (i >= lvDetails.Items[row].SubItems.Count) {
					lvsi = new System.Windows.Forms.ListViewItem.ListViewSubItem(lvDetails.Items[row], "");
					lvDetails.Items[row].SubItems.Add(lvsi);
				} else {
					lvsi = lvDetails.Items[row].SubItems[i];
				}
				// Worked example: under the default layout, a Value cell going from "V" to "A" on
				// a repeat display turns red. On the next display with the same "A", the else
				// branch resets it to black, so red lasts for exactly one refresh.
				if (lvsi.Text != values[i]) {
					if (hadData && (Array.IndexOf(chgCols, i) >= 0)) {
						lvsi.ForeColor = colorChanged;
					} else {
						lvsi.ForeColor = colorUnchanged;
					}
					lvsi.Text = values[i];
				} else {
					if (lvsi.ForeColor != colorUnchanged) {
						lvsi.ForeColor = colorUnchanged;
					}
				}
			}
			// Blanks cells beyond the values given, so a row that held four columns and is now
			// written with two shows no stale text.
			for (int j=values.Length; j < lvDetails.Items[row].SubItems.Count; j++) {
				if (lvDetails.Items[row].SubItems[j].Text != "") {
					lvDetails.Items[row].SubItems[j].Text = "";
				}
			}
		} else {
			// The first value becomes the item text (cell 0). Setting UseItemStyleForSubItems to
			// false is required; without it the per-cell ForeColor assignments below would not be
			// shown.
			System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(values[0]);
			lvi.UseItemStyleForSubItems = false;
			for (int i=1; i < values.Length; i++) {
				if (i > 0) {
					lvi.SubItems.Add(values[i]);
				}
				if (hadData && (Array.IndexOf(chgCols, i) >= 0)) {
					lvi.SubItems[i].ForeColor = colorChanged;
				} else {
					lvi.SubItems[i].ForeColor = colorUnchanged;
				}
			}
			lvDetails.Items.Add(lvi);
		}
	}
	
	/// <summary>
	/// Returns the field at idx, or an empty string when the sentence has fewer fields. Short
	/// sentences therefore produce empty values instead of an index error.
	/// </summary>
	private string Item(string[] args, int idx)
	{
		if (idx < args.Length) {
			return args[idx];
		} else {
			return "";
		}
	}
	
	/// <summary>
	/// Each Display* method for a fixed-layout sentence follows this pattern: it sets the title,
	/// selects the default header, and shows the raw sentence. It then pairs field arg with row row
	/// while incrementing both, and returns the row count so Display can blank the rows below.
	/// Here, RMC yields twelve rows.
	/// </summary>
	private int DisplayRMC(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPRMC (Recommended Minimum Specific GNSS Data)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "UTC Time", Item(msgParams, arg++), "hhmmss.sss", "UTC Time");
		AddLine(row++, "Status", Item(msgParams, arg++), "", "A=Valid, V=Invalid");
		AddLine(row++, "Lat", Item(msgParams, arg++), "ddmm.mmmm", "Latitude");
		AddLine(row++, "Northing", Item(msgParams, arg++), "", "N=North, S=South");
		AddLine(row++, "Lon", Item(msgParams, arg++), "dddmm.mmmm", "Longitude");
		AddLine(row++, "Easting", Item(msgParams, arg++), "", "E=East, W=West");
		AddLine(row++, "SOG", Item(msgParams, arg++), "knots", "Speed Over Ground");
		AddLine(row++, "COG (true)", Item(msgParams, arg++), "°", "Course Over Ground (true)");
		AddLine(row++, "UTC Date", Item(msgParams, arg++), "ddmmyy", "UTC Date");
		AddLine(row++, "Magnetic Variation", Item(msgParams, arg++), "°", "Magnetic Variation");
		AddLine(row++, "Magnetic Easting", Item(msgParams, arg++), "", "E=East, W=West");
		AddLine(row++, "Mode Indicator", Item(msgParams, arg++), "", "A=Autonomous, D=Differential, E=Dead Reckoning, N=None");
		
		return row;
	}
	
	/// <summary>
	/// Reads only the first twelve fields of the sentence into twelve rows.
	/// </summary>
	private int DisplayGGA(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPGGA (Global Positioning System Fix Data)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "UTC Time", Item(msgParams, arg++), "hhmmss.sss", "UTC Time");
		AddLine(row++, "Lat", Item(msgParams, arg++), "ddmm.mmmm", "Latitude");
		AddLine(row++, "Northing", Item(msgParams, arg++), "", "N=North, S=South");
		AddLine(row++, "Lon", Item(msgParams, arg++), "dddmm.mmmm", "Lonitude");
		AddLine(row++, "Easting", Item(msgParams, arg++), "", "E=East, W=West");
		AddLine(row++, "Status", Item(msgParams, arg++), "", "0=Invalid, 1=2D/3D, 2=DGPS, 6=Dead Reckoning");
		AddLine(row++, "SVs Used", Item(msgParams, arg++), "", "Number of SVs used for Navigation");
		AddLine(row++, "HDOP", Item(msgParams, arg++), "", "Horizontal Dilution of Precision");
		AddLine(row++, "Alt (MSL)", Item(msgParams, arg++), "", "Altitude (above Mean Sea Level)");
		AddLine(row++, "Alt Unit", Item(msgParams, arg++), "", "M=Meters");
		AddLine(row++, "Geoid Sep.", Item(msgParams, arg++), "", "Geoid Separation = Alt(HAE) - Alt(MSL)");
		AddLine(row++, "Geoid Unit", Item(msgParams, arg++), "", "M=Meters");
		
		return row;
	}
	
	/// <summary>
	/// Fields 2 through 13 are twelve satellite ID slots. Empty slots are not counted, and a comma
	/// is only added before a non-empty ID when text already exists. For example, slots "05", "",
	/// "12" give the list "05,12" and a count of 2. PDOP then continues at field 14.
	/// </summary>
	private int DisplayGSA(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPGSA (GNSS DOP and Active Satellites)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "Op. Mode", Item(msgParams, arg++), "", "M=Manual, A=Automatic 2D/3D");
		AddLine(row++, "Nav. Mode", Item(msgParams, arg++), "", "1=No, 2=2D, 3=3D");
		System.Text.StringBuilder svlist = new System.Text.StringBuilder();
		int svcount = 0;
		for (; arg < 14; arg++) {
			svlist.AppendFormat("{0}{1}", (svlist.Length > 0 && Item(msgParams, arg).Length > 0 ? "," : ""), Item(msgParams, arg));
			if (Item(msgParams, arg).Length > 0) {
				svcount++;
			}
		}
		AddLine(row++, "SVs Used", svcount.ToString(), "", "Number of SVs used for Navigation");
		AddLine(row++, "Used SVs", svlist.ToString(), "", "IDs of SVs used for Navigation");
		AddLine(row++, "PDOP", Item(msgParams, arg++), "", "Positional Dilution of Precision");
		AddLine(row++, "HDOP", Item(msgParams, arg++), "", "Horizontal Dilution of Precision");
		AddLine(row++, "VDOP", Item(msgParams, arg++), "", "Vertical Dilution of Precision");
		
		return row;
	}
	
	/// <summary>
	/// Merges up to four GSV page sentences from entry.gsvMsgs into one table, with one row per
	/// satellite. Each page holds up to four satellite blocks of four fields (ID, elevation,
	/// azimuth, signal/noise), starting at fields 3, 7, 11 and 15. The SortedDictionary orders rows
	/// by the ID as a string. If an ID appears on more than one page, the first occurrence is kept.
	/// </summary>
	private int DisplayGSV(MainForm.TvNmeaEntry entry)
	{
		SetHeader(HeaderStyle.GpGSV);

		System.Collections.Generic.SortedDictionary<string,string[]> svlist = new System.Collections.Generic.SortedDictionary<string,string[]>();

		int page;
		int i;
		string[] msgParams;
		int arg;
		// The loop stops at the first null or empty page. page then holds the number of pages
		// read. For example, if pages 0 and 1 are present and page 2 is null, the title says "2
		// Pages".
		for (page=0; page<4; page++) {
			if (entry.gsvMsgs[page] == null || entry.gsvMsgs[page].Equals(string.Empty)) {
				break;
			}
			msgParams = GetNmeaValues(entry.gsvMsgs[page]);
			arg = 3;
			if (Item(msgParams, arg).Length > 0) {
				// svid
				if (!svlist.ContainsKey(Item(msgParams, arg))) {
					// C# evaluates arguments left to right, so the key takes the ID at arg and the
					// array takes the next three fields in order.
					svlist.Add(Item(msgParams, arg++), new string[] {Item(msgParams, arg++), Item(msgParams, arg++), Item(msgParams, arg++)});
				}
			}
			arg = 7;
			if (Item(msgParams, arg).Length > 0) {
				// svid
				if (!svlist.ContainsKey(Item(msgParams, arg))) {
					svlist.Add(Item(msgParams, arg++), new string[] {Item(msgParams, arg++), Item(msgParams, arg++), Item(msgParams, arg++)});
				}
			}
			arg = 11;
			if (Item(msgParams, arg).Length > 0) {
				// svid
				if (!svlist.ContainsKey(Item(msgParams, arg))) {
					svlist.Add(Item(msgParams, arg++), new string[] {Item(msgParams, arg++), Item(msgParams, arg++), Item(msgParams, arg++)});
				}
			}
			arg = 15;
			if (Item(msgParams, arg).Length > 0) {
				// svid
				if (!svlist.ContainsKey(Item(msgParams, arg))) {
					svlist.Add(Item(msgParams, arg++), new string[] {Item(msgParams, arg++), Item(msgParams, arg++), Item(msgParams, arg++)});
				}
			}
		}
		
		i = 0;
		foreach (string svid in svlist.Keys) {
			AddLine(i++, svid, svlist[svid][0], svlist[svid][1], svlist[svid][2]);
		}

		int rows = svlist.Keys.Count;
		
		// The title is built after the loop because page and the dictionary size are only final
		// there. The raw text box is left empty since several sentences were merged.
		labTitle.Text = "NMEA - GPGSV (GNSS Satellites in View): " + rows.ToString() + " Sats, " + page.ToString() + " Pages";
		tbDetails.Text = "";
		
		return rows;
	}
	
	/// <summary>
	/// Shows a single GSV page field by field: three header fields, then four blocks of four
	/// satellite fields, each block preceded by a separator row. The separator rows are never
	/// empty, so AddLine always writes them and the row count stays 19.
	/// </summary>
	private int DisplayGSVi(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		// Field 1 is shown in the title as the page number.
		labTitle.Text = "NMEA - GPGSV (GNSS Satellites in View) - Page " + Item(msgParams, 1);
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "Num. of Pages", Item(msgParams, arg++), "", "Number of GSV pages");
		AddLine(row++, "Page ID", Item(msgParams, arg++), "", "GSV page ID");
		AddLine(row++, "SVs tracked", Item(msgParams, arg++), "", "Number of SVs tracked");
		
		AddLine(row++, "-------------", "------", "------", "------------------------");
		AddLine(row++, "SV ID", Item(msgParams, arg++), "", "Satellite ID");
		AddLine(row++, "Elevation", Item(msgParams, arg++), "°", "Elevation");
		AddLine(row++, "Azimuth", Item(msgParams, arg++), "°", "Azimuth");
		AddLine(row++, "Singal/Noise", Item(msgParams, arg++), "dBHz", "Signal to Noise Ratio");
		
		AddLine(row++, "-------------", "------", "------", "------------------------");
		AddLine(row++, "SVID", Item(msgParams, arg++), "", "Satellite ID");
		AddLine(row++, "Elevation", Item(msgParams, arg++), "°", "Elevation");
		AddLine(row++, "Azimuth", Item(msgParams, arg++), "°", "Azimuth");
		AddLine(row++, "Singal/Noise", Item(msgParams, arg++), "dBHz", "Signal to Noise Ratio");
		
		AddLine(row++, "-------------", "------", "------", "------------------------");
		AddLine(row++, "SV ID", Item(msgParams, arg++), "", "Satellite ID");
		AddLine(row++, "Elevation", Item(msgParams, arg++), "°", "Elevation");
		AddLine(row++, "Azimuth", Item(msgParams, arg++), "°", "Azimuth");
		AddLine(row++, "Singal/Noise", Item(msgParams, arg++), "dBHz", "Signal to Noise Ratio");
		
		AddLine(row++, "-------------", "------", "------", "------------------------");
		AddLine(row++, "SV ID", Item(msgParams, arg++), "", "Satellite ID");
		AddLine(row++, "Elevation", Item(msgParams, arg++), "°", "Elevation");
		AddLine(row++, "Azimuth", Item(msgParams, arg++), "°", "Azimuth");
		AddLine(row++, "Singal/Noise", Item(msgParams, arg++), "dBHz", "Signal to Noise Ratio");
		
		return row;
	}
	
	/// <summary>
	/// Eight datum fields, each in its own row.
	/// </summary>
	private int DisplayDTM(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPDTM (Datum Reference)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "Local Datum Code", Item(msgParams, arg++), "", "W84=WGS84, 999=User Defined");
		AddLine(row++, "Local Datum Subcode", Item(msgParams, arg++), "", "Subdivision Code, according to UBX Datum Table");
		AddLine(row++, "Latitude Offset", Item(msgParams, arg++), "minutes", "Latitude offset in minutes");
		AddLine(row++, "Latitude Northing", Item(msgParams, arg++), "N/S", "N=North, S=South");
		AddLine(row++, "Longitude Offset", Item(msgParams, arg++), "minutes", "Longitude Offset in minutes");
		AddLine(row++, "Longitude Easting", Item(msgParams, arg++), "E/W", "E=East, W=West");
		AddLine(row++, "Altitude Offset", Item(msgParams, arg++), "m", "Altitude Offset in meters");
		AddLine(row++, "Reference Code", Item(msgParams, arg++), "", "W84=WGS84");
		
		return row;
	}
	
	/// <summary>
	/// Nine rows: course and speed values, each paired with its unit letter field, then the mode
	/// indicator.
	/// </summary>
	private int DisplayVTG(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPVTG (Course Over Ground and Ground Speed)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "COG (true)", Item(msgParams, arg++), "°", "Course Over Ground (true)");
		AddLine(row++, "COG Unit", Item(msgParams, arg++), "", "T=True course");
		AddLine(row++, "COG (magnetic)", Item(msgParams, arg++), "°", "Course Over Ground (magnetic)");
		AddLine(row++, "COG Unit", Item(msgParams, arg++), "", "M=Magnetic course");
		AddLine(row++, "SOG", Item(msgParams, arg++), "knots", "Speed Over Ground");
		AddLine(row++, "SOG Unit", Item(msgParams, arg++), "", "N=knots");
		AddLine(row++, "SOG", Item(msgParams, arg++), "km/h", "Speed Over Ground");
		AddLine(row++, "SOG Unit", Item(msgParams, arg++), "", "K=km/h");
		AddLine(row++, "Mode Indicator", Item(msgParams, arg++), "", "A=Autonomous, D=Differential, E=Dead Reckoning, N=None");
		
		return row;
	}
	
	/// <summary>
	/// Eight rows of fault-detection fields, in sentence order.
	/// </summary>
	private int DisplayGBS(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPGBS (GNSS Satellite Fault Detection)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "UTC Time", Item(msgParams, arg++), "hhmmss.sss", "UTC Time");
		AddLine(row++, "Error Latitude", Item(msgParams, arg++), "m", "Expected error in latitude (north) direction");
		AddLine(row++, "Error Longitude", Item(msgParams, arg++), "m", "Expected error in longitude (east) direction");
		AddLine(row++, "Error Altitude", Item(msgParams, arg++), "m", "Expected error in altitude");
		AddLine(row++, "Failed SV", Item(msgParams, arg++), "", "SV ID of most probably failed SV");
		AddLine(row++, "Missed Det.", Item(msgParams, arg++), "%", "Probability of missed detection");
		AddLine(row++, "Bias Estimation", Item(msgParams, arg++), "m", "Estimated Bias on most likely failed satellite");
		AddLine(row++, "Bias StdDev", Item(msgParams, arg++), "", "Standard deviation of Bias Estimation");
		
		return row;
	}
	
	/// <summary>
	/// Seven rows. In this sentence the position comes before the time, unlike RMC and GGA.
	/// </summary>
	private int DisplayGLL(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPGLL (Geagraphic Position- Latitude/Longitude)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "Lat", Item(msgParams, arg++), "ddmm.mmmm", "Latitude");
		AddLine(row++, "Northing", Item(msgParams, arg++), "", "N=North, S=South");
		AddLine(row++, "Lon", Item(msgParams, arg++), "dddmm.mmmm", "Lonitude");
		AddLine(row++, "Easting", Item(msgParams, arg++), "", "E=East, W=West");
		AddLine(row++, "UTC Time", Item(msgParams, arg++), "hhmmss.sss", "UTC Time");
		AddLine(row++, "Status", Item(msgParams, arg++), "", "A=Valid, V=Invalid");
		AddLine(row++, "Mode Indicator", Item(msgParams, arg++), "", "A=Autonomous, D=Differential, E=Dead Reckoning, N=None");
		
		return row;
	}
	
	/// <summary>
	/// Fourteen rows: time, mode, then twelve residual slots under the same label. Each slot's
	/// position in the loop gives its order.
	/// </summary>
	private int DisplayGRS(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPGRS (GNSS Range Residuals)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		const int svCount = 12;
		int row = 0;
		int arg = 0;
		AddLine(row++, "UTC Time", Item(msgParams, arg++), "hhmmss.sss", "UTC Time");
		AddLine(row++, "Mode", Item(msgParams, arg++), "", "0=residuals were used to calc position 1=residuals were recomputed after nav");
		for (int i=0; i < svCount; i++) {
			AddLine(row++, "Range residual", Item(msgParams, arg++), "m", "Range residual used in navigation solution");
		}
		
		return row;
	}
	
	/// <summary>
	/// Eight rows of error statistics, in sentence order.
	/// </summary>
	private int DisplayGST(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPGST (GNSS Pseudorange Error Statistics)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "UTC Time", Item(msgParams, arg++), "hhmmss.sss", "UTC Time");
		AddLine(row++, "RMS", Item(msgParams, arg++), "", "RMS value of the standard deviation of the range inputs to the navigation process");
		AddLine(row++, "StdDev Major", Item(msgParams, arg++), "m", "Standard deviation of semi-major axis of error ellipse");
		AddLine(row++, "StdDev Minor", Item(msgParams, arg++), "m", "Standard deviation of semi-minor axis of error ellipse");
		AddLine(row++, "Orientation", Item(msgParams, arg++), "°", "Orientation of semi-major axis of error ellipse");
		AddLine(row++, "StdDev Latitude", Item(msgParams, arg++), "m", "Standard deviation of latitude error");
		AddLine(row++, "StdDev Longitude", Item(msgParams, arg++), "m", "Standard deviation of longitude error");
		AddLine(row++, "StdDev Altitude", Item(msgParams, arg++), "m", "Standard deviation of altitude error");
		
		return row;
	}	
	
	/// <summary>
	/// Six rows covering time, date parts and local zone.
	/// </summary>
	private int DisplayZDA(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - GPZDA (Date & TIme)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "UTC Time", Item(msgParams, arg++), "hhmmss.sss", "UTC Time");
		AddLine(row++, "Day", Item(msgParams, arg++), "", "UTC day");
		AddLine(row++, "Month", Item(msgParams, arg++), "", "UTC month");
		AddLine(row++, "Year", Item(msgParams, arg++), "", "UTC year");
		AddLine(row++, "Local zone hours", Item(msgParams, arg++), "", "Local time zone hours [-13...+13]");
		AddLine(row++, "Local zone minutes", Item(msgParams, arg++), "", "Local zone minutes [00..59]");
		
		return row;
	}	
	
	/// <summary>
	/// Four rows, read in the same field-by-field way as the NMEA sentences.
	/// </summary>
	private int DisplayIISMD(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "EvmeTix - IISMD (EvmeTix WSG1000 specific infos)";
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		int row = 0;
		int arg = 0;
		AddLine(row++, "Course (mag)", Item(msgParams, arg++), "°", "Course over ground (magnetic)");
		AddLine(row++, "Air Pressure", Item(msgParams, arg++), "hPa", "Barometric Air Pressure");
		AddLine(row++, "Altitude", Item(msgParams, arg++), "m", "Barometric Altitude");
		AddLine(row++, "Temperature", Item(msgParams, arg++), "°C", "Temperature");
		
		return row;
	}
	
	/// <summary>
	/// Uses the two-column Date/Message layout with one row per stored message rather than per
	/// sentence field. Returns the message count so Display blanks any older rows below.
	/// </summary>
	private int DisplayTXT(MainForm.TvNmeaEntry entry)
	{
		labTitle.Text = "NMEA - GPTXT (Text Message)";
		SetHeader(HeaderStyle.GpTXT);
		tbDetails.Text = "";
		
		for (int row = 0; row < entry.messages.Count; row++) {
			AddLine(row, entry.messages[row].date.ToString(), entry.messages[row].msg);
		}
		
		return entry.messages.Count;
	}
	
	private int DisplayERROR(MainForm.TvNmeaEntry entry)
	{
		labTitle.Text = "ERROR - ERROR (Erroneous Messages received from Device)";
		SetHeader(HeaderStyle.GpTXT);
		tbDetails.Text = "";
		
		for (int row = 0; row < entry.messages.Count; row++) {
			// Each occurrence of "$ERROR," is removed from the stored text before it is shown.
			AddLine(row, entry.messages[row].date.ToString(), entry.messages[row].msg.Replace("$ERROR,", ""));
		}
		
		return entry.messages.Count;
	}	
		
	/// <summary>
	/// A fallback for valid sentences without a dedicated layout. It writes one row per field,
	/// labelled "Arg 0", "Arg 1" and so on, with the sentence name from GetNmeaName in the title.
	/// </summary>
	private int DisplayUnknown(MainForm.TvNmeaEntry entry)
	{
		string[] msgParams = GetNmeaValues(entry.msg);
		
		labTitle.Text = "NMEA - " + GetNmeaName(entry.msg);
		SetHeader(HeaderStyle.GpDEFAULT);
		tbDetails.Text = entry.msg;
		
		for (int row = 0; row < msgParams.Length; row++) {
			AddLine(row, "Arg " + row.ToString(), msgParams[row]);
		}
		
		return msgParams.Length;
	}
	
	/// <summary>
	/// Adds placeholder columns or removes columns from the end until the list has exactly cols
	/// columns. For example, going from 2 to 4 columns adds two; going from 4 to 2 removes the last
	/// two.
	/// </summary>
	private void CheckColumns(System.Windows.Forms.ListView lv, int cols)
	{
		for (int i=lv.Columns.Count; i < cols; i++) {
			lv.Columns.Add("Column");
		}
		while (lv.Columns.Count > cols) {
			lv.Columns.RemoveAt(lv.Columns.Count-1);
		}
	}
		
	/// <summary>
	/// Rebuilds column count and header texts only when the requested style differs from the
	/// current one. A request for None changes nothing. Existing rows and their cells are left as
	/// they are.
	/// </summary>
	private void SetHeader(HeaderStyle style)
	{
		if (style == HeaderStyle.GpDEFAULT && curHeaderStyle != style) {
			CheckColumns(lvDetails, 4);
			lvDetails.Columns[0].Text = "Name";
			lvDetails.Columns[1].Text = "Value";
			lvDetails.Columns[2].Text = "Unit";
			lvDetails.Columns[3].Text = "Description";
			curHeaderStyle = HeaderStyle.GpDEFAULT;
		} else if (style == HeaderStyle.GpGSV && curHeaderStyle != style) {
			CheckColumns(lvDetails, 4);
			lvDetails.Columns[0].Text = "Satellite";
			lvDetails.Columns[1].Text = "Elevation [°]";
			lvDetails.Columns[2].Text = "Azimuth [°]";
			lvDetails.Columns[3].Text = "Signal/Noise [dBHz]";
			curHeaderStyle = HeaderStyle.GpGSV;
		} else if (style == HeaderStyle.GpTXT && curHeaderStyle != style) {
			CheckColumns(lvDetails, 2);
			lvDetails.Columns[0].Text = "Date";
			lvDetails.Columns[1].Text = "Message";
			curHeaderStyle = HeaderStyle.GpTXT;
		}
	}
	
	/// <summary>
	/// For a packet that NMEA.IsValidPacket accepts, drops the leading character and takes the text
	/// before the first ',' or '*'. For example, "$GPRMC,...*hh" gives "GPRMC". Any other input
	/// returns an empty string.
	/// </summary>
	private string GetNmeaName(string nmeaStr)
	{
		string name = "";
		if (NMEA.IsValidPacket(nmeaStr)) {
			// get rid of $ and *cs
			string unpackedStr = nmeaStr.Substring(1, nmeaStr.Length-1);
			string[] nameValueChk = unpackedStr.Split(new char[] {',', '*'});
			name = nameValueChk[0];
		}
		return name;
	}
	
	/// <summary>
	/// Splits the packet on ',' and '*' after dropping the leading character, then discards the
	/// first token (the name) and the last token (the text after '*'). For example,
	/// "$GPXXX,a,,b*hh" gives {"a", "", "b"}; empty fields stay as empty strings. An invalid packet
	/// yields an empty array.
	/// </summary>
	private string[] GetNmeaValues(string nmeaStr)
	{
		string[] args = new string[] {};
		if (NMEA.IsValidPacket(nmeaStr)) {
			// get rid of $ and *cs
			string unpackedStr = nmeaStr.Substring(1, nmeaStr.Length-1);
			string[] nameValueChk = unpackedStr.Split(new char[] {',', '*'});
			// get rid of name and cs
			args = new string[nameValueChk.Length-2];
			Array.Copy(nameValueChk, 1, args, 0, nameValueChk.Length-2);
		}
		return args;
	}
	
	/// <summary>
	/// For each column, finds the longest cell text in characters. An empty column is fitted to its
	/// header. A column is fitted to its content only when the header text is shorter than that
	/// length minus 3; otherwise it is fitted to the header. For example, "Value" (5 characters)
	/// against a 10-character cell fits the content, since 5 &lt; 7, but against a 7-character cell
	/// it fits the header.
	/// </summary>
	public void ResizeColumns(){
		for (int i = 0; i < lvDetails.Columns.Count; i++) {
			int  maxlen = 0;
			foreach (System.Windows.Forms.ListViewItem item in lvDetails.Items) {
				if (i < item.SubItems.Count) {
					maxlen = Math.Max(maxlen, item.SubItems[i].Text.Length);
				}
			}
			if (maxlen == 0) {
				lvDetails.Columns[ i ].AutoResize( System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize );
			} else if (lvDetails.Columns[i].Text.Length < maxlen-3) {
				lvDetails.Columns[ i ].AutoResize( System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent );
			} else {
				lvDetails.Columns[ i ].AutoResize( System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize );
			}
		}
	}
	
	/// <summary>
	/// Sets curEntry first so that AddLine sees the right displayed flag during the rendering
	/// below.
	/// </summary>
	public void Display(MainForm.TvNmeaEntry entry)
	{
		int lastrow = 0;
		
		curEntry = entry;
		// DateTime.MinValue marks an entry that has never been received.
		if (entry.updated == DateTime.MinValue) {
			labTime.Text = "Never received!";
			labTime.ForeColor = colorNever;
			labTitle.ForeColor = colorNever;
		} else {
			TimeSpan age = DateTime.Now-entry.updated;
			// Ages up to 1.5 seconds show as fresh. Older ages are truncated to whole seconds and
			// formatted as a TimeSpan, so 75.8 seconds shows as "00:01:15".
			if (age.TotalSeconds <= 1.5) {
				labTime.Text = "Age: <= 1 sec";
				labTime.ForeColor = colorActive;
				labTitle.ForeColor = colorActive;
			} else {
				labTime.Text = "Age: " + TimeSpan.FromSeconds(Math.Truncate(age.TotalSeconds)).ToString();
				labTime.ForeColor = colorOld;
				labTitle.ForeColor = colorOld;
			}
		}
		// The name GPGSV selects the merged satellite table, while GPGSV1 through GPGSV4 each show
		// one raw page.
		switch (entry.name) {
			case "ERROR": lastrow = DisplayERROR(entry); break;
			case "GPTXT": lastrow = DisplayTXT(entry); break;
			case "GPDTM": lastrow = DisplayDTM(entry); break;
			case "GPGBS": lastrow = DisplayGBS(entry); break;
			case "GPGGA": lastrow = DisplayGGA(entry); break;
			case "GPGLL": lastrow = DisplayGLL(entry); break;
			case "GPGRS": lastrow = DisplayGRS(entry); break;
			case "GPGSA": lastrow = DisplayGSA(entry); break;
			case "GPGST": lastrow = DisplayGST(entry); break;
			case "GPGSV": lastrow = DisplayGSV(entry); break;
			case "GPGSV1":
			case "GPGSV2":
			case "GPGSV3":
			case "GPGSV4": lastrow = DisplayGSVi(entry); break;
			case "GPRMC": lastrow = DisplayRMC(entry); break;
			case "GPVTG": lastrow = DisplayVTG(entry); break;
			case "GPZDA": lastrow = DisplayZDA(entry); break;
			case "IISMD": lastrow = DisplayIISMD(entry); break;
			// An unmatched name is shown generically if the stored sentence is valid. Otherwise
			// the title and raw text are blanked, and a row count of 0 lets the loop below blank
			// every row.
			default:
				if (NMEA.IsValidPacket(entry.msg)) {
					lastrow = DisplayUnknown(entry);
				} else {
					labTitle.Text = "";
					SetHeader(HeaderStyle.GpDEFAULT);
					tbDetails.Text = "";
					lastrow = 0;
				}
			break;
		}
		// Rows are never removed, so texts past the returned count are blanked. For example,
		// switching from GRS (14 rows) to the 4-row IISMD layout empties rows 4 to 13.
		for (int row = lastrow; row < lvDetails.Items.Count; row++) {
			for (int col = 0; col < lvDetails.Items[row].SubItems.Count; col++) {
				if (lvDetails.Items[row].SubItems[col].Text != "") {
					lvDetails.Items[row].SubItems[col].Text = "";
				}
			}
		}
		// Columns are resized only on an entry's first display, and that is also when the entry is
		// marked displayed. From then on, AddLine highlights changed values for it.
		if (!entry.displayed) {
			ResizeColumns();
			entry.displayed = true;
		}
	}
}
}
