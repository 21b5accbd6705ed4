/*
 * Keeps an ordered in-memory list of order rows (BuWkInfoBase) for one document UID and moves them
 * between that list and the database through the BuWk helpers over ODBC. Rows are edited by index;
 * Load and SetRows replace the whole list, while Save and SaveAs write every row in it under the
 * document UID or another UID. The transfer and split methods open their own connection from the
 * context's connection string, so they need no caller-supplied connection. DB_CopyTo duplicates
 * the stored SYS_BU_WK rows in SQL alone and leaves the list untouched, whereas Save writes only
 * what is in memory, so rows must be loaded or set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Data;

using UAManagement;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Wawi;

using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.Common;


namespace Dralalio.UACommonDlg.Wawi
{
	public class WawiOrderCollection : IExtendedDocIndex
													, ITableDocIndex<UAManagement.Wawi.BuWkInfoBase>
													, IArchiveTransfer
													, IInfoData<UAManagement.Wawi.BuWkInfoBase[]>
	{
		#region Members

		/// <summary>
		/// Holds the UID given to the constructor; the persistence methods below read DocUID rather
		/// than this field.
		/// </summary>
		protected string _DocUID;

		/// <summary>
		/// Created in the constructor and never reassigned, so it is never null; its order is what
		/// the index-based row methods address.
		/// </summary>
		private List<UAManagement.Wawi.BuWkInfoBase>	_RowCollection;

		#endregion

		#region Constructor	

		/// <summary>
		/// Keeps the context because the transfer, split and copy methods take their connection
		/// string and GUID SQL from it.
		/// </summary>
		public WawiOrderCollection( UAManagement.Context.CBaseSystemContext baseSystemContext, string docUID ) : base( baseSystemContext, docUID )
		{
			_BaseSystemContext = baseSystemContext;
			_DocUID = docUID;
			_RowCollection = new List<UAManagement.Wawi.BuWkInfoBase>();
		}	
		
		#endregion

		/// <summary>
		/// Appends at the end without any check for duplicates.
		/// </summary>
		public void AddRow( UAManagement.Wawi.BuWkInfoBase row )
		{
			_RowCollection.Add( row );
		}
		
		public void ClearRows()
		{
			// Clearing is skipped when already empty; either way the list ends up empty.
			if ( _RowCollection.Count > 0  )
				_RowCollection.Clear();
		}

        /// <summary>
        /// Opens the connection only if it is not already open, then deletes the stored rows for
        /// DocUID and marks each returned id deleted; e.g. two ids returned means both are marked
        /// and the list is emptied, while no ids leaves the in-memory list as it was.
        /// </summary>
        public override bool Delete(OdbcConnection OdbcCon) {
            bool result = true;

            if(!(OdbcCon.State == ConnectionState.Open)) { OdbcCon.Open(); }

            StringArrayResult stringArrayResult = UAManagement.Wawi.BuWk.DeleteByDocUID(DocUID, OdbcCon);
            if (stringArrayResult.Result.Length > 0) {
                foreach (string ueid in stringArrayResult.Result) {
                    SysExtWe.MarkAsDeleted(ueid, OdbcCon);
                }

                ClearRows();
            }


            return result;
		}
		
		public void DeleteRow( int rowIdx )
		{
			// List.RemoveAt throws ArgumentOutOfRangeException when rowIdx is negative or not
			// below Count.
			_RowCollection.RemoveAt( rowIdx );
		}
		
		public void EditRow( UAManagement.Wawi.BuWkInfoBase row, int rowIdx )
		{
			// Remove-then-insert keeps the position: with three rows and rowIdx 1, removal leaves
			// two and the insert puts the new row back in second place. The index must be valid
			// for removal.
			_RowCollection.RemoveAt( rowIdx );
			_RowCollection.Insert( rowIdx, row	);
		}
		
		public UAManagement.Wawi.BuWkInfoBase[] GetInfoData()
		{
			// Returns the same kind of fresh copy as GetRows.
			return GetRows();
		}
		
		public UAManagement.Wawi.BuWkInfoBase GetRow( int rowIdx )
		{
			// ElementAt on a List throws ArgumentOutOfRangeException for an index outside the
			// list.
			return _RowCollection.ElementAt( rowIdx );
		}
		
		public UAManagement.Wawi.BuWkInfoBase[] GetRows()
		{
			// ToArray gives a new array, so reordering it does not affect the list, but the row
			// objects themselves are shared.
			return _RowCollection.ToArray();
		}
		
		public void InsertRow( UAManagement.Wawi.BuWkInfoBase row, int rowIdx )
		{
			// Insert accepts rowIdx equal to Count, which appends.
			_RowCollection.Insert( rowIdx, row );
		}
		
		public override bool Load( OdbcConnection OdbcCon )
		{
			// Emptied first, so if GetByDocIndex throws, the exception is swallowed, the list
			// stays empty and Load returns false.
			ClearRows();
			
			try
			{
                _RowCollection.AddRange(UAManagement.Wawi.BuWk.GetByDocIndex(DocUID, OdbcCon));
                _IsLoaded = true;
			}
			catch(Exception)
			{
				_IsLoaded = false;
			}
			
			return _IsLoaded;			
		}

		public override bool Save( OdbcConnection OdbcCon )
		{
			bool result	= true;
			
			// Every row is attempted even after a failure; one failed save makes the whole result
			// false, and an empty list returns true.
			foreach(UAManagement.Wawi.BuWkInfoBase row in _RowCollection)
			{
				if ( !UAManagement.Wawi.BuWk.Save( row, DocUID, OdbcCon ).Result )
					result = false;
			}
			
			return result;
		}

		/// <summary>
		/// Same loop as Save but keyed by sDocUID; neither the list nor DocUID is changed.
		/// </summary>
		public override bool SaveAs( OdbcConnection OdbcCon, string sDocUID )
		{
            bool result = true;

            foreach (UAManagement.Wawi.BuWkInfoBase row in _RowCollection)
            {
                if (!UAManagement.Wawi.BuWk.Save(row, sDocUID, OdbcCon).Result)
                    result = false;
            }

            return result;
        }

		public void SetInfoData( UAManagement.Wawi.BuWkInfoBase[] infoData )
		{
			SetRows(infoData);
		}
		
		/// <summary>
		/// The list is cleared before AddRange, so a null array throws ArgumentNullException and
		/// leaves the list empty.
		/// </summary>
		public void SetRows( UAManagement.Wawi.BuWkInfoBase[] rows )
		{
			ClearRows();
			_RowCollection.AddRange( rows );
		}

		/// <summary>
		/// Überträgt die Daten aus dem Archiv(Basis) in dieses OrderDoc(Nutzer)
		/// </summary>
		/// <param name="archiveDocUID"></param>
		/// <returns></returns>
		public bool TransferFromArchive( string archiveDocUID )
		{
			bool result = true;

			// The old rows are dropped before loading; LoadFromArc can set result to false through
			// the ref argument.
			ClearRows();

			using(OdbcConnection OdbcCon = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
			{
				OdbcCon.Open( );

                _RowCollection.AddRange(UAManagement.Wawi.BuWk.LoadFromArc(archiveDocUID, OdbcCon, ref result));
			}

			return result;	
		}
		
		/// <summary>
		/// Überträgt die aktuelle Daten des OrderDocs(Nutzer) in das Archiv (Basis)
		/// </summary>
		/// <returns></returns>
		public bool TransferToArchive( string archiveDocUID )
		{
			bool result = true;
			
			// Each row is written with both the current DocUID and the archive UID, and the loop
			// continues past failed rows.
			using(OdbcConnection OdbcCon = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
			{
				OdbcCon.Open( );
				
				foreach ( UAManagement.Wawi.BuWkInfoBase row in _RowCollection )
				{
					if (!UAManagement.Wawi.BuWk.SaveToArc( row, DocUID, archiveDocUID, OdbcCon ))
						result = false;
				}
			}
			return result;			
		}
		
		/// <summary>
		/// createdSplitInfos stays null when split creation fails or throws and becomes an empty
		/// array when it succeeds without splits; each converted split is stamped with sWF_ID and
		/// sKuerzel. Exceptions come back as a false BoolResult carrying the exception text.
		/// </summary>
		public BoolResult BuildSplits( int nMandNr, int nKanzlei, int BetriebNr, int nFibu, string sKuerzel, string sWF_ID, out	SplitInfo[] createdSplitInfos )
		{
			createdSplitInfos = null;
			
			List<SplitInfo> hlp = new List<SplitInfo>();
			try
			{
				using(OdbcConnection OdbcCon = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
				{
					OdbcCon.Open( );
				
					BoolResult retComp = null;
					SysBuSplitInfo[] splitInfos;
					retComp = UAManagement.Wawi.BuWk.CreateSplitEntries( nMandNr, nKanzlei, BetriebNr, nFibu, DocUID, OdbcCon, _RowCollection.ToArray(), out splitInfos );
					// The failing result from CreateSplitEntries is passed back unchanged, with no
					// split infos produced.
					if (!retComp.Result)
						return retComp;
					
					if ( (splitInfos != null ) && (splitInfos.Length > 0) )
					{
						foreach(SysBuSplitInfo inf in splitInfos)
						{
							SplitInfo info = Dralalio.Common.UDDocSplit.ConvertfromSysBuSplitInfo(inf);
							info.WF_ID = sWF_ID;
							info.KUERZEL = sKuerzel;
							hlp.Add(info);
						}
					}
					createdSplitInfos = hlp.ToArray();
				
					return new  BoolResult( true, string.Empty);	
				}
			}
			catch(Exception ex)
			{
				return new  BoolResult( false, ex.ToString());
			}
		}

        /// <summary>
        /// Counts the SYS_BU_WK rows whose RECH_HEFT_ID equals DocUID; zero returns true without
        /// inserting. Otherwise one insert-select copies every column, giving each copy a new
        /// ID_BU_WK and sNewUID (or DBNull when null) as RECH_HEFT_ID. Success means the affected
        /// count equals the counted rows: 5 counted and 5 inserted gives true, 4 gives false; any
        /// exception gives false.
        /// </summary>
        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID) {

            // The generator is SQL text spliced into the select list, so the database evaluates it
            // once per copied row.
            string sqlGenGuid = _BaseSystemContext.GetSqlGuidGenerator();
            int nRowCnt = 0;
            using(OdbcCommand cmdGetData = new OdbcCommand("select count(RECH_HEFT_ID) from SYS_BU_WK where RECH_HEFT_ID =?", conn)) {
                cmdGetData.Parameters.AddWithValue(string.Empty, DocUID);
                object oRes = cmdGetData.ExecuteScalar();
                // A scalar that does not parse as an int is treated as zero rows, which ends the
                // copy early with true.
                if (!int.TryParse(oRes.ToString(), out nRowCnt))
                    nRowCnt = 0;
            }
            if (nRowCnt == 0)
                return true;

            string sqlInsert = "insert into SYS_BU_WK (\r\n" + 
                          "ID_BU_WK\r\n" +
                          ",RECH_HEFT_ID\r\n" +
                          ",UID_SPLIT\r\n" +
                          ",UID_WK\r\n" +
                          ",ID_CSV2ORDER\r\n" +
                          ",EINLESE_DATUM\r\n" +
                          ",EINLESER\r\n" +
                          ",QUELLE\r\n" +
                          ",INT_ARTIKEL_NR\r\n" +
                          ",INT_ARTIKEL_BEZ\r\n" +
                          ",MENGE\r\n" +
                          ",MENGE_ART\r\n" +
                          ",NETTO_PREIS\r\n" +
                          ",BRUTTO_PREIS\r\n" +
                          ",MWST\r\n" +
                          ",EAN\r\n" +
                          ",PZN\r\n" +
                          ",EXT_ARTIKEL_NR\r\n" +
                          ",EXT_ARTIKEL_BEZ\r\n" +
                          ",IDENT1\r\n" +
                          ",IDENT2\r\n" +
                          ",IDENT3\r\n" +
                          ",IDENT4\r\n" +
                          ",IDENT5\r\n" +
                          ",IDENT6\r\n" +
                          ",IDENT7\r\n" +
                          ",IDENT8\r\n" +
                          ",IDENT9\r\n" +
                          ",BESTELL_DATUM\r\n" +
                          ",BESTELLER\r\n" +
                          ",ORIGIN\r\n" +
                          ",TIME_STAMP\r\n" +
                          ",STATE\r\n" +
                          ",LIEF_HEFT_ID\r\n" +
                          ",INT_LIEFERANT\r\n" +
                          ",EXT_LIEFERANT\r\n" +
                          ",MANDNR\r\n" +
                          ",KANZLEI\r\n" +
                          ",BETRIEBNR\r\n" +
                          ",FIBU\r\n" +
                          ",WE_DATUM\r\n" +
                          ",KORREKTUR_MENGE\r\n" +
                          ",MENGE_KORREKTUR_GRUND\r\n" +
                          ",KORREKTUR_BRUTTO_PREIS\r\n" +
                          ",PREIS_KORREKTUR_GRUND\r\n" +
                          ",MENGE_KORREKTUR_TYPE\r\n" +
                          ",PREIS_KORREKTUR_TYPE\r\n" +
                          ",PREIS_KORREKTUR_TEXT\r\n" +
                          ",MENGE_KORREKTUR_TEXT\r\n" +
                          ",KORREKTUR_NETTO_PREIS\r\n" +
                          ",KORREKTUR_MWST\r\n" +
                          ",WE_SCHEIN_NR\r\n" +
                          ",KORREKTUR_MENGE_ART\r\n" +
                          ",NETTO_PREIS_GESAMT\r\n" +
                          ",BRUTTO_PREIS_GESAMT\r\n" +
                          ",KORREKTUR_NETTO_PREIS_GESAMT\r\n" +
                          ",KORREKTUR_BRUTTO_PREIS_GESAMT\r\n" +
                          ",KONTENVORSCHLAG\r\n" +
                          "\r\n" +
                          ")\r\n" +
                          "  select " + sqlGenGuid + "\r\n" +
                          ",?\r\n" +
                          ",UID_SPLIT\r\n" +
                          ",UID_WK\r\n" +
                          ",ID_CSV2ORDER\r\n" +
                          ",EINLESE_DATUM\r\n" +
                          ",EINLESER\r\n" +
                          ",QUELLE\r\n" +
                          ",INT_ARTIKEL_NR\r\n" +
                          ",INT_ARTIKEL_BEZ\r\n" +
                          ",MENGE\r\n" +
                          ",MENGE_ART\r\n" +
                          ",NETTO_PREIS\r\n" +
                          ",BRUTTO_PREIS\r\n" +
                          ",MWST\r\n" +
                          ",EAN\r\n" +
                          ",PZN\r\n" +
                          ",EXT_ARTIKEL_NR\r\n" +
                          ",EXT_ARTIKEL_BEZ\r\n" +
                          ",IDENT1\r\n" +
                          ",IDENT2\r\n" +
                          ",IDENT3\r\n" +
                          ",IDENT4\r\n" +
                          ",IDENT5\r\n" +
                          ",IDENT6\r\n" +
                          ",IDENT7\r\n" +
                          ",IDENT8\r\n" +
                          ",IDENT9\r\n" +
                          ",BESTELL_DATUM\r\n" +
                          ",BESTELLER\r\n" +
                          ",ORIGIN\r\n" +
                          ",TIME_STAMP\r\n" +
                          ",STATE\r\n" +
                          ",LIEF_HEFT_ID\r\n" +
                          ",INT_LIEFERANT\r\n" +
                          ",EXT_LIEFERANT\r\n" +
                          ",MANDNR\r\n" +
                          ",KANZLEI\r\n" +
                          ",BETRIEBNR\r\n" +
                          ",FIBU\r\n" +
                          ",WE_DATUM\r\n" +
                          ",KORREKTUR_MENGE\r\n" +
                          ",MENGE_KORREKTUR_GRUND\r\n" +
                          ",KORREKTUR_BRUTTO_PREIS\r\n" +
                          ",PREIS_KORREKTUR_GRUND\r\n" +
                          ",MENGE_KORREKTUR_TYPE\r\n" +
                          ",PREIS_KORREKTUR_TYPE\r\n" +
                          ",PREIS_KORREKTUR_TEXT\r\n" +
                          ",MENGE_KORREKTUR_TEXT\r\n" +
                          ",KORREKTUR_NETTO_PREIS\r\n" +
                          ",KORREKTUR_MWST\r\n" +
                          ",WE_SCHEIN_NR\r\n" +
                          ",KORREKTUR_MENGE_ART\r\n" +
                          ",NETTO_PREIS_GESAMT\r\n" +
                          ",BRUTTO_PREIS_GESAMT\r\n" +
                          ",KORREKTUR_NETTO_PREIS_GESAMT\r\n" +
                          ",KORREKTUR_BRUTTO_PREIS_GESAMT\r\n" +
                          ",KONTENVORSCHLAG\r\n" +
                          "from SYS_BU_WK\r\n" +
                          "  where RECH_HEFT_ID = ?";
            bool bCreated = false;
            try {
                using(OdbcCommand cmdInsert = new OdbcCommand(sqlInsert, conn)) {
                    // ODBC parameters are positional: the first fills the ? in the select list
                    // with the new UID, the second the ? in the where clause with the source UID,
                    // so their order must follow the SQL.
                    cmdInsert.Parameters.AddWithValue(string.Empty, (object)sNewUID ?? DBNull.Value);
                    cmdInsert.Parameters.AddWithValue(string.Empty, DocUID);
                    bCreated = (cmdInsert.ExecuteNonQuery() == nRowCnt);
                }
            }catch(Exception ex) {
                string sErr = "Fehler in WawiOrderCollection.DB_CopyTo." + Environment.NewLine + ex.ToString();
                bCreated = false;
            }
            return bCreated;
        }
    }
}
