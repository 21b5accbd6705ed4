/*
 * Prepares the Infragistics search result grid and its context menu. PrepareColumns restores a
 * saved per-user column profile, then hides system columns. The profile is stored under an MD5 key
 * of the column captions, which ComputeColumnHash keeps in m_strColumnHash for both
 * LoadColumnProfile and SaveColumnProfile. The stored text holds widths followed by dense visible
 * positions, and FilterAllowedColumns gives both sides the same ordering of the non-empty-caption
 * columns. Each row passes through OnInitializeRow, which picks status, lock, origin and link cell
 * appearances by key plus a revision suffix. contextMenuStrip1_Opening enables menu entries from
 * the selection, user rights and server configuration.
 */
namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
	#region Using directives

	using System;
	using System.IO;
	using System.Collections;
	using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Odbc;
	using System.Drawing.Printing;
	using System.Linq;
	using System.IO.Compression;
	using System.Text;
	using System.Windows.Forms;

	using UAManagement;
	using UAManagement.Portal;
	using UAManagement.Archiv;
	using UAManagement.FENSAREX;
	using UAManagement.Server;
	using UAManagement.Email;
	using UAManagement.UView;
	using UAManagement.TypeDesigner;
	using UAManagement.Helpers;

	using Dralalio.Config;
	using Dralalio.UAUserCommon;
	using Dralalio.Common.PdfSharpEx;
	using Dralalio.UACommon;

	using Infragistics.Win;
	using Infragistics.Win.UltraWinGrid;


	#endregion

	/// <summary>
	/// User control for showing search results.
	/// </summary>
	public partial class SearchReport : common_cs.UVComponent
	{
		/// <summary>
		/// Walks fields and band columns in parallel, with iCounter over fields and iCounter2 over
		/// columns. A column with an empty caption gives its format and style to the column after
		/// it, so one field covers two columns. Example: fields [A,B] and captions ["A","","B"]
		/// give B's format to columns 1 and 2. The band needs one column per field, plus one for
		/// each empty-caption column reached.
		/// </summary>
		private void SetUltraGridColumnFormat(UAManagement.Archiv.FelderbeschrBase[] searchReportFields, UltraGrid grid)
		{
			int N = grid.DisplayLayout.Bands[0].Columns.Count;
			int iCounter = 0, iCounter2 = 0;

			while(iCounter < searchReportFields.Length)
			{
				UltraGridColumn col = grid.DisplayLayout.Bands[0].Columns[iCounter2];
				
				// Field kinds without a case, and the two numeric kinds, keep the column's
				// existing format and style.
				switch((enumMaskenElemente)searchReportFields[iCounter]._art)
				{
					case enumMaskenElemente.checkbox:
						col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
						break;
					case enumMaskenElemente.database_Datetime:
					case enumMaskenElemente.database_Date:
						// Date and datetime fields show only the date, while the time kind shows
						// the date with hours and minutes.
						col.Format = "dd.MM.yyyy";
						break;
					case enumMaskenElemente.database_Time:
						col.Format = "dd.MM.yyyy HH:mm";
						break;
					case enumMaskenElemente.zahl_double:
						col.Format = "0.00";
						break;
					case enumMaskenElemente.zahl_numerisch:
						break;
					case enumMaskenElemente.zahl_integer:
						break;
				}

				// Only the field named "Umsatz" is right-aligned. Alignment is set on col alone,
				// not on a companion column.
				if(searchReportFields[iCounter]._externName == "Umsatz")
				{
					col.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
					col.CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Right;
				}
				else
				{
					col.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
					col.CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Left;
				}

				// This tests the caption of the column just formatted. If it is empty, the extra
				// increment moves the format to the next column, and the increment below then
				// skips past it.
				if(grid.DisplayLayout.Bands[0].Columns[iCounter2].Header.Caption == "")
				{
					iCounter2++;

					grid.DisplayLayout.Bands[0].Columns[iCounter2].Format = col.Format;
					grid.DisplayLayout.Bands[0].Columns[iCounter2].Style = col.Style;
				}
			
				iCounter++;
				iCounter2++;
			}
		}

		/// <summary>
		/// Restores the saved order and widths first, then hides columns by caption. Internal key
		/// columns and empty-caption columns are always hidden. Outside classic mode, when
		/// visibleFields is non-empty, any column whose caption matches no field's _externName is
		/// hidden too.
		/// </summary>
		private void PrepareColumns(UltraGrid grid, UAManagement.Archiv.FelderbeschrBase[] visibleFields)
		{
			// LoadColumnProfile pairs its own BeginUpdate and EndUpdate, so it runs before this
			// batch opens.
			LoadColumnProfile(grid);

			grid.BeginUpdate();

			for(int i=0;i<grid.DisplayLayout.Bands[0].Columns.Count;i++)
			{
				string colName = grid.DisplayLayout.Bands[0].Columns[i].Header.Caption;

				if(colName == "ArcNr" || colName == "UID_THIS"
					|| colName == "UID_PARENT" || colName == "UID_BASE"
					|| colName == "UID_HEFT" || colName == "CHILD_COUNT"
					|| colName == "ARO" || colName == "SYS_TSA" || colName == "")
				{
					grid.DisplayLayout.Bands[0].Columns[i].Hidden = true;
				}
				else if(_SearchMode != SEARCH_MODE.CLASSIC && visibleFields != null && visibleFields.Length > 0)
				{
					if(!Array.Exists(visibleFields, delegate(FelderbeschrBase f) { return f._externName == colName; }))
						grid.DisplayLayout.Bands[0].Columns[i].Hidden = true;
				}
			}

			grid.EndUpdate();
		}

		/// <summary>
		/// Does anything only in classic mode and when the band has more than six columns. It sets
		/// Hidden to bHide on four columns matched by upper-cased key, so the match ignores case.
		/// Any exception is swallowed.
		/// </summary>
		private void ShowSysFields(UltraGrid grid, bool bHide)
		{
			try
			{
				if(_SearchMode != SEARCH_MODE.CLASSIC)
					return;

				if(grid.DisplayLayout.Bands[0].Columns.Count > 6)
				{
					grid.BeginUpdate();

					for(int i=0;i<grid.DisplayLayout.Bands[0].Columns.Count;i++)
					{
						string colName = grid.DisplayLayout.Bands[0].Columns[i].Key.ToUpper();
						if(colName == "A_NAME" || colName == "A_DATUM"  || colName == "A_ZEIT" || colName == "ARCHIVORDNER")
							grid.DisplayLayout.Bands[0].Columns[i].Hidden = bHide;
					}

					grid.EndUpdate();
				}
			}
			catch
				{}
		}
		
		/// <summary>
		/// Switches on the revision colouring and the "_REVISION"/"_NO_REVISION" appearance suffix
		/// in OnInitializeRow.
		/// </summary>
		public bool VisualizeRevisionDataRow
		{
			get {return _VisualizeRevisionDataRow;}
			set {_VisualizeRevisionDataRow = value;}
		}

		/// <summary>
		/// Forwards the grid event to the virtual method so derived controls can change row
		/// styling.
		/// </summary>
		private void InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			OnInitializeRow(e);
		}

		protected virtual void OnInitializeRow(Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			// This suffix is appended to every appearance key below. For example, status 1 on a
			// revision row looks up "WF_RUNNING_REVISION". It stays empty in project mode or when
			// visualization is off.
			string Kontext_Revision = "";

			if(!m_bWasInProjectMode)
			{
				if(_VisualizeRevisionDataRow)
				{
					// A row counts as a revision when it has children or when its own UID differs
					// from its base UID. The casts expect CHILD_COUNT as decimal and both UIDs as
					// strings.
					if((decimal)e.Row.Cells["CHILD_COUNT"].Value > 0 || (string)e.Row.Cells["UID_THIS"].Value != (string)e.Row.Cells["UID_BASE"].Value)
					{
						e.Row.Appearance.BackColor = System.Drawing.Color.Silver;
						Kontext_Revision = "_REVISION";
					}
					else
						Kontext_Revision = "_NO_REVISION";
				}
			}

			// Each styled column is optional and is found by key. When a column is absent, its
			// block is skipped.
			var syscol = e.Row.Cells.Cast<UltraGridCell>().Where(c => c.Column.Key == "SYS_STATUS").FirstOrDefault();
            
            if(syscol != null)
			{
				// Only status values 0 to 4 get an appearance and tooltip. Any other value leaves
				// the cell unchanged.
				switch((int)e.Row.GetCellValue(syscol.Column))
				{
					case 0:
                        SetApperance(syscol, this.TrefferListe.DisplayLayout.Appearances["WF_STATUS_0" + Kontext_Revision]);
                        syscol.ToolTipText = "Aus der Erfassung gelöscht, kein Bestandteil eines Workflows";

						break;

					case 1:
						SetApperance(syscol, this.TrefferListe.DisplayLayout.Appearances["WF_RUNNING" + Kontext_Revision]);
						syscol.ToolTipText = "Noch unterwegs, nicht in der Erfassung, Bestandteil eines Workflows";
						break;

					case 2:
						SetApperance(syscol, this.TrefferListe.DisplayLayout.Appearances["WF_IN_ERFASSUNG" + Kontext_Revision]);
						syscol.ToolTipText = "Noch in der Erfassung, kein Bestandteil eines Workflows";
						break;

					case 3:
						SetApperance(syscol, this.TrefferListe.DisplayLayout.Appearances["WF_HISTORIE" + Kontext_Revision]);
						syscol.ToolTipText = "Aus der Erfassung gelöscht, Bestandteil eines Workflows";
						break;

					case 4:
						SetApperance(syscol, this.TrefferListe.DisplayLayout.Appearances["WF_ERFASSUNG_HISTORIE" + Kontext_Revision]);
						syscol.ToolTipText = "Noch in der Erfassung, Bestandteil eines Workflows";
						break;
				}
			}
            
            // Both multi-user lock kinds share one appearance, and both exclusive kinds share
            // another. Null or empty values skip the switch, but the cell text is still made
            // transparent.
            var lockModeColumn = e.Row.Cells.Cast<UltraGridCell>().Where(c => c.Column.Key == "LOCK_MODE").FirstOrDefault();

            if (lockModeColumn != null)
            {
                var lockmode = e.Row.GetCellValue(lockModeColumn.Column);

                if (lockmode != null && !string.IsNullOrEmpty(lockmode.ToString()))
                {
                    switch ((ArcDocLock.LOCK_TYPE)lockmode)
                    {
                        case ArcDocLock.LOCK_TYPE.MULTI:
                        case ArcDocLock.LOCK_TYPE.MULTI_ALL_VERSIONS:
                            
                            SetApperance(lockModeColumn, this.TrefferListe.DisplayLayout.Appearances["MULTI_ALL_VERSIONS_LOCK_MODE" + Kontext_Revision]);
                            lockModeColumn.ToolTipText = "Die Heftung wird bearbeitet (Bearbeitung durch mehrere Benutzer möglich)";                   
                            break;

                        case ArcDocLock.LOCK_TYPE.EXCLUSIVE:
                        case ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS:
                            
                            SetApperance(lockModeColumn, this.TrefferListe.DisplayLayout.Appearances["EXCLUSIVE_ALL_VERSIONS_LOCK_MODE" + Kontext_Revision]);
                            lockModeColumn.ToolTipText = "Die Heftung wird exklusiv bearbeitet (Bearbeitung nur durch aktuellen Benutzer möglich)";
                            break;
                    }
                }

                // Hides the raw value so only the appearance shows. The context menu later treats
                // a transparent active cell as not traceable.
                SetTransparentForeColor(lockModeColumn);
            }

            var hasOrigins = e.Row.Cells.Cast<UltraGridCell>().Where(c => c.Column.Key == "HAS_ORIGIN").FirstOrDefault();

            if(hasOrigins != null)
			{
				var hasOrigin_flag = e.Row.GetCellValue(hasOrigins.Column);
                
				if(hasOrigin_flag != null && !string.IsNullOrEmpty(hasOrigin_flag.ToString()))
				{
					// A value of 1 gets the appearance and the positive tooltip. Any other
					// non-empty value gets only the negative tooltip.
					if((int)hasOrigin_flag == 1)
					{
						SetApperance(hasOrigins, this.TrefferListe.DisplayLayout.Appearances["HAS_ORIGIN" + Kontext_Revision]);
						hasOrigins.ToolTipText = "Die Heftung beinhaltet originale Dokumente";
					}
					else
					{
						hasOrigins.ToolTipText = "Die Heftung beinhaltet keine originale Dokumente";
					}
				}

				SetTransparentForeColor(hasOrigins);
			}

            var doc_link = e.Row.Cells.Cast<UltraGridCell>().Where(c => c.Column.Key == "DOC_LINK").FirstOrDefault();

            if (doc_link != null)
            {
                var cellvalue = e.Row.GetCellValue(doc_link.Column);

		        if(cellvalue != null && !string.IsNullOrEmpty(cellvalue.ToString()))
		        {
			        // Follows the same rule as HAS_ORIGIN: 1 marks linked documents, and other
			        // non-empty values only set the tooltip.
			        if((int)cellvalue == 1)
			        {
				        SetApperance(doc_link, this.TrefferListe.DisplayLayout.Appearances["DOC_LINK" + Kontext_Revision]);
                        doc_link.ToolTipText = "Verknüpfte Dokumente gefunden";
			        }
			        else
			        {
                        doc_link.ToolTipText = "Keine Verknüpfungen gefunden";
			        }
		        }

		        SetTransparentForeColor(doc_link);
            }
            
            // Only for UDA connections, the AROEXT value is replaced with its mapped entry from
            // the user's readable-ARO dictionary. Values that are not keys are left as they are.
            if (Context.SystemContext.Data.DBContext.DbType == Dralalio.Context.DBType.UDAConnection)
            {
                var aroCell = e.Row.Cells.Cast<UltraGridCell>().Where(c => c.Column.Key == "AROEXT").FirstOrDefault();

                if(aroCell != null)
                {
                    if(Context.UserContext.Data.UserAccessibleReadAROs.ContainsKey(aroCell.Value.ToString()))
                    {
                        aroCell.Value = Context.UserContext.Data.UserAccessibleReadAROs[aroCell.Value.ToString()];
                    }
                }
            }
        }

        /// <summary>
        /// One appearance object is assigned to all four states, so the cell looks the same when
        /// selected, active or showing a button.
        /// </summary>
        private void SetApperance(UltraGridCell cell, Infragistics.Win.Appearance apperance)
        {
            cell.Appearance = apperance;
            cell.SelectedAppearance = apperance;
            cell.ActiveAppearance = apperance;
            cell.ButtonAppearance = apperance;
        }

        /// <summary>
        /// After SetApperance, all four properties refer to the shared layout appearance. The
        /// foreground change therefore lands on that shared object.
        /// </summary>
        public void SetTransparentForeColor(UltraGridCell cell)
        {
            cell.Appearance.ForeColor = System.Drawing.Color.Transparent;
            cell.SelectedAppearance.ForeColor = System.Drawing.Color.Transparent;
            cell.ActiveAppearance.ForeColor = System.Drawing.Color.Transparent;
            cell.ButtonAppearance.ForeColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Returns false, leaving the layout unchanged, when loading fails, the profile is empty or
        /// the first position is out of range. The later range checks return false after earlier
        /// columns have already been moved.
        /// </summary>
        private bool LoadColumnProfile(UltraGrid grid)
		{
			ComputeColumnHash(grid);

			StringResult strr = CColumnSettings.Load(Context.UserContext.Data.StrKuerzel, (int)base.Modul, m_strColumnHash, Context.SystemContext.Data.DBContext.ConnStrUD);
			
			if(strr.Error != null)
				return false;

			string strInfo = strr.Result;

			if(strInfo == "")
				return false;

			// Save writes a trailing space, so the split gives one extra empty element. Integer
			// division drops it: "100 80 120 2 0 1 " splits into 7 parts and gives iCount 3.
			string[] splitter = strInfo.Split(' ');

			int iCount = splitter.Length / 2;
			string[] posWidth = new string[iCount];
			string[] posVis = new string[iCount];

			Array.Copy(splitter, 0, posWidth, 0, iCount);
			Array.Copy(splitter, iCount, posVis, 0, iCount);

			// Inverts the stored positions. With posVis [2,0,1], vis2real becomes [1,2,0], meaning
			// display slot 0 holds entry 1.
			int[] vis2real = new int[iCount];

			for(int x=0; x<iCount; x++)
			{
				int visPos = Convert.ToInt16(posVis[x]);

				if(visPos >= iCount)
					return false;

				vis2real[visPos] = x;
			}

			// The real-filtered order matches the order in which SaveColumnProfile wrote the
			// widths and positions.
			List<ColumnIndex> allowedCols = FilterAllowedColumns(grid, true);

			grid.BeginUpdate();

			for(int y=0; y<allowedCols.Count; y++)
			{
				// Continuing the example, y=0 takes entry 1: that column gets VisiblePosition 0
				// and width 80.
				int realVisPos = vis2real[y];

				if(realVisPos >= allowedCols.Count)
				{
					// EndUpdate closes the batch before the early return. Positions set in earlier
					// iterations remain.
					grid.EndUpdate();
					return false;
				}

				int realIndex = allowedCols[realVisPos].realIndex;

				if(realIndex >= grid.DisplayLayout.Bands[0].Columns.Count)
				{
					grid.EndUpdate();
					return false;
				}
				
				grid.DisplayLayout.Bands[0].Columns[realIndex].Header.VisiblePosition = y;
				grid.DisplayLayout.Bands[0].Columns[realIndex].Header.Column.Width = Convert.ToInt16(posWidth[realVisPos]);
			}

			grid.EndUpdate();

			return true;
		}

		/// <summary>
		/// Lists the columns with non-empty captions. Each entry records its band index, its rank
		/// among those columns, its current VisiblePosition, and its dense rank in display order.
		/// Example: captions [A,"",B,C] with positions 5,-,1,3 give display ranks B0, C1, A2.
		/// </summary>
		private List<ColumnIndex> FilterAllowedColumns(UltraGrid grid, bool sortByRealIndex)
		{
			// ci is assigned field by field without new, so ColumnIndex is a struct.
			ColumnIndex ci;
			List<ColumnIndex> allowedCols = new List<ColumnIndex>();
			int filteredIndex = 0;

			for(int j=0; j<grid.DisplayLayout.Bands[0].Columns.Count; j++)
				if(grid.DisplayLayout.Bands[0].Columns[j].Header.Caption != "")
				{
					ci.realIndex = j;
					ci.realIndexFiltered = filteredIndex;
					ci.visibleIndex = grid.DisplayLayout.Bands[0].Columns[j].Header.VisiblePosition;
					ci.visibleIndexFiltered = -1;

					allowedCols.Add(ci);
					filteredIndex++;
				}

			// List.Sort is unstable, so columns with equal VisiblePosition can come out in either
			// order.
			allowedCols.Sort(
				delegate(ColumnIndex first, ColumnIndex second)
				{
					return first.visibleIndex.CompareTo(second.visibleIndex);
				}
				);

			// Entries are value copies, so each one is read, changed and written back into the
			// list.
			for(int k=0; k < allowedCols.Count; k++)
			{
				ci = allowedCols[k];
				ci.visibleIndexFiltered = k;
				allowedCols[k] = ci;
			}

			if(sortByRealIndex)
			allowedCols.Sort(
				delegate(ColumnIndex first, ColumnIndex second)
				{
					return first.realIndexFiltered.CompareTo(second.realIndexFiltered);
				}
				);

			return allowedCols;
		}

		/// <summary>
		/// Nothing is saved while the grid is inside BeginUpdate, which keeps layout changes made
		/// by code out of the profile. The method returns false on both paths.
		/// </summary>
		private bool SaveColumnProfile(UltraGrid grid)
		{
            if (grid.IsUpdating)
            {
                return false;
            }

			int N = grid.DisplayLayout.Bands[0].Columns.Count;

			// The hash is reused from the last load when present. It is computed only when none
			// exists yet.
			if(m_strColumnHash == "")
				ComputeColumnHash(grid);

			string strWidth = "";
			string strVisPos = "";
			
			List<ColumnIndex> allowedCols = FilterAllowedColumns(grid, true);

			// Widths and dense display ranks are written in real-filtered order, each followed by
			// a space. Widths are then placed before positions, which is the layout
			// LoadColumnProfile splits in half.
			for(int i=0; i<allowedCols.Count; i++)
			{
				strVisPos += (allowedCols[i].visibleIndexFiltered).ToString() + " ";
				strWidth += grid.DisplayLayout.Bands[0].Columns[allowedCols[i].realIndex].Header.Column.Width.ToString() + " ";
			}

			strWidth += strVisPos;
			
			CColumnSettings.Save(Context.UserContext.Data.StrKuerzel, (int)base.Modul, m_strColumnHash, strWidth, Context.SystemContext.Data.DBContext.ConnStrUD);

			return false;
		}

		/// <summary>
		/// Builds the profile key from all captions, empty ones included, joined without
		/// separators.
		/// </summary>
		private void ComputeColumnHash(UltraGrid grid)
		{
			ArrayList captions = new ArrayList();

			int N = grid.DisplayLayout.Bands[0].Columns.Count;

			for(int j=0; j<N; j++)
				captions.Add(grid.DisplayLayout.Bands[0].Columns[j].Header.Caption);

			// In classic mode the captions are sorted first, so the key does not depend on column
			// order.
			if(_SearchMode == SEARCH_MODE.CLASSIC)
				captions.Sort();
			
			string strCaptions = "";

			for(int k=0; k<captions.Count; k++)
				strCaptions += captions[k];

			m_strColumnHash = common_cs.MD5Std.ComputeMD5(strCaptions);
		}

		/// <summary>
		/// Reads a delimited text file using the system default encoding. The first line supplies
		/// column names, and each later line becomes a row. An empty path yields an empty table.
		/// </summary>
		private DataTable GetDataTable(string path, char seperator)
		{
			if(path == "")
				return new DataTable();
			else
			{
				DataTable temp = new DataTable();

				using(StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open), Encoding.Default))
				{
					// Empty entries are removed, so an empty field shifts the later values one
					// column left.
					string[] lineparts = sr.ReadLine().Split(new char[]{seperator}, StringSplitOptions.RemoveEmptyEntries);

					for(int j=0; j < lineparts.Length; j++)
						temp.Columns.Add(lineparts[j]);

					temp.NewRow();

					// Peek returns -1 at the end of the stream, which ends the loop.
					while(sr.Peek() > -1)
					{
						lineparts = sr.ReadLine().Split(new char[]{seperator}, StringSplitOptions.RemoveEmptyEntries);
						temp.Rows.Add(lineparts);
					}
				}

				return temp;
			}
		}


		/// <summary>
		/// Sets which context menu entries are available for the grid's current selection.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!_EnableContextMenu)
			{
				e.Cancel = true;
				return;

			}
			// Compares type names, so the menu is disabled for any source that is not exactly an
			// UltraGrid.
			if(contextMenuStrip1.SourceControl.ToString() != typeof(UltraGrid).ToString())
			{
				contextMenuStrip1.Enabled = false;
				return;
			}

			Dralalio.Common.Archive arc = new Dralalio.Common.Archive(this.Context.SystemContext, this.Context.UserContext);
			arc.GetUserRights();                

            m_PopupOwner = (UltraGrid) contextMenuStrip1.SourceControl;
			
			// With no selection the menu is disabled, but the right-based settings below still
			// run.
			if(m_PopupOwner.Selected.Rows.Count == 0)
			{
				contextMenuStrip1.Enabled = false;
			}
			else
			{
				// Opening is cancelled when the grid is grouped, since its first row is then a
				// group-by row.
				if(m_PopupOwner.Rows.Count > 0 && m_PopupOwner.Rows[0] is UltraGridGroupByRow)
				{
					e.Cancel = true;
					return;
				}
				
				// Reuses the control's ODBC connection across openings, reopening or creating it
				// as needed.
				if(this.conn != null)
				{
					if(this.conn.State != ConnectionState.Open)
						this.conn.Open();
				}
				else
				{
					this.conn = new OdbcConnection(this.Context.SystemContext.Data.DBContext.ConnStrUD);
					this.conn.Open();
				}

				// Only the first selected row decides whether the originals entry is shown.
				bool originExists = Dralalio.UACommonUD.CSysOrigin.IsOriginStored(m_PopupOwner.Selected.Rows[0].Cells["UID_THIS"].Value.ToString(),
					this.conn);


				contextMenuStrip1.Enabled = true;
				
				if(m_PopupOwner.Selected.Rows.Count == 1)
				{
					projektzugehörigkeitToolStripMenuItem.Enabled = true;

					if(!originExists)
						tsmiOrginale.Visible = false;
					else
						tsmiOrginale.Visible = true;

                    tsmiOrginale.Enabled = true;
					
					if(!_bCanViewOrigins) 
						tsmiOrginale.Enabled = false;
					
					// Publishing needs export rights and a web host URI. Deep links need only the
					// URI.
					veröffentlichenToolStripMenuItem.Enabled = arc.CanExport && !string.IsNullOrWhiteSpace(Context.SystemContext.Data.UAWebHostUri);
				    alsDeepLinkToolStripMenuItem.Enabled =  !string.IsNullOrWhiteSpace(Context.SystemContext.Data.UAWebHostUri);

					tsmi_VerlinkungAdd.Enabled = true;

					bool chainHasError;
					var chainedDocs = Dralalio.UACommonUD.ChainedDocsChecker.GetChainedDocs(m_PopupOwner.Selected.Rows[0].Cells["UID_THIS"].Value.ToString(),
						this.Context.SystemContext.Data.DBContext.ConnStrUD, out chainHasError, this.Context.SystemContext.Data.CurrentCultureInfo, true); 
					
					// Chained documents are offered only when the check succeeds and finds at
					// least one.
					if(!chainHasError && chainedDocs.Length > 0)
						tsmiShowChainDocs.Enabled = true;
					else
						tsmiShowChainDocs.Enabled = false;
				}
				else
				{
					// With several rows selected, every entry that acts on a single document is
					// disabled.
					tsmiShowChainDocs.Enabled = false;
					alsDeepLinkToolStripMenuItem.Enabled = false;
					veröffentlichenToolStripMenuItem.Enabled = false;
					projektzugehörigkeitToolStripMenuItem.Enabled = false;
					tsmi_VerlinkungAdd.Enabled = false;	
					
					if(!originExists)
						tsmiOrginale.Visible = false;
					else
						tsmiOrginale.Visible = true;

					tsmiOrginale.Enabled = false;
					tsmi_workflowAnsicht.Enabled = false;

					if(!_bCanViewOrigins) 
						tsmiOrginale.Enabled = false;
				}
			}

            // Tracing needs a visible active cell outside FULLNAME. Cells hidden by
            // SetTransparentForeColor are excluded.
            if (m_PopupOwner.ActiveCell != null
                && m_PopupOwner.ActiveCell.Appearance.ForeColor != Color.Transparent
                && m_PopupOwner.ActiveCell.Column != null
                && m_PopupOwner.ActiveCell.Column.Key != "FULLNAME")
            {
                verfolgenToolStripMenuItem.Enabled = true;
            }
            else
            {
                verfolgenToolStripMenuItem.Enabled = false;
            }
			
			// This uses the field this.arc, not the local arc created above.
			if (!this.arc.allowExportSelDocs2UD(SelectedUID))
			{
				sendenAlsExterneDMSToolStripMenuItem.Visible = false;
			}
			else
			{
				sendenAlsExterneDMSToolStripMenuItem.Visible = true;
			}

			if(!arc.CanExport)
			{
				excelToolStripMenuItem.Enabled = false;
				pDFToolStripMenuItem.Enabled = false;
				speichernUnterToolStripMenuItem.Enabled = false;	
			}
			else
			{
				excelToolStripMenuItem.Enabled = true;
				pDFToolStripMenuItem.Enabled = true;
				speichernUnterToolStripMenuItem.Enabled = true;	
			}

			sendenAlsEMailToolStripMenuItem.Enabled = arc.CanSendAsEMail;
			nachrichtSendenToolStripMenuItem.Enabled = arc.CanSendAsEMail;

			markierteDruckenToolStripMenuItem.Enabled = arc.CanPrint;
			ausscheckenToolStripMenuItem.Enabled = arc.CanEdit;
			heftungBearbeitenToolStripMenuItem.Enabled = arc.CanEdit;
			wiedervorlageToolStripMenuItem.Enabled = Context.SystemContext.Data.Allow_Wiedervorlage;
			systemfelderAnzeigenToolStripMenuItem.Checked = ShowSystemFields;
			// The workflow view entry is always hidden after this point.
			tsmi_workflowAnsicht.Visible = false;


			var UIDList = GetSelectedUIDFromGrid(m_PopupOwner);
			
			// A null UID list ends here, before the workflow, SBA and DMS settings below.
			if (UIDList == null) { return; }

			WorkflowManager wm = new WorkflowManager(Context.SystemContext);
			var isOkay = wm.GetAROCompatibility(UIDList.ToArray());

			// Sending as a workflow is hidden when invoice and non-invoice documents are mixed, or
			// when the invoice AROs differ.
			if(isOkay == WorkflowManager.AROResult.IS_RECHNUNG_AND_NO_RECHNUNG_MIXED || isOkay == WorkflowManager.AROResult.IS_RECHNUNG_ARO_NOT_EQUALS)
			{
				tsmi_SendAsWorkflow.Visible = false;
				System.Console.WriteLine("tsmi_SendWorkflow.Visible = false");
			}
			else
			{
				tsmi_SendAsWorkflow.Visible = true;
			}
			
			// Uses a separate short-lived connection for the server lookup. The using block
			// disposes it.
			using (OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
			
			{
				con.Open();

				ServerInfo[] servers = Server.GetAllByType(WCFServerType.WCFApproveServer, con);

				if(servers.Length == 0)
				{
					tsmi_SendAsWorkflow.Visible = false;
				}
				else if(Context.SystemContext.Data.WorkflowRightsActiveMode == WF_RIGHTS_MODE.MANDANT_RIGHTS)
				{
					// In mandant rights mode a workflow can be started for exactly one document
					// only.
					tsmi_SendAsWorkflow.Enabled = UIDList.Count == 1 ? true : false;
				}
			}

			// Runs last so the SBA visibility overrides the visibility set above.
			if(_SBAContext)
				SetSBAContext(true);

			// DMS export needs the matching right and exactly one selected UID.
			sendenAlsExterneDMSToolStripMenuItem.Enabled = arc.CanDmsExport && SelectedUID.Count == 1; 		
		}

		/// <summary>
		/// Toggles ten menu items together. Passing true hides them, and false shows them again.
		/// </summary>
		private void SetSBAContext(bool bSBAContext)
		{
			nachrichtSendenToolStripMenuItem.Visible = !bSBAContext;
			projektzugehörigkeitToolStripMenuItem.Visible = !bSBAContext;
			systemfelderAnzeigenToolStripMenuItem.Visible = !bSBAContext;
			ausscheckenToolStripMenuItem.Visible = !bSBAContext;
			heftungBearbeitenToolStripMenuItem.Visible = !bSBAContext;
			wiedervorlageToolStripMenuItem.Visible = !bSBAContext;
			sendenAlsEMailToolStripMenuItem.Visible = !bSBAContext;
			tsmi_SendAsWorkflow.Visible = !bSBAContext;
			veröffentlichenToolStripMenuItem.Visible = !bSBAContext;
			toolStripSeparator1.Visible = !bSBAContext;
		}

	}
}
