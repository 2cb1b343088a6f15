/*
 * Handles the file side of the track window: importing track files through built-in decoders or an
 * external gpsbabel conversion, saving and exporting the shared track set `ts`, and several
 * toolbar actions. An import picks its decoder from the filter chosen in the open dialog, drops
 * out-of-order and repeated points, then either replaces `ts` or merges into it, and rebuilds the
 * track selector and views. Save writes `ts` using its own Format, while Save As lets the dialog's
 * filter index choose the encoder. The grid gets its cell text on demand from `curTrack`.
 * Selection changes fan out to the map, the statistics and the track display, guarded by
 * `ignoreDgvTrackSelectionChanged` and bracketed by DgvBeginUpdate/DgvEndUpdate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Web;
using System.Security.Permissions;

namespace FENVERIA {
	//===============================================================================
	//===============================================================================
	public partial class TrackForm : Form {

		//===============================================================================
		//===============================================================================
		private TrackSet LoadFileBabelGPX(string filename, string gpsBabelCmdArgs) {

			// Runs gpsbabel to convert `filename` into a temporary GPX file, decodes that with
			// FileGPX and deletes it. Returns null after showing a message box if the executable,
			// the argument template or the output file is missing.
			TrackSet ret = null;
			string bin = OptionManager.GetVal("TrackForm", "GpsBabelPath", "");
			if (bin == "" || !File.Exists(bin)) {
				MessageBox.Show(string.Format("ERROR: cannot find gpsbabel exe: '{0}'\n", bin), "Cannot find gpsbabel!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			// The temp directory falls back to the user's Personal folder when the configured one
			// does not exist, including when it is empty.
			string tmpDir = OptionManager.GetVal("Main", "DirTEMP", "");
			if (!Directory.Exists(tmpDir)) { tmpDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
			string tmpFile = tmpDir + Path.DirectorySeparatorChar + "tmp-gpsbabel.gpx";

			if (gpsBabelCmdArgs == String.Empty) {
				MessageBox.Show(string.Format("ERROR: no command line args configured for gpsbabel!\n", ""), "ERROR: no command line args for gpsbabel!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			// The configured template uses {0} for the source file and {1} for the GPX output,
			// e.g. "-i xyz -f {0} -o gpx -F {1}" becomes the actual command line.
			string args = string.Format(gpsBabelCmdArgs, filename, tmpFile);
			string output;
			Utils.ExecuteCommand(bin, args, 1000000, out output);

			// The existence of the output file is the only success test; the captured console
			// output is shown only when no file was produced.
			if (File.Exists(tmpFile)) {
				using (FileStream fs = File.Open(tmpFile, FileMode.Open, FileAccess.Read)) {
					if (fs == null) { return null; }
					// Errors and warnings from the GPX decoder are discarded here, so gpsbabel
					// imports never feed the import result dialog.
					ret = FileGPX.Decode(fs, out _, out _);
					fs.Close();
				}
				File.Delete(tmpFile);
			} else {
				MessageBox.Show(string.Format("ERROR: gpsbabel returned error: {0}\n\n\n", output), "ERROR calling gpsbabel!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			return ret;
		}


		//===============================================================================
		//===============================================================================
		private void BtnOpenFile_Click(object sender, EventArgs e) {

			// The same handler serves both the open button and the add button; only the add button
			// can merge into the current set.
			bool isAddFile = (sender == btnAddTrackFile);

			//get last saved or last
			string dir = OptionManager.GetVal("TrackForm", "OpenFileDir", "");
			// Directory fallback order: last open directory, then the main base directory, then
			// the Personal folder.
			if (dir == "") {
				if ((dir = OptionManager.GetVal("Main", "BaseDir", "")) == "") {
					dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				}
			}

			// Each entry pairs a decoder choice with its dialog filter text; the third value is
			// used only by gpsbabel entries as an index into `importers`. The list order must
			// match the filter string built below, because the dialog's 1-based index is mapped
			// back onto this list.
			List<Tuple<TrackFileFormat, string, int>> filters = new List<Tuple<TrackFileFormat, string, int>>() {
				new Tuple<TrackFileFormat, string, int>(TrackFileFormat.TK, "EvmeTix TK1/2/3 Files (*.tk?)|*.tk1;*.tk2;*.tk3", 0),
				new Tuple<TrackFileFormat, string, int>(TrackFileFormat.GPX, "GPX Files (*.gpx)|*.gpx", 0),
				new Tuple<TrackFileFormat, string, int>(TrackFileFormat.NMEA, "NMEA Files (*.{nmea,txt,ubx})|*.nmea;*.txt;*.ubx", 0),
				new Tuple<TrackFileFormat, string, int>(TrackFileFormat.GNAV_TRL, "GnavTRL Files (*.trl)|*.trl", 0),
				new Tuple<TrackFileFormat, string, int>(TrackFileFormat.ITRAVEL_ITM, "ITravel ITM Files (*.itm)|*.itm", 0),
				new Tuple<TrackFileFormat, string, int>(TrackFileFormat.MAGICMAPS_IK3D, "MagicMaps IK3D Files (*.ikt)|*.ikt", 0),
			};

			// Each gpsbabel definition is "name|extension|argument template", e.g.
			// "Garmin|.gdb|..." yields the filter "# Garmin (*.gdb)|*.gdb".
			List<string> importers = OptionManager.GetVal("TrackForm", "GPSbabelDefinitions", new List<string>());
			for (int i = 0; i < importers.Count; i++) {
				string[] split = importers[i].Split('|');
				// Entries with an empty name are skipped, but `i` still counts them, so Value3
				// keeps pointing at the right line of `importers`.
				if (split[0].Length > 0) {
					filters.Add(new Tuple<TrackFileFormat, string, int>(TrackFileFormat.GPSBABEL, string.Format("# {0} (*{1})|*{1}", split[0], split[1]), i));
				}
			}


			string filterString = "";
			foreach (Tuple<TrackFileFormat, string, int> filt in filters) {
				// Filter texts are joined with "|" into the single string WinForms dialogs expect.
				filterString += (filterString == "" ? "" : "|") + filt.Value2;
			}

			string fileToOpen = null;
			string caption = "Open Track File...";
			// The default index 1 selects the first entry, the TK filter, because dialog filter
			// indexes are 1-based.
			int filterIdx = OptionManager.GetVal("TrackForm", "OpenTrackFileFilterIdx", 1);

			//new opendialog with additional feature
			if (!IsLinux) {
				TrackOpenFileDialog opendialog = new TrackOpenFileDialog();
				opendialog.FileDlgInitialDirectory = dir;
				opendialog.FileDlgFilter = filterString;
				opendialog.FileDlgFilterIndex = filterIdx;
				opendialog.FileDlgCheckFileExists = true;
				opendialog.FileDlgCaption = caption;

				if (opendialog.ShowDialog(this) == DialogResult.OK) {
					fileToOpen = opendialog.MSDialog.FileName;
				}

				// The index is read back even when the dialog was cancelled; it is only stored
				// once a file was actually chosen.
				filterIdx = opendialog.FileDlgFilterIndex;
			}

			//base OpenDialog (on Mono an CTRL-a xxx will make the dialog freeze)
			else {
				OpenFileDialog opendialog = new OpenFileDialog();
				opendialog.InitialDirectory = dir;
				opendialog.Filter = filterString;
				opendialog.FilterIndex = filterIdx;
				opendialog.RestoreDirectory = true;
				opendialog.Title = caption;

				if (opendialog.ShowDialog() == DialogResult.OK) {
					fileToOpen = opendialog.FileName;
				}

				filterIdx = opendialog.FilterIndex;
			}

			//decode the file data
			if (fileToOpen == null || !File.Exists(fileToOpen)) { return; }

			OptionManager.SetVal("TrackForm", "OpenTrackFileFilterIdx", filterIdx);
			OptionManager.AddVal("TrackForm", "OpenFileDir", Path.GetDirectoryName(fileToOpen), 10);

			TrackSet newTs = null;
			List<string> errors = new List<string>();
			List<string> warnings = new List<string>();

			// The 1-based dialog index is converted to a 0-based position in `filters`.
			var vfilt = filters[filterIdx - 1];
			switch (vfilt.Value1) {
				case TrackFileFormat.GPSBABEL:
					int importerIdx = vfilt.Value3;
					// Element 2 of the definition is the argument template handed to
					// LoadFileBabelGPX.
					string[] importer = importers[importerIdx].Split('|');
					newTs = LoadFileBabelGPX(fileToOpen, importer[2]);
					// The source is not GPX: such a set is saved with "save as", as device data is.
					if (newTs != null) { newTs.Format = TrackFormat.Unset; }
					break;
				case TrackFileFormat.MAGICMAPS_IK3D: newTs = FileIKT.Decode(fileToOpen, out errors, out warnings); break;
				case TrackFileFormat.ITRAVEL_ITM: newTs = FileITM.Decode(fileToOpen, out errors, out warnings); break;
				case TrackFileFormat.GNAV_TRL: newTs = FileGnavTrl.Decode(fileToOpen, out errors, out warnings); break;
				case TrackFileFormat.NMEA: newTs = FileNMEA.Decode(fileToOpen, out errors, out warnings); break;
				case TrackFileFormat.GPX: newTs = FileGPX.Decode(fileToOpen, out errors, out warnings); break;
				case TrackFileFormat.TK: newTs = FileTK.Decode(fileToOpen); break;
			}

			if (newTs != null) {
				foreach (Track t in newTs) {
					//validate and ignore points with an timestamp older than the one before it
					//also: validate and ignore points with the same timestamp AND position than the previous one
					List<int> badIdx = new List<int>();
					// `prev` is the last kept point, and it only advances on good points. Example
					// with times 10, 12, 11, 13: point 2 (11 < 12) is dropped and point 3 is
					// compared with 12, not 11, so it is kept.
					TrackPoint prev = t[0];
					for (int i = 1; i < t.Count; i++) {
						if (t[i].dateTime < prev.dateTime) {
							badIdx.Add(i);
							warnings.Add(string.Format("IGNORE: TP-{0}: timestamp {1} earlier than TP-{2}: {3}", i, t[i].dateTime.ToString(), prev.idx, prev.dateTime.ToString()));
						} else if (t[i].dateTime == prev.dateTime && t[i].pos.Equals(prev.pos)) {
							badIdx.Add(i);
							warnings.Add(string.Format("IGNORE: TP-{0}: is same as trackpoint TP-{1}", i, prev.idx));
						} else {
							prev = t[i];
						}
					}

					// Deleting from the highest index down keeps the remaining collected indexes
					// valid while points shift.
					for (int i = badIdx.Count - 1; i >= 0; i--) {
						t.DelPoint(badIdx[i]);
					}
				}
			}

			//show import result dialog
			if ((errors.Count > 0) || (warnings.Count > 0)) {
				// Problems are shown even when the import succeeded; the method stops afterwards
				// only if there is no track to show.
				ImportResultForm.ShowDialog(this, string.Format("Import result for {0}", fileToOpen), errors, warnings);
				if(newTs == null || newTs.Count <= 0) { return; }
			} else {
				// With no reported problems, an empty or null result still counts as a failure and
				// gets its own message.
				if (newTs == null || newTs.Count <= 0) {
					MessageBox.Show(string.Format("ERROR: cannot import file:\n\n{0}\n", fileToOpen), "File decoding error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}


			//clear ui
			cbTrackNo.Items.Clear();
			tbFile.Text = "";
			tbFormat.Text = "";

			// Merging happens only when a current track exists; otherwise an add behaves like an
			// open and replaces `ts`.
			if (isAddFile && (curTrack != null)) {
				DialogResult dr = MessageBox.Show("The track(s) in the file to be added can be added to the current track\nor as separate track(s).\n\nAdd the the track(s) to the current track?\n\n",
					  "Specify adding mode for track(s)", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				bool addToTrack = (dr == DialogResult.Yes);

				if (addToTrack) {
					foreach (Track addT in newTs){
						foreach(TrackPoint newTp in addT) { 
							curTrack.AddPoint(newTp); 
						}
					}
					// Merged points are appended in file order, so the track is sorted afterwards
					// to put them back in sequence.
					curTrack.Sort();
				} else {
					// Separate mode appends the new tracks to the existing set, keeping the set's
					// filename and format.
					foreach (Track addT in newTs) { ts.AddTrack(addT); }
				}
				
				// Either merge changes the set in memory only, so a save is flagged as needed.
				fileSaveNeeded = true;
			} else {
				ts = newTs;
			}

			// A multi-track set whose format is neither TK1 nor GPX becomes Unset, which makes
			// plain Save do nothing until the user picks a format with Save As.
			if ((ts.Count > 1) && (ts.Format != TrackFormat.TK1) && (ts.Format != TrackFormat.GPX)) { ts.Format = TrackFormat.Unset; }
			// After an add, the set keeps its earlier filename so Save still targets the original
			// file.
			if (!isAddFile) { ts.Filename = fileToOpen; }

			// The selector holds 1-based track numbers, so selecting item 0 (number 1) picks ts[0]
			// as the current track.
			for (int i = 1; i <= ts.Count; i++) { cbTrackNo.Items.Add(i); }
			cbTrackNo.SelectedIndex = 0;
			curTrack = ts[(int)cbTrackNo.SelectedItem - 1];

			UpdateGoogle();
			ReLoadTrack(curTrack);
			dgvTrack.ClearSelection();
			// The explicit call refreshes the dependent views for the empty selection, even if the
			// grid raised no selection event.
			DgvSelectionChanged();
		}
		//===============================================================================
		private void BtnFileSave_Click(object sender, EventArgs e) {
			// A null selection becomes 0 and then -1, which the range check below rejects.
			int trackIdx = ((int?)cbTrackNo.SelectedItem ?? 0) - 1;
			if (ts == null || trackIdx < 0 || trackIdx >= ts.Count) { MessageBox.Show("ERROR: no track selected!"); return; }
			// A set without a filename or with an Unset format is silently not saved; Save As is
			// needed then.
			if (ts.Filename.Length <= 0 || ts.Format == TrackFormat.Unset) { return; }

			// Encoded in memory first, so a format that cannot be written leaves the file as it is.
			using (MemoryStream fs = new MemoryStream()) {
				bool success = false;

				if (ts.Format == TrackFormat.TK1) {
					// TK1 and GPX are given -1 and write every track of the set; TK2, TK3 and NMEA
					// write only the selected track.
					success = FileTK1.Encode(fs, ts, -1);
				} else if (ts.Format == TrackFormat.TK2) {
					success = FileTK2.Encode(fs, ts, trackIdx);
				} else if (ts.Format == TrackFormat.TK3) {
					success = FileTK3.Encode(fs, ts, trackIdx);
				} else if (ts.Format == TrackFormat.GPX) {
					// A GPX set with several tracks keeps its format, so all of them are saved.
					success = FileGPX.Encode(fs, ts, -1);
				} else if (ts.Format == TrackFormat.NMEA) {
					success = FileNMEA.Encode(fs, ts, trackIdx);
				} else {
					success = false;
				}

				// On failure nothing was written to disk, because the file is only overwritten
				// once the in-memory encoding succeeded.
				if (!success) {
					MessageBox.Show(string.Format("Cannot save file with format {0}!", ts.Format.ToString()), "File save error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				File.WriteAllBytes(ts.Filename, fs.ToArray());
				fileSaveNeeded = false;
			}
		}
		//===============================================================================================
		private void BtnSaveAllTracksAsFiles(Object sender, EventArgs e) {
			// The dialog receives the whole set and does its own per-track saving.
			SaveTracksAsFiles satf = new SaveTracksAsFiles(ts);
			satf.ShowDialog(this);
		}

		//===============================================================================
		private void BtnFileSaveAs_Click(object sender, EventArgs e) {
			// The "all tracks" button only changes the preset filter and name and the TK1/GPX
			// track argument; other formats still write the selected track.
			bool saveAllTracksAsOne = (sender == btnFileSaveAsAllTracks);

			int trackIdx = ((int?)cbTrackNo.SelectedItem ?? 0) - 1;
			if (ts == null || trackIdx < 0 || trackIdx >= ts.Count) { MessageBox.Show("ERROR: no track selected!"); return; }

			string dir = OptionManager.GetVal("TrackForm", "SaveFileDir", "");
			if (dir == "") {
				if ((dir = OptionManager.GetVal("Main", "BaseDir", "")) == "") {
					dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				}
			}

			SaveFileDialog savedialog = new SaveFileDialog();
			savedialog.InitialDirectory = dir;
			// The order of these filters fixes the indexes tested below: 1 TK1, 2 TK2, 3 TK3, 4
			// NMEA, 5 GPX, 6 KMZ track only, 7 KMZ with photos.
			savedialog.Filter = "TK1 Files (*.tk1)|*.tk1|"
								+ "TK2 Files (*.tk2)|*.tk2|"
								+ "TK3 Files (*.tk3)|*.tk3|"
								+ "NMEA Files (*.nmea)|*.nmea|"
								+ "GPX Files (*.gpx)|*.gpx|"
								+ "KMZ (Track only) (*.kmz)|*.kmz|"
								+ "KMZ (Track & Photos) (*.kmz)|*.kmz";
			savedialog.RestoreDirectory = true;
			savedialog.FilterIndex = OptionManager.GetVal("TrackForm", "SaveTrackFileFilterIdx", 1);
			if (saveAllTracksAsOne) {
				savedialog.FilterIndex = 5; //GPX
				// A set without a filename gets its default base name; otherwise the current file
				// name is reused without its extension.
				savedialog.FileName = ts.Filename.Equals(string.Empty) ? ts.DefaultFileBaseName() : Path.GetFileNameWithoutExtension(ts.Filename);
			} else {
				savedialog.FileName = ts[trackIdx].DefaultFileBaseName();
			}

			if (savedialog.ShowDialog() == DialogResult.OK) {

				OptionManager.SetVal("TrackForm", "SaveTrackFileFilterIdx", savedialog.FilterIndex);
				OptionManager.AddVal("TrackForm", "SaveFileDir", Path.GetDirectoryName(savedialog.FileName), 10);

				//Handle KMZ export
				if (savedialog.FilterIndex == 6) {
					CreateKMZ kmz = new CreateKMZ(curTrack, null,savedialog.FileName, false);
					kmz.ShowDialog();
					return;
				} else if (savedialog.FilterIndex == 7) {
					PhotoTag pt = new PhotoTag(curTrack, ts.Filename, savedialog.FileName, false);
					pt.ShowDialog();
					return;
				} else {

					bool success = false;

					Stream s;
					// SaveFileDialog.OpenFile creates or truncates the chosen file, so it already
					// exists before any encoder runs.
					if ((s = savedialog.OpenFile()) != null) {

						if (savedialog.FilterIndex == 1) {
							//check first if comments are present in any of the Track(s), which would be discarded on save to TK1, hence ask user first
							bool commentsPresent = false;
							foreach (Track t in ts) {
								if (t.Comment.Length > 0) {
									commentsPresent = true;
									break;
								}
							}

							if (commentsPresent) {
								DialogResult dr = MessageBox.Show("WARNING: track(s) contains comments but TK1 file format doesn't support them!\n\nSave anyway (and discard comments)?\n",
									  "Warning: cannot save comments!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
								if (dr != DialogResult.Yes) { s.Close(); return; }
							}

							success = FileTK1.Encode(s, ts, saveAllTracksAsOne ? -1 : trackIdx);
						} else if (savedialog.FilterIndex == 2) {
							success = FileTK2.Encode(s, ts, trackIdx);
						} else if (savedialog.FilterIndex == 3) {
							success = FileTK3.Encode(s, ts, trackIdx);
						} else if (savedialog.FilterIndex == 4) {
							success = FileNMEA.Encode(s, ts, trackIdx);
						} else if (savedialog.FilterIndex == 5) {
							success = FileGPX.Encode(s, ts, saveAllTracksAsOne ? -1 : trackIdx);
						} else {
							success = false;
						}

						// The stream is closed before the failure path, so the partly written file
						// can be deleted.
						s.Close();
						if (!success) {
							MessageBox.Show(string.Format("Cannot save file to file\n\n{0}\n", savedialog.FileName), "File save error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
							File.Delete(savedialog.FileName);
							return;
						}
						fileSaveNeeded = false;
					}
				}
			}
		}

		private void BtnPhotoTool_Click(object sender, EventArgs e) {
			// Opens the photo tool on the current track with the set's full filename and no output
			// file.
			PhotoTag pt = new PhotoTag(curTrack, ts.Filename, null, true);
			pt.ShowDialog();
		}

		//===============================================================================
		private void BtnClearDataOnDevice_Click(object sender, EventArgs e) {
			// The default button is No, so pressing Enter does not clear the device.
			DialogResult dr = MessageBox.Show("Really clear all tracks on GPS device?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (dr == DialogResult.Yes) { evmetix.ClearTrackLogData(); }
		}

		private void cbPosFormat_Click(object sender, EventArgs e) {
			// Selector positions 0 to 3 map to DegMinSec, DegMin, Deg and UTM; any other position,
			// including -1, gives MGRS.
			if (cbPosFormat.SelectedIndex == 0) {
				posFormat = CoordFormat.DegMinSec;
			} else if (cbPosFormat.SelectedIndex == 1) {
				posFormat = CoordFormat.DegMin;
			} else if (cbPosFormat.SelectedIndex == 2) {
				posFormat = CoordFormat.Deg;
			} else if (cbPosFormat.SelectedIndex == 3) {
				posFormat = CoordFormat.UTM;
			} else { posFormat = CoordFormat.MGRS; }
			OptionManager.SetVal("Main", "posFormat", posFormat);

			if (googleMaps != null && googleMaps.Document != null)
				googleMaps.Document.InvokeScript("SetCoordFormat", new String[] { posFormat == CoordFormat.DegMinSec ? "DegMinSec" : posFormat == CoordFormat.DegMin ? "DegMin" : "Deg" });

			// Only the latitude and longitude columns are redrawn, since only their text depends
			// on the position format; their cells are fetched again through
			// dgvTrack_CellValueNeeded.
			foreach (DataGridViewColumn col in dgvTrack.Columns) {
				if (((TrackColType)col.Tag) == TrackColType.Latitude || ((TrackColType)col.Tag) == TrackColType.Longitude) {
					dgvTrack.InvalidateColumn(col.Index);
				}
			}
			dgvTrack.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);

			// Failures of the track display are ignored so the format change still stands in the
			// grid and options.
			try {
				trDisplay.SetPosFormat(posFormat);
			} catch { }
		}

		private void photoToolToolStripMenuItem1_Click(object sender, EventArgs e) {
			// Unlike BtnPhotoTool_Click, this passes the set's name without path or extension, or
			// null when no set is loaded.
			PhotoTag pt = new PhotoTag(curTrack, ts != null ? Path.GetFileNameWithoutExtension(ts.Filename) : null, null, true);
			pt.ShowDialog();
		}

		private void createKMZFileToolStripMenuItem1_Click(object sender, EventArgs e) {
			CreateKMZ kmz = new CreateKMZ(curTrack, null, ts != null ? Path.GetFileNameWithoutExtension(ts.Filename) : null, true);
			kmz.ShowDialog();
		}


		//===============================================================================
		private void BtnGuessTimezoneForTrack_Click(object sender, EventArgs e) {
			if (curTrack == null) { return; }

			//call query helper
			bool fail = false;
			// The offset is guessed from the first point's position together with the track's
			// start time.
			TrackPoint firstTp = curTrack[0];
			try {
				double lat = firstTp.pos.Lat().TotalDegrees;
				double lng = firstTp.pos.Lng().TotalDegrees;

				TimeSpan timeOffset;
				string countryCode, countryName;
				// A false result and any exception both end in the same failure message through
				// `fail`.
				if (Utils.UtcOffsetForPosAndTime(lat, lng, curTrack.StartTime, out countryCode, out countryName, out timeOffset)) {
					string msg = "Result for guessing timezone information:\nLat: {0}\nLng: {1}\n\nResult:\n    Country: {2} ({3})\n    UTC time offset: {4}\n\nUse this UTC time offset?\n";
					DialogResult dr = MessageBox.Show(string.Format(msg, firstTp.pos.LatString(posFormat), firstTp.pos.LngString(posFormat), countryName, countryCode, timeOffset), "UTC offset query result", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (dr == DialogResult.Yes) {
						// Only the current track gets the offset; it is reloaded so every
						// displayed local time is recomputed.
						curTrack.TimeZoneOffset = timeOffset;
						ReLoadTrack(curTrack);
					}
				} else {
					fail = true;
				}
			} catch { fail = true; }

			if (fail) {
				MessageBox.Show("Unable to guess the timezone offset for this track, sorry!", "UTC offset query result", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		//===============================================================================
		private void BtnOptions_Click(object sender, EventArgs e) {
			TrackFormOptions tfo = new TrackFormOptions();
			if (tfo.ShowDialog() == DialogResult.OK) {
				// Only the statistics options are applied, and only to the current track, which is
				// reloaded to show the new figures.
				TrackFormOpts tfOpts = tfo.TrackFormOpts();
				if (curTrack != null) {
					curTrack.TrackStatOpts = tfOpts.trackStatOpts;
					ReLoadTrack(curTrack);
				}
			}
		}

		//===============================================================================
		private void BtnAddItpAfter_Click(object sender, EventArgs e) {
			// The argument tells DgvAddInterpolatedTrackPoint whether to insert before the
			// selected point; false means after it.
			DgvAddInterpolatedTrackPoint(false);
		}
		//===============================================================================
		private void BtnAddItpBefore_Click(object sender, EventArgs e) {
			DgvAddInterpolatedTrackPoint(true);
		}

		//===============================================================================
		private void dgvTrack_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
			// Committing as soon as a cell becomes dirty pushes an edit, such as a ticked waypoint
			// box, at once instead of waiting for the cell to lose focus.
			if (dgvTrack.IsCurrentCellDirty) { dgvTrack.CommitEdit(DataGridViewDataErrorContexts.Commit); }
		}

		//===============================================================================
		private void dgvTrack_UserDeletedRow(object sender, DataGridViewRowEventArgs e) {
			throw new Exception("The method or operation is not implemented.");
		}


		//===============================================================================
		private void dgvTrack_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
			// Rows past the end of `curTrack` get an empty value rather than an index error.
			if (e.RowIndex >= curTrack.Count) { e.Value = ""; return; }

			TrackPoint tp = curTrack[e.RowIndex];

			// Both position strings are formatted for every cell request, though only the two
			// coordinate columns use them.
			GetPosString(tp.pos, out string latStr, out string lngStr);

			TrackColType colInfo = (TrackColType)dgvTrack.Columns[e.ColumnIndex].Tag;
			switch (colInfo) {
				// Points flagged as modified get a salmon index cell so edits stand out.
				case TrackColType.Index: e.Value = tp.idx.ToString(); dgvTrack[e.ColumnIndex, e.RowIndex].Style.BackColor = (tp.modified ? System.Drawing.Color.LightSalmon : System.Drawing.Color.White); break;
				case TrackColType.Waypoint: e.Value = tp.isWaypoint; break;
				// A pause value that is none of None, Begin, True or End is shown as "begin/end".
				case TrackColType.Pause: e.Value = (tp.pausePoint == TrackPoint.PausePoint.None ? " " : (tp.pausePoint == TrackPoint.PausePoint.Begin ? "begin" : (tp.pausePoint == TrackPoint.PausePoint.True ? "yes" : (tp.pausePoint == TrackPoint.PausePoint.End ? "end" : "begin/end")))); break;
				// DateTime.MinValue and double.MinValue mark missing values and are shown as
				// "n/a"; times are shown through the track's local offset.
				case TrackColType.DateTime: e.Value = (tp.dateTime == DateTime.MinValue ? "n/a" : curTrack.TimeUtcToLocalStr(tp.dateTime, false)); break;
				case TrackColType.Latitude: e.Value = latStr; break;
				case TrackColType.Longitude: e.Value = lngStr; break;
				case TrackColType.Altitude: e.Value = (tp.altitude == double.MinValue ? "n/a" : tp.altitude.ToString("f2")); break;
				case TrackColType.RelTime: e.Value = tp.relTimeSpan.TotalSeconds.ToString("f2"); break;
				case TrackColType.RelDist: e.Value = tp.relDistance.ToString("f2"); break;
				case TrackColType.AbsDist: e.Value = tp.absDistance.ToString("f2"); break;
				case TrackColType.RelSpeed: e.Value = tp.relSpeed.ToString("f2"); break;
				case TrackColType.Velocity: e.Value = tp.velocity.ToString("f2"); break;
				case TrackColType.VertVelocity: e.Value = tp.vertVelocity.ToString("0.00"); break;
				case TrackColType.Bearing: e.Value = tp.bearing.ToString("f0"); break;
				case TrackColType.Temperature: e.Value = (tp.temperature == double.MinValue ? "n/a" : tp.temperature.ToString("f2")); break;
				case TrackColType.Pressure: e.Value = (tp.airPressure == double.MinValue ? "n/a" : tp.airPressure.ToString("f2")); break;
				// Negative heart rate, satellite count or DOP values also mean missing and are
				// shown as "n/a".
				case TrackColType.HeartRate: e.Value = (tp.heartRate < 0 ? "n/a" : tp.heartRate.ToString()); break;
				case TrackColType.VertDist: e.Value = tp.vertDistance.ToString("f2"); break;
				case TrackColType.VertSpeed: e.Value = tp.vertSpeed.ToString("f2"); break;

				case TrackColType.FixMode:
					e.Value = (tp.fixMode == TrackPoint.FixMode.NoFix ? "None" :
							  (tp.fixMode == TrackPoint.FixMode.TwoD ? "2D" :
							  (tp.fixMode == TrackPoint.FixMode.ThreeD ? "3D" :
							  (tp.fixMode == TrackPoint.FixMode.DGPS ? "DGPS" :
							  (tp.fixMode == TrackPoint.FixMode.PPS ? "PPS" : "n/a")))));
					break;
				case TrackColType.SatsInView:
					e.Value = tp.satsInView < 0 ? "n/a" : tp.satsInView.ToString();
					int limitSIV = OptionManager.GetVal("TrackForm", "LimitSIV", 6);
					// With the default limit 6, seven or more satellites are green and six or
					// fewer orange-red; missing counts stay black.
					dgvTrack[e.ColumnIndex, e.RowIndex].Style.ForeColor = tp.satsInView < 0 ? System.Drawing.Color.Black : (tp.satsInView > limitSIV ? System.Drawing.Color.Green : System.Drawing.Color.OrangeRed);
					break;
				case TrackColType.PDOP:
					e.Value = tp.pdop < 0 ? "n/a" : tp.pdop.ToString("f2");
					double limitPDOP = OptionManager.GetVal("TrackForm", "LimitPDOP", 2.0);
					// A DOP exactly at its limit counts as good: with the default 2.0, a value of
					// 2.00 is green and 2.01 red.
					dgvTrack[e.ColumnIndex, e.RowIndex].Style.ForeColor = tp.pdop < 0 ? System.Drawing.Color.Black : (tp.pdop > limitPDOP ? System.Drawing.Color.Red : System.Drawing.Color.Green);
					break;
				case TrackColType.HDOP:
					e.Value = tp.hdop < 0 ? "n/a" : tp.hdop.ToString("f2");
					double limitHDOP = OptionManager.GetVal("TrackForm", "LimitHDOP", 2.0);
					dgvTrack[e.ColumnIndex, e.RowIndex].Style.ForeColor = tp.hdop < 0 ? System.Drawing.Color.Black : (tp.hdop > limitHDOP ? System.Drawing.Color.Red : System.Drawing.Color.Green);
					break;
				case TrackColType.VDOP:
					e.Value = tp.vdop < 0 ? "n/a" : tp.vdop.ToString("f2");
					double limitVDOP = OptionManager.GetVal("TrackForm", "LimitVDOP", 2.0);
					dgvTrack[e.ColumnIndex, e.RowIndex].Style.ForeColor = tp.vdop < 0 ? System.Drawing.Color.Black : (tp.vdop > limitVDOP ? System.Drawing.Color.Red : System.Drawing.Color.Green);
					break;
				default: e.Value = ""; break;
			}
		}
		//===============================================================================
		private void DgvBeginUpdate() {
			// Paired with DgvEndUpdate: the flag stops selection handling during bulk grid
			// changes, so dependent views update once at the end.
			ignoreDgvTrackSelectionChanged = true;
			dgvTrack.SuspendLayout();
		}
		//===============================================================================
		private void DgvEndUpdate() {
			dgvTrack.ResumeLayout();
			ignoreDgvTrackSelectionChanged = false;
			// A single selection pass after the bulk change brings the statistics, map and display
			// in line.
			DgvSelectionChanged();
		}
		//===============================================================================
		private void DgvSelectionChanged() {
			// The flag also guards against re-entry, because the updates below can raise further
			// selection events.
			if (ignoreDgvTrackSelectionChanged) { return; }

			try {
				ignoreDgvTrackSelectionChanged = true;
				this.Cursor = Cursors.WaitCursor;

				int num = dgvTrack.SelectedRows.Count;
				tbSelectedPoints.Text = num.ToString();

				UpdateFields();
				ShowTrackStat(curTrack);

				List<int> selectedIdx = new List<int>();

				foreach (DataGridViewRow row in dgvTrack.SelectedRows) {
					selectedIdx.Add(row.Index);
				}

				//mark the selected track point in google maps
				if (dgvTrack.SelectedRows.Count > 0) {
					// The map marker follows the first entry of SelectedRows; with nothing
					// selected the marker is cleared.
					ZgShowPoints(curTrack[dgvTrack.SelectedRows[0].Index]);
				} else {
					ZgShowPoints(null);
				}
				if (googleMaps != null && googleMaps.Document != null && !actionFromGoogle) {
					// Skipped when the change came from the map, so a selection made there is not
					// sent back; with several rows selected an empty index is sent.
					googleMaps.Document.InvokeScript("GMAPI_SelectMark", new String[] { (num == 1 ? dgvTrack.SelectedRows[0].Index.ToString() : "") });
				}

				//pass selected points to trDisplay
				if (!actionFromTrDisplay) {
					if (num > 0) {
						List<TrackPoint> selectedPoints = new List<TrackPoint>(num);
						foreach (DataGridViewRow row in dgvTrack.SelectedRows) { selectedPoints.Add(curTrack[row.Index]); }
						trDisplay.SetSelectedPoints(selectedPoints);
					} else {
						trDisplay.SetSelectedPoints(null);
					}
				}
			} finally {
				// Resetting in `finally` keeps later selection events working even if one of the
				// updates throws.
				ignoreDgvTrackSelectionChanged = false;
				this.Cursor = Cursors.Default;
			}
		}

		//===============================================================================
		private void dgvTrack_SelectionChanged(object sender, EventArgs e) {
			// The flag is also checked inside DgvSelectionChanged; this check just avoids the call
			// during bulk updates.
			if (!ignoreDgvTrackSelectionChanged) { DgvSelectionChanged(); }
		}



		//--------------------------------------------------------------------------
		private void dgvTrack_CellClick(object sender, DataGridViewCellEventArgs e) {

		}

		//--------------------------------------------------------------------------
		private void dgvTrack_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
		}

		//-------------------------------------------------
	}
}
