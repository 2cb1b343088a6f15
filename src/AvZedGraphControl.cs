using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace FENVERIA
{
	/// <summary>
	/// ZedGraph control with keyboard shortcuts for changing the axis font size.
	/// </summary>
	public class AvZedGraphControl : ZedGraphControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AvZedGraphControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "AvZedGraphControl";
			this.Size = new System.Drawing.Size(330, 220);
			this.ResumeLayout(false);
		}
		#endregion


		public AvZedGraphControl()
		{
			// This call is required by the Windows.Forms Designer.
			//
			InitializeComponent();
			GraphPane.Title.Text = "";
			GraphPane.XAxis.Title.Text = "";
			GraphPane.YAxis.Title.Text = "";
		}

		void FontUpDown(int step)
		{
			// The new size comes only from the first pane's X axis scale font, so any other label
			// sizes are replaced by that value plus the step.
			float F = GraphPane.XAxis.Scale.FontSpec.Size; //Fontsize of ZedGraph
			F = F + step;
			// A result of zero or less leaves every font unchanged, e.g. size 1 with step -1 gives
			// 0 and nothing is applied.
			if (F <= 0)
				return;
			foreach (GraphPane pane in MasterPane.PaneList)
			{
				pane.XAxis.Scale.FontSpec.Size = F;
				pane.XAxis.Title.FontSpec.Size = F;
				pane.X2Axis.Scale.FontSpec.Size = F;
				pane.X2Axis.Title.FontSpec.Size = F;
				foreach (YAxis axis in pane.YAxisList)
				{
					axis.Scale.FontSpec.Size = F;
					axis.Title.FontSpec.Size = F;
				}
				foreach (Y2Axis axis in pane.Y2AxisList)
				{
					axis.Scale.FontSpec.Size = F;
					axis.Title.FontSpec.Size = F;
				}
			}
			// Passing true also invalidates child controls, so every pane is redrawn with the new
			// sizes.
			this.Invalidate(true);
		}

		void ProcessKey(Keys keyData)
		{
		}

		bool keystrokeProcessed;

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			keystrokeProcessed = true;

			switch (keyData)
			{
				case Keys.Control | Keys.Space | Keys.Back:
					FontUpDown(-1);
					break;
				case Keys.Control | Keys.Up:
					FontUpDown(+1);
					break;
				case Keys.Left:
				case Keys.Right:
					break;
				default:
					int ALT = (int)(Keys.Alt);
					int CONTROL = (int)(Keys.Control);
					// The flag stays true whenever the Alt or Control bit is set, even for keys
					// not handled above.
					if (((int)keyData & ALT) != ALT && ((int)keyData & CONTROL) != CONTROL)
					{
						this.keystrokeProcessed = false;
					}
					break;
			}
			// Every key still goes on to the base handler, including the ones that changed the
			// font.
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
		}
	}
}
