/*
 * Handles the track-point grid of the track window and the actions around it. Key presses and
 * right-click menus on the grid delete points, insert midpoints, change altitudes and split
 * tracks. Header clicks jump to a column's minimum or maximum, and column visibility and order are
 * saved through OptionManager. Other parts feed the ZedGraph charts, merge heart-rate files,
 * delete tracks and toggle the map control. Edits change curTrack in place, set fileSaveNeeded,
 * and then refresh the views with ReLoadTrack or ResetStats plus ShowTrackInfo. A right click on a
 * cell stores mouseLoc and mouseControl, which ChangeAltitude later uses to place its dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Data.OleDb;
using System.Security.Permissions;


namespace FENVERIA {
	public partial class TrackForm : Form {

		/// <summary>
		/// TK to TK4 have explicit values 0 to 4, and the remaining members count on from there, so
		/// GPX is 5, NMEA is 6 and GPSBABEL is 10; inserting a member shifts all later values.
		/// </summary>
		public enum TrackFileFormat {
				TK = 0,
				TK1 = 1,
				TK2 = 2,
				TK3 = 3,
				TK4 = 4,
				GPX,
				NMEA,
				GNAV_TRL,
				ITRAVEL_ITM,
				MAGICMAPS_IK3D,
				GPSBABEL,
		};

		// Delete points in track list
		private void DgvDeleteSelectedTP() {
			// An empty selection returns at once, so the cursor and status text stay unchanged.
			if (dgvTrack.SelectedRows.Count <= 0) {
				return;
			}

			try {
				this.Cursor = Cursors.WaitCursor;
				tsStatusText.Text = string.Format("Deleting {0} trackpoints...", dgvTrack.SelectedRows.Count);
				// DoEvents lets the wait cursor and status text repaint before a deletion that may
				// take a while.
				Application.DoEvents();

				// Convert DGV selection (row index) to a list of sorted track point objects
				List<TrackPoint> deleteAt = new List<TrackPoint>();
				// Grid rows are mapped to track points by row index, so this relies on grid row i
				// showing curTrack[i].
				foreach(DataGridViewRow dgvRow in this.dgvTrack.SelectedRows) {
					deleteAt.Add(this.curTrack[dgvRow.Index]);
				}

				
				// Delete the trackpoints now
				this.actionFromDgvTrack = true;
				// The flag is raised only for the duration of DeletePoints, so code that reads
				// actionFromDgvTrack can tell that the deletion started in the grid.
				this.DeletePoints(deleteAt);
				this.actionFromDgvTrack = false;
			}
			finally {
				// The finally block runs even if the deletion throws, so the status text and
				// cursor are always restored.
				this.tsStatusText.Text += " Ready!";
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// With exactly one selected row, creates a point at factor 0.5 between the selected point
		/// and a neighbour and inserts it into curTrack. If the selected point is the last row
		/// (after) or the first row (before), no neighbour exists, newTP stays null and nothing
		/// changes.
		/// </summary>
		private void DgvAddInterpolatedTrackPoint(bool before) {
			TrackPoint newTP = null;
			int tpIdx = -1;
			int selIdx = -1;

			int selCnt = dgvTrack.SelectedRows.Count;

			// No selected or more than one selected row
			if (selCnt != 1) {
				return;
			}

			int idx = dgvTrack.SelectedRows[0].Index;
			if (!before && idx < curTrack.Count - 1) {
				// After mode, example with the selected idx 4 in a 10-point track: the point
				// between 4 and 5 is inserted at 5, the old point 5 moves to 6, and row 6 is
				// selected, so the selection lands on the original next point.
				newTP = curTrack.TpCalcTrackPoint(this.curTrack[0], null, this.curTrack[idx], this.curTrack[idx + 1], 0.5, this.curTrack[idx + 1].idx);
				tpIdx = idx + 1;
				selIdx = tpIdx + 1;
			} else if (before && idx > 0) {
				// Before mode, example with the selected idx 4: the point between 3 and 4 is
				// inserted at 4, the old point 4 moves to 5, and row 3, the original previous
				// point, is selected.
				newTP = curTrack.TpCalcTrackPoint(this.curTrack[0], null, this.curTrack[idx - 1], this.curTrack[idx], 0.5, this.curTrack[idx].idx);
				tpIdx = idx;
				selIdx = tpIdx - 1;
			}
			
			if (newTP != null) {
				newTP.modified = true;
				curTrack.AddPoint(tpIdx, newTP);
				this.fileSaveNeeded = true;

				// update DataGridView and map
				this.ReLoadTrack(curTrack);
				// ReLoadTrack refreshes the grid only; the map receives just the new mark rather
				// than being redrawn in full.
				if (googleMaps != null && googleMaps.Document != null) {
					// Insert new point into map
					// Create a list of index:lat:lon elements
					string pos = string.Format(CultureInfo.InvariantCulture, "{0};{1}|{2}", tpIdx, newTP.pos.LatDeg(), newTP.pos.LngDeg());
					// The invariant culture forces '.' as the decimal separator in the script
					// argument, which has the form "5;47.5|8.25" (index;lat|lng), whatever the
					// user's locale is.
					googleMaps.Document.InvokeScript("GMAPI_InsertMarks", new string[] { pos });
					}

				this.SetSelectedTP(selIdx);
				}
			}

		private void dgvTrack_KeyDown(object sender, KeyEventArgs e) {

			// Delete or Backspace removes the selected rows; P inserts a midpoint before the
			// selected row and N inserts one after it. Setting Handled keeps the grid's own
			// handling of these keys from running as well.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) {
				// delete current rows
				DgvDeleteSelectedTP();
				e.Handled = true;
			} else if (e.KeyCode == Keys.P || e.KeyCode == Keys.N) {
				DgvAddInterpolatedTrackPoint(e.KeyCode == Keys.P);
				e.Handled = true;
			}
		}

		private void dgvTrack_KeyPress(object sender, KeyPressEventArgs e) {
		}

		private void dgvTrack_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
		}

		private void dgvTrack_KeyUp(object sender, KeyEventArgs e) {

		}


		// Search column min or max
		private void DgvColumnClick(int column, bool searchMinVal) {
			// Searches the rows cyclically, starting after the single selected row or at row 0
			// otherwise, for the first row whose value reaches the track's precomputed minimum
			// (searchMinVal) or maximum, and selects that row. Repeated clicks therefore step
			// through ties. Example with 10 rows and row 9 selected: startRow is (9+1)%10 = 0.
			if (dgvTrack.Rows.Count <= 0) {
				return;
				}

			try {
				this.Cursor = Cursors.WaitCursor;

				int startRow = dgvTrack.SelectedRows.Count == 1 ? (dgvTrack.SelectedRows[0].Index + 1) % dgvTrack.Rows.Count : 0;
				int foundRow = -1;
				int row = startRow;
				while (foundRow < 0) {
					// The column's Tag holds its TrackColType. Types without a case hit the
					// default branch and return, and the finally block still restores the cursor.
					switch ((TrackColType)dgvTrack.Columns[column].Tag) {
						case TrackColType.Waypoint:
							// The Waypoint and Pause columns ignore searchMinVal; both mouse
							// buttons jump to the next waypoint or the next pause boundary.
							if (this.curTrack[row].isWaypoint) {
								foundRow = row;
								}
							break;
						case TrackColType.Pause:
							if (this.curTrack[row].pausePoint == TrackPoint.PausePoint.Begin || this.curTrack[row].pausePoint == TrackPoint.PausePoint.End || this.curTrack[row].pausePoint == TrackPoint.PausePoint.BeginEnd) {
								foundRow = row;
								}
							break;
						case TrackColType.Latitude:
							// The comparisons are <= min and >= max against the track's stored
							// statistics, so a match depends on those statistics being current;
							// after edits, ResetStats must run first.
							if (searchMinVal && this.curTrack[row].pos.LatDeg() <= this.curTrack.LatMin) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].pos.LatDeg() >= this.curTrack.LatMax) {
								foundRow = row;
								}
							break;
						case TrackColType.Longitude:
							if (searchMinVal && this.curTrack[row].pos.LngDeg() <= this.curTrack.LngMin) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].pos.LngDeg() >= this.curTrack.LngMax) {
								foundRow = row;
								}
							break;
						case TrackColType.Altitude:
							// double.MinValue marks a missing altitude, and such rows are skipped.
							// Temperature and pressure use the same marker, while heart rate,
							// satellites and the DOP values treat negative numbers as missing.
							if (this.curTrack[row].altitude != double.MinValue) {
								if (searchMinVal && this.curTrack[row].altitude <= this.curTrack.AltMin) {
									foundRow = row;
									}
								else if (!searchMinVal && this.curTrack[row].altitude >= this.curTrack.AltMax) {
									foundRow = row;
									}
								}
							break;
						case TrackColType.RelTime:
							// In the relative columns (time, distance, speed, vertical distance
							// and speed, velocity), row 0 is excluded from minimum searches but
							// can still match a maximum search.
							if (searchMinVal && this.curTrack[row].relTimeSpan <= this.curTrack.IntervalMin && row > 0) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].relTimeSpan >= this.curTrack.IntervalMax) {
								foundRow = row;
								}
							break;
						case TrackColType.RelDist:
							if (searchMinVal && this.curTrack[row].relDistance <= this.curTrack.DistMin && row > 0) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].relDistance >= this.curTrack.DistMax) {
								foundRow = row;
								}
							break;
						case TrackColType.RelSpeed:
							if (searchMinVal && this.curTrack[row].relSpeed <= this.curTrack.SpeedMin && row > 0) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].relSpeed >= this.curTrack.SpeedMax) {
								foundRow = row;
								}
							break;
						case TrackColType.VertDist:
							if (searchMinVal && this.curTrack[row].vertDistance <= this.curTrack.VertDistMin && row > 0) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].vertDistance >= this.curTrack.VertDistMax) {
								foundRow = row;
								}
							break;
						case TrackColType.VertSpeed:
							if (searchMinVal && this.curTrack[row].vertSpeed <= this.curTrack.VertSpeedMin && row > 0) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].vertSpeed >= this.curTrack.VertSpeedMax) {
								foundRow = row;
								}
							break;
						case TrackColType.Velocity:
							if (searchMinVal && this.curTrack[row].velocity <= this.curTrack.VelocityMin && row > 0) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].velocity >= this.curTrack.VelocityMax) {
								foundRow = row;
								}
							break;
						case TrackColType.VertVelocity:
							if (searchMinVal && this.curTrack[row].vertVelocity <= this.curTrack.VertVelocityMin && row > 0) {
								foundRow = row;
								}
							else if (!searchMinVal && this.curTrack[row].vertVelocity >= this.curTrack.VertVelocityMax) {
								foundRow = row;
								}
							break;
						case TrackColType.Temperature:
							if (this.curTrack[row].temperature != double.MinValue) {
								if (searchMinVal && this.curTrack[row].temperature <= this.curTrack.TempMin) {
									foundRow = row;
									}
								else if (!searchMinVal && this.curTrack[row].temperature >= this.curTrack.TempMax) {
									foundRow = row;
									}
								}
							break;
						case TrackColType.Pressure:
							if (this.curTrack[row].airPressure != double.MinValue) {
								if (searchMinVal && this.curTrack[row].airPressure <= this.curTrack.PressureMin) {
									foundRow = row;
									}
								else if (!searchMinVal && this.curTrack[row].airPressure >= this.curTrack.PressureMax) {
									foundRow = row;
									}
								}
							break;
						case TrackColType.HeartRate:
							if (this.curTrack[row].heartRate >= 0) {
								if (searchMinVal && this.curTrack[row].heartRate <= this.curTrack.HeartRateMin) {
									foundRow = row;
									}
								else if (!searchMinVal && this.curTrack[row].heartRate >= this.curTrack.HeartRateMax) {
									foundRow = row;
									}
								}
							break;
						case TrackColType.SatsInView:
							if (this.curTrack[row].satsInView >= 0) {
								if (searchMinVal && this.curTrack[row].satsInView <= this.curTrack.SivMin) {
									foundRow = row;
									}
								else if (!searchMinVal && this.curTrack[row].satsInView >= this.curTrack.SivMax) {
									foundRow = row;
									}
								}
							break;
						case TrackColType.PDOP:
							if (this.curTrack[row].pdop >= 0) {
								if (searchMinVal && this.curTrack[row].pdop <= this.curTrack.PdopMin) {
									foundRow = row;
									}
								else if (!searchMinVal && this.curTrack[row].pdop >= this.curTrack.PdopMax) {
									foundRow = row;
									}
								}
							break;
						case TrackColType.HDOP:
							if (this.curTrack[row].hdop >= 0) {
								if (searchMinVal && this.curTrack[row].hdop <= this.curTrack.HdopMin) {
									foundRow = row;
									}
								else if (!searchMinVal && this.curTrack[row].hdop >= this.curTrack.HdopMax) {
									foundRow = row;
									}
								}
							break;
						case TrackColType.VDOP:
							if (this.curTrack[row].vdop >= 0) {
								if (searchMinVal && this.curTrack[row].vdop <= this.curTrack.VdopMin) {
									foundRow = row;
									}
								else if (!searchMinVal && this.curTrack[row].vdop >= this.curTrack.VdopMax) {
									foundRow = row;
									}
								}
							break;
						default:
							// break loop
							return;
						}
					// The row index wraps from the last row back to 0, which makes the search
					// cyclic.
					if (++row >= dgvTrack.Rows.Count) {
						row = 0;
						}
					// Each row is examined once. The loop stops on a match or when row returns to
					// startRow; with a single row, row becomes 1, wraps to 0 and equals startRow.
					if (foundRow >= 0 || row == startRow) {
						// exit loop
						break;
						}
					}
				if (foundRow >= 0) {
					SetSelectedTP(foundRow);
					}
				}
			finally {
				this.Cursor = Cursors.Default;
				}
			}


		private void dgvTrack_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			// Left mouse button MIN
			// Right mouse button MAX
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) {
				// A left click searches the minimum and a right click the maximum; other buttons
				// are ignored.
				DgvColumnClick(e.ColumnIndex, e.Button == MouseButtons.Left);
				}
			}


		// Change altitude of current track (selected track point)
		// Alt+Left
		private void ChangeAltitude(object sender, EventArgs e) {
			// Runs from the context menu. The dialog is placed at mouseLoc, converted through
			// mouseControl, both of which dgvTrack_CellMouseClick stores before it shows the menu.
			if (dgvTrack.SelectedRows.Count != 1) {
				return;
				}

			int idx = dgvTrack.SelectedRows[0].Index;
			if (idx < 0 || idx >= dgvTrack.Rows.Count) {
				return;
				}

			// Find AltColumn and 3dColumn
			int altColIdx = -1;
			int waypointColIdx = -1;
			foreach(DataGridViewColumn col in dgvTrack.Columns) {
				// Every column's Tag is cast to TrackColType, so every grid column must carry one.
				// The last column found of each type wins.
				if ((TrackColType)col.Tag == TrackColType.Altitude) {
					altColIdx = col.Index;
					}
				else if ((TrackColType)col.Tag == TrackColType.Waypoint) {
					waypointColIdx = col.Index;
					}
				}
			
			// Change Altitude
			ChangeAltitude changeAltitude = new ChangeAltitude();
			changeAltitude.CurrentAltitude(this.curTrack[idx].altitude);

			changeAltitude.StartPosition = FormStartPosition.Manual;
			changeAltitude.Location = mouseControl.PointToScreen(mouseLoc);

			DialogResult res = changeAltitude.ShowDialog();
			if (res == DialogResult.OK) {
				// Update track
				double newAlt = changeAltitude.NewAltitude();
				bool adjustEntireTrack = changeAltitude.AdjustWholeTrack();
				if (adjustEntireTrack) {
					// Whole-track mode adds the same offset to every point. Example: the selected
					// altitude is 500 and the new value is 520, so every point's altitude rises by
					// 20.
					double altDiff = newAlt - this.curTrack[idx].altitude;
					foreach(TrackPoint tp in curTrack) {
						tp.altitude += altDiff;
						tp.modified = true;
						}
					// Update altitude column and 3D column
					if (altColIdx >= 0) {
						// Only the affected columns or cells are invalidated, because the points
						// are changed in place and no reload is needed to repaint them.
						dgvTrack.InvalidateColumn(altColIdx);
						}
					if (waypointColIdx >= 0) {
						dgvTrack.InvalidateColumn(waypointColIdx);
						}
					}
				else {
					this.curTrack[idx].altitude = newAlt;
					this.curTrack[idx].modified = true;
					// Update altitude column and 3D column
					if (altColIdx >= 0) {
						dgvTrack.InvalidateCell(altColIdx, idx);
						}
					if (waypointColIdx >= 0) {
						dgvTrack.InvalidateCell(waypointColIdx, idx);
						}
					}

				fileSaveNeeded = true;
				// Altitude statistics are recomputed before the info panel and the chart read
				// them.
				curTrack.ResetStats();
				ShowTrackInfo(curTrack);
				this.ZgSetTrack(curTrack);
				}
			}

		// Track list right mouse button click
		private void dgvTrack_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			// Right mouse button click
			if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0) {
				// e.Location is relative to the clicked cell, so offsetting it by the cell's
				// display rectangle gives a point in grid coordinates for both the menu and the
				// altitude dialog.
				Rectangle cellRect = this.dgvTrack.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
				Point loc = cellRect.Location;
				loc.Offset(e.Location);
				// The menu is rebuilt on every right click, so its items reflect the current
				// selection.
				cmsRightButton.Items.Clear();

				// Store mouse pos for Change Altitude form (its opening in screen coord)
				mouseLoc = loc;
				mouseControl = (Control)sender;
				
				// Only show when one tp is selected
				if (dgvTrack.SelectedRows.Count == 1) {
					// The altitude entry appears only with one selected row, the same condition
					// ChangeAltitude checks before acting.
					ToolStripMenuItem changeAltitude = new ToolStripMenuItem("Change altitude...", null, new EventHandler(ChangeAltitude));
					changeAltitude.DisplayStyle = ToolStripItemDisplayStyle.Text;
					changeAltitude.ToolTipText = "Change altitude";
					cmsRightButton.Items.Add(changeAltitude);
					cmsRightButton.Items.Add(new ToolStripSeparator());
					}

				// Delete
				ToolStripMenuItem del = new ToolStripMenuItem("Delete selected track points", null, new EventHandler(this.BtnDeleteSelectedPoints_Click));
				del.DisplayStyle = ToolStripItemDisplayStyle.Text;
				del.ToolTipText = "Delete selected track points";
				cmsRightButton.Items.Add(del);

				// Split track
				ToolStripMenuItem split = new ToolStripMenuItem("Split track (current point is first point of new track)", null, new EventHandler(BtnSplitTrack_Click));
				split.DisplayStyle = ToolStripItemDisplayStyle.Text;
				split.ToolTipText = "Split track (current point is first point of new track)";
				cmsRightButton.Items.Add(split);

				cmsRightButton.Show((Control)sender, loc);
				}
			}

		private void dgvTrack_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
			// Handles edits in waypoint-tagged columns only. Row -1 is the header, which has no
			// track point.
			if (e.RowIndex >= 0 && (TrackColType)this.dgvTrack.Columns[e.ColumnIndex].Tag == TrackColType.Waypoint) {
				bool newChecked = (bool)this.dgvTrack.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
				// isWaypoint is set to the negation of the cell's bool value, and the point is
				// marked modified.
				this.curTrack[e.RowIndex].isWaypoint = !newChecked;
				this.curTrack[e.RowIndex].modified = true;
				// Every waypoint-tagged column's cell in this row is repainted so that it shows
				// the updated state.
				foreach (DataGridViewColumn col in this.dgvTrack.Columns) {
					if ((TrackColType)col.Tag == TrackColType.Waypoint) {
						this.dgvTrack.InvalidateCell(col.Index, e.RowIndex);
						}
					}
				this.fileSaveNeeded = true;
				this.ShowTrackInfo(this.curTrack);
				}
			}

		private void TrackForm_Load(object sender, EventArgs e) {
			// Limits the form to 90% of the primary screen's working area. Example: a width of
			// 1920 gives a maximum form width of 1920 - 192 = 1728.
			System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
			Size scrSz = rect.Size;
			int maxFormWidth = scrSz.Width - scrSz.Width / 10;
			int maxFormHeight = scrSz.Height - scrSz.Height / 10;
			if (this.Width >= maxFormWidth) {
				this.Width = maxFormWidth;
				}
			if (this.Height > maxFormHeight) {
				this.Height = maxFormHeight;
				}
			}

		/// <summary>
		/// Presents a Track to ZedGraph as a point list without copying the points. X is each
		/// point's absDistance and Y is the value selected by adapType. Clone returns a new adapter
		/// that refers to the same Track object.
		/// </summary>
		internal class ZgAdapter : ZedGraph.IPointList, System.ICloneable {
			TrackColType adapType;
			Track curTrack;

			public ZgAdapter(Track track, TrackColType typ) {
				this.curTrack = track;
				this.adapType = typ;
				}
			public object Clone() {
				return new ZgAdapter(this.curTrack, this.adapType);
				}

			/// <summary>
			/// Returns the axis range for the chosen type, with missing-value markers
			/// (double.MinValue, or negative values for DOP and satellites) replaced by 0. Fix mode
			/// and unlisted types give 0 to 0. Every branch overwrites the initial MaxValue and
			/// MinValue.
			/// </summary>
			public void MinMaxValue(out double min, out double max) {
				min = double.MaxValue;
				max = double.MinValue;
				if (this.adapType == TrackColType.Altitude) {
					min = this.curTrack.AltMin == double.MinValue ? 0.0 : this.curTrack.AltMin;
					max = this.curTrack.AltMax == double.MinValue ? 0.0 : this.curTrack.AltMax;
					}
				else if (this.adapType == TrackColType.Pressure) {
					min = this.curTrack.PressureMin == double.MinValue ? 0.0 : this.curTrack.PressureMin;
					max = this.curTrack.PressureMax == double.MinValue ? 0.0 : this.curTrack.PressureMax;
					}
				else if (this.adapType == TrackColType.PDOP) {
					min = this.curTrack.PdopMin < 0 ? 0.0 : this.curTrack.PdopMin;
					max = this.curTrack.PdopMax < 0 ? 0.0 : this.curTrack.PdopMax;
					}
				else if (this.adapType == TrackColType.HDOP) {
					min = this.curTrack.HdopMin < 0 ? 0.0 : this.curTrack.HdopMin;
					max = this.curTrack.HdopMax < 0 ? 0.0 : this.curTrack.HdopMax;
					}
				else if (this.adapType == TrackColType.VDOP) {
					min = this.curTrack.VdopMin < 0 ? 0.0 : this.curTrack.VdopMin;
					max = this.curTrack.VdopMax < 0 ? 0.0 : this.curTrack.VdopMax;
					}
				else if (this.adapType == TrackColType.SatsInView) {
					min = this.curTrack.SivMin < 0 ? 0 : this.curTrack.SivMin;
					max = this.curTrack.SivMax < 0 ? 0 : this.curTrack.SivMax;
					}
				else if (this.adapType == TrackColType.FixMode) {
					min = 0.0;
					max = 0.0;
					}
				else if (this.adapType == TrackColType.RelSpeed) {
					min = this.curTrack.SpeedMin;
					max = this.curTrack.SpeedMax;
					}
				else if (this.adapType == TrackColType.Velocity) {
					min = this.curTrack.VelocityMin;
					max = this.curTrack.VelocityMax;
					}
				else {
					min = 0;
					max = 0;
					}
				}

			public int Count {
				get {
					// With no track, the chart sees an empty list.
					if (this.curTrack == null) {
						return 0;
						}
					return this.curTrack.Count;
					}
				}
			public ZedGraph.PointPair this[int idx] {
				get {
					ZedGraph.PointPair point;

					// only indexer is public required by ZedGraph
					if (this.curTrack == null || idx >= this.curTrack.Count) {
						throw new ArgumentException("Current is NULL or idx out of bounds");
						}

					point = new ZedGraph.PointPair();
					if (this.curTrack != null) {
						point.X = this.curTrack[idx].absDistance;
						if (this.adapType == TrackColType.Altitude) {
							// Missing altitude or pressure is plotted as 0. DOP and satellite
							// values that are not positive are also plotted as 0, and speed and
							// velocity are plotted unchanged.
							point.Y = this.curTrack[idx].altitude != double.MinValue ? this.curTrack[idx].altitude : 0;
							}
						else if (this.adapType == TrackColType.Pressure) {
							point.Y = this.curTrack[idx].airPressure != double.MinValue ? this.curTrack[idx].airPressure : 0;
							}
						else if (this.adapType == TrackColType.PDOP) {
							point.Y = this.curTrack[idx].pdop > 0 ? this.curTrack[idx].pdop : 0;
							}
						else if (this.adapType == TrackColType.HDOP) {
							point.Y = this.curTrack[idx].hdop > 0 ? this.curTrack[idx].hdop : 0;
							}
						else if (this.adapType == TrackColType.VDOP) {
							point.Y = this.curTrack[idx].vdop > 0 ? this.curTrack[idx].vdop : 0;
							}
						else if (this.adapType == TrackColType.SatsInView) {
							point.Y = this.curTrack[idx].satsInView > 0 ? this.curTrack[idx].satsInView : 0;
							}
						else if (this.adapType == TrackColType.RelSpeed) {
							point.Y = this.curTrack[idx].relSpeed;
							}
						else if (this.adapType == TrackColType.Velocity) {
							point.Y = this.curTrack[idx].velocity;
							}
						else {
							point.Y = 0;
							}
						}
					return point;
					}
				}
			}


		/// <summary>
		/// Display settings for one chart curve. The short constructor uses paneID 0 and height -1,
		/// and fontSize is always initialised to 10.
		/// </summary>
		internal class ZgOption {
			public System.Drawing.Color color;
			public string label;
			public bool isY2Axis;
			public TrackColType type;
			public int paneID;
			public int height;
			public float fontSize;

			public ZgOption(string label, TrackColType type, System.Drawing.Color color, bool isY2Axis)
				: this(label, type, color, isY2Axis, 0, -1) {
				}
			public ZgOption(string label, TrackColType type, System.Drawing.Color color, bool isY2Axis, int paneID, int height) {
				this.label = label;
				this.type = type;
				this.color = color;
				this.isY2Axis = isY2Axis;
				this.paneID = paneID;
				this.height = height;
				this.fontSize = 10;
				}
			}


		private void btnFilter_Click(object sender, EventArgs e) {
			// The filter window is reused and only toggled. Showing it with this form as owner
			// keeps it above the track window.
			if (this.filterForm.Visible) {
				this.filterForm.Hide();
				}
			else {
				this.filterForm.Show(this);
				}
			}

		private void btnTimestampCorrection_Click(object sender, EventArgs e) {
			if (curTrack == null) {
				return;
				}

			TsCorrectForm tsCorrection = new TsCorrectForm();
			// The correction is applied to curTrack in place, and the grid is reloaded so that it
			// shows the new timestamps.
			if (tsCorrection.ShowDialog(this) == DialogResult.OK) {
				TrackTsCorrection corr = tsCorrection.Value();
				

				// Correct timestamp lv_Track
				curTrack.CorrectTimestamps(corr);
				fileSaveNeeded = true;
				ReLoadTrack(curTrack);
				}
			}

		// Column has valid data to display?
		private bool ColWithValidData(TrackColType tcType) {
			// show corresponding columns when there is no track
			if (curTrack == null) {
				// With no track loaded, every column counts as having data, so the grid keeps its
				// columns.
				return true;
				}

			// check columns from loaded track
			if (tcType == TrackColType.Altitude) {
				return curTrack.AltValid;
				}
			else if (tcType == TrackColType.Temperature) {
				return curTrack.TempValid;
				}
			else if (tcType == TrackColType.Pressure) {
				return curTrack.PressureValid;
				}
			else if (tcType == TrackColType.PDOP) {
				// DOP and satellite columns count as valid when either stored extreme is
				// non-negative, since negative values mark missing data.
				return curTrack.PdopMin >= 0 || curTrack.PdopMax >= 0;
				}
			else if (tcType == TrackColType.HDOP) {
				return curTrack.HdopMin >= 0 || curTrack.HdopMax >= 0;
				}
			else if (tcType == TrackColType.VDOP) {
				return curTrack.VdopMin >= 0 || curTrack.VdopMax >= 0;
				}
			else if (tcType == TrackColType.SatsInView) {
				return curTrack.SivMin >= 0 || curTrack.SivMax >= 0;
				}
			else if (tcType == TrackColType.HeartRate) {
				return curTrack.HeartRateValid;
				}
			else if (tcType == TrackColType.FixMode) {
				// Fix mode has no stored flag, so the points are scanned until one has a known
				// mode.
				foreach (TrackPoint tp in curTrack) {
					if (tp.fixMode != TrackPoint.FixMode.Unknown) {
						return true;
						}
					}
				return false;
				}

			// other colums
			return true;
			}

		// Update Track list colums
		private void DgvUpdateColumns() {
			
			// In auto-hide mode (the default is true), a column is shown when the track has valid
			// data for it, whatever IsChecked says; otherwise IsChecked decides. Shown columns get
			// consecutive display indices in trackColumns order.
			bool trackListColumnsAutoHide = OptionManager.GetVal("TrackForm", "TrackListColumnsAutoHide", true);
			int displayIdx = 0;
			// inColUpdate stops dgvTrack_ColumnDisplayIndexChanged from rewriting the saved column
			// list while display indices change here.
			inColUpdate = true;
			foreach(TrackCol col in trackColumns) {
				bool showCol = !trackListColumnsAutoHide && col.IsChecked || (trackListColumnsAutoHide && ColWithValidData(col.Type));

				// Search column in Track list
				bool findIt = false;
				foreach (DataGridViewColumn dgvCol in dgvTrack.Columns) {
					if ((TrackColType)dgvCol.Tag == col.Type) {
						// Exising column found
						if (showCol) {
							dgvCol.DisplayIndex = displayIdx++;
							}
						else {
							// A hidden column is removed and takes no display slot.
							this.dgvTrack.Columns.Remove(dgvCol);
							}

						// Exit loop
						findIt = true;
						// The loop ends right after the matching column, so the enumeration does
						// not continue after a Remove.
						break;
						}
					}

				if (!findIt) {
					// There is no exising column, we have to add one
					if (showCol) {
						// Create column
						DataGridViewColumn newDgvCol = this.DgvCreateColumn(col.Type);
						// A new column gets its display slot before it is added, so it lands in
						// trackColumns order.
						newDgvCol.DisplayIndex = displayIdx++;
						this.dgvTrack.Columns.Add(newDgvCol);
						}
					}
				}

			// Fit columns to form width
			dgvTrack.AutoResizeRows(DataGridViewAutoSizeRowsMode.DisplayedCells);
			// Only the displayed cells are measured, which keeps resizing cheap on long tracks.
			dgvTrack.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
			dgvTrack.Invalidate();
			inColUpdate = false;
			}

		private void mbChooseColumns_Click(object sender, EventArgs e) {
			bool autoHideColumns;

			// The dialog starts from the current column list and the saved auto-hide flag.
			// Cancelling leaves both unchanged.
			autoHideColumns = OptionManager.GetVal("TrackForm", "TrackListColumnsAutoHide", true);
			ChooseColumnsForm chooseColumnsForm = new ChooseColumnsForm(this.trackColumns, autoHideColumns);
			if (chooseColumnsForm.ShowDialog(this) != DialogResult.OK) {
				return;
				}
			// Update table
			this.trackColumns = chooseColumnsForm.TcList;
			autoHideColumns = chooseColumnsForm.AutoHideColumns;

			// Save options
			OptionManager.SetVal("TrackForm", "TrackListColumns", this.trackColumns.ToString());
			// Both settings are saved before DgvUpdateColumns, which reads the auto-hide flag back
			// from OptionManager.
			OptionManager.SetVal("TrackForm", "TrackListColumnsAutoHide", autoHideColumns);

			// Reload track with new columns
			DgvUpdateColumns();
			}

		private void dgvTrack_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e) {
			// Display index changes made by DgvUpdateColumns itself are ignored.
			if (this.inColUpdate) {
				return;
				}
			// Update column list
			trackColumns = new TrackColList();
			for (int dIdx = 0; dIdx < dgvTrack.Columns.Count; dIdx++) {
				foreach (DataGridViewColumn dgvCol in dgvTrack.Columns) {
					if (dgvCol.DisplayIndex == dIdx) {
						// found column with order index
						trackColumns.Add((TrackColType)dgvCol.Tag, true);
						break;
						}
					}
				}
			OptionManager.SetVal("TrackForm", "TrackListColumns", trackColumns.ToString());
			}



		private void mbDeleteCurrentTrack_Click(object sender, EventArgs e) {
			if (curTrack == null) {
				return;
				}

			// Delete current track
			if (ts.Count <= 1) {
				// Do not delete the last track
				return;
				}

			int delIdx = cbTrackNo.SelectedIndex;
			// The removed index is the combo box selection, which must match the track's position
			// in ts. Example: with 3 tracks and index 2 removed, 2 remain and delIdx is clamped to
			// 1.
			ts.RemoveAt(delIdx);

			// After removing last track, load previous track
			if (delIdx >= ts.Count) {
				delIdx = ts.Count - 1;
				}

			curTrack = ts[delIdx];
			// The statistic options are reloaded from the saved options before ReLoadTrack so that
			// the new current track is computed with the current settings.
			curTrack.TrackStatOpts.FromOptions(OptionManager.Opts());
			ReLoadTrack(curTrack);
			UpdateGoogle();
			// UpdateFields only adds track numbers, so the number of the removed track is dropped here.
			cbTrackNo.Items.RemoveAt(ts.Count);

			// Clearing the selection and calling DgvSelectionChanged directly updates the views
			// that depend on the selection.
			this.dgvTrack.ClearSelection();
			DgvSelectionChanged();
			}

		private void mbAddHeartRateData_Click(object sender, EventArgs e) {
			if (curTrack == null) {
				return;
				}

			// Open Heartrate data file
			// [Date];Heartrate"
			HeartRateFileForm heartRateForm = new HeartRateFileForm(curTrack);
			if (heartRateForm.ShowDialog(this) == DialogResult.OK) {
				List<HeartRateElem> hrData = heartRateForm.HeartRateData();
				if (hrData == null) {
					return;
					}
				HeartRateAdjustMode hrAdjust = heartRateForm.AdjustMode();
				HeartRateAssignMode hrAssignMode = heartRateForm.AssignMode();

				// Do time stamp adjustment
				if (hrAdjust != HeartRateAdjustMode.None) {
					TimeSpan adjust = TimeSpan.Zero;
					if (hrAdjust == HeartRateAdjustMode.TrackPoint) {
						int tpIdx = heartRateForm.AdjustModeTrackpoint();
						if (tpIdx >= 0 && tpIdx < curTrack.Count) {
							// Both adjust modes shift every sample so that the first heart-rate
							// sample lines up with a chosen time: a selected point's time or the
							// track start. Both read hrData[0], so an adjust mode needs at least
							// one sample.
							adjust = curTrack[tpIdx].dateTime - hrData[0].date;
							}
						}
					else if (hrAdjust == HeartRateAdjustMode.Start) {
						adjust = curTrack.StartTime - hrData[0].date;
						}
					hrData.ForEach(delegate(HeartRateElem hrElem) { hrElem.date = hrElem.date.Add(adjust); });
					}

				// Do Interpolation
				int hrIdx = 0;
				foreach (TrackPoint tp in curTrack) {
					tp.heartRate = 0;
					for (; hrIdx < hrData.Count; hrIdx++) {
						// After an exact match the loop moves on to the next sample. That sample
						// then interpolates from the matched one with percent 0, which gives h1,
						// the same value.
						if (hrData[hrIdx].date == tp.dateTime) {
							tp.heartRate = hrData[hrIdx].heartRate;
							}
						else if (hrData[hrIdx].date > tp.dateTime) {
							// found timestamp when track element timestamp is less or equal
							if (hrIdx <= 0) {
								break;
								}
							DateTime d1 = hrData[hrIdx - 1].date;
							int h1 = hrData[hrIdx - 1].heartRate;
							DateTime d2 = hrData[hrIdx].date;
							int h2 = hrData[hrIdx].heartRate;

							// Do Linear interpolation 
							TimeSpan tsDiff12 = d2 - d1;
							// Example: samples of 100 at 10:00:00 and 120 at 10:00:10 with a point
							// at 10:00:04 give percent 0.4. Interpolate yields 108, and None picks
							// the nearer sample, 100. Other assign modes leave the value at 0.
							double percent = (tp.dateTime - d1).TotalSeconds / tsDiff12.TotalSeconds;

							// Assign heartrate
							if (hrAssignMode == HeartRateAssignMode.None) {
								tp.heartRate = percent < 0.5 ? h1 : h2;
								}
							else if (hrAssignMode == HeartRateAssignMode.Interpolate) {
								tp.heartRate = (int)Math.Round(h1 + (h2 - h1) * percent);
								}
							break;
							}
						}
					}
				
				// Heart-rate statistics are reset so that the reloaded views and the auto-hide
				// column check see the new data.
				curTrack.ResetStats();
				fileSaveNeeded = true;
				ReLoadTrack(curTrack);
				}
			}


		private void mbShowGoogleMaps_CheckedChanged(object sender, EventArgs e) {
			ToolStripMenuItem m = (ToolStripMenuItem)sender;
			// On Linux, checking the item does not create the map. The choice is saved under
			// Main/UseGoogleMaps for later sessions.
			if (m.Checked && this.googleMaps == null && !IsLinux) {
				this.googleMaps = this.avGMControl1.GmControl;
				// GoogleMapsSetup runs before UpdateGoogle so that the empty map exists before the
				// track is drawn on it.
				this.avGMControl1.Show();
				OptionManager.SetVal("Main", "UseGoogleMaps", true);
				// Display empty map control and update with track
				GoogleMapsSetup();
				UpdateGoogle();
				}
			else if (!m.Checked && this.googleMaps != null) {
				// Clearing googleMaps also disables the map updates that check it for null, such
				// as inserting an interpolated mark.
				this.googleMaps = null;
				this.avGMControl1.Hide();
				OptionManager.SetVal("Main", "UseGoogleMaps", false);
				}
			}


		private void TrackForm_FormClosing(object sender, FormClosingEventArgs e) {
			// Clean closing of google maps, otherwise on form closing we get exceptions (system slows down!!!!!)
			if (this.avGMControl1 != null) {
				// Closing the map control happens here, before the form itself is disposed.
				this.avGMControl1.CloseForce();
				}
			}

		}
	}
