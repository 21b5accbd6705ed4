/*
 * Archives a document's accounting index. It hands the index to the UADocIndex overload of
 * UpdateDocIndex to get an archive id, then copies the main booking row and, when present, its
 * split rows into SYS_BU_MAIN_ARC and SYS_BU_SPLIT_ARC under that id. When the base document is
 * still found in SYS_DMS_HEFT, it also writes the archive id back there and brings that document's
 * stored index and split rows in line with the given ones. UpdateDocIndex and
 * IsDokumentInErfassung both use the shared ODBC connection in conn and open it only when it is
 * not already open. Split rows are matched across the two indexes by BU_SLPIT_GUID, which is
 * filled in during the archive insert before the matching runs. GetLinkedDocuments separately
 * turns ChainedDocsChecker's chained-document list into LikedDocInfo entries.
 */
using System;
using System.Data.Odbc;
using System.Data;
using common_cs;
using SYS_BU_SPLITRow = Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow;
using Dralalio.UACommon;
using UAManagement;
using WELTADOR;
using Dralalio.UACommonUD;
using System.Linq;

namespace Dralalio.Common
{
	public partial class Archive : CapContext, SDKArchiveClient
	{
		/// <summary>
		/// Returns the documents chained to docUID as LikedDocInfo entries, or null when there are
		/// none or the lookup reports an error, so callers must check for null rather than for an
		/// empty array.
		/// </summary>
		internal static LikedDocInfo[] GetLinkedDocuments(string docUID, string connStr)
		{
			LikedDocInfo[] liedDocs = null;
			
			// The lookup is run with the German culture and a true flag, and reports failure
			// through errOccured instead of throwing.
			ChainedDocsChecker.CHAINED_DOC[] chainedDocs = 
				ChainedDocsChecker.GetChainedDocs(docUID, connStr, out bool errOccured, new System.Globalization.CultureInfo("de-DE"), true);

			// An error, a null result and an empty result are all collapsed into the null return
			// value.
			if(!errOccured && chainedDocs != null && chainedDocs.Length > 0)
			{
				// Each chained entry maps to one LikedDocInfo in the same order: id becomes DocUID
				// and name becomes DocCaption; no other field is carried over.
				liedDocs = chainedDocs.Select(doc => 
				{
					var  liedDoc = new LikedDocInfo();
					liedDoc.DocUID = doc.id;
					liedDoc.DocCaption = doc.name;
					return liedDoc;
				}).ToArray();
			}

			return liedDocs;
		}

		/// <summary>
		/// Archiviert den Index und legt einen neuen Eintrag in die SYS_BU_MAIN_ARC Tabelle an
		/// </summary>
		/// <param name="docIndex">UD Index</param>
		/// <returns>archiv id</returns>
		public string UpdateDocIndex(UDDocIndex docIndex)
		{
			string myOrginalID = docIndex.DocUID;
			// Collects split rows of the base document's index whose GUID is no longer in
			// docIndex; they are deleted only after the matching loop has finished, not while the
			// table is being enumerated. Only the branch where both indexes have splits fills it.
			System.Collections.Generic.List<SYS_BU_SPLITRow> removeSplit = new System.Collections.Generic.List<SYS_BU_SPLITRow>();
			// Rejected before anything is archived, because this id is needed later to find the
			// base document in SYS_SUCHTAB.
			if(string.IsNullOrEmpty(myOrginalID))
			{
				throw new Exception("Der Übergabeparameter docIndex enthält keinen gültigen Dokument-UID.");
			}
			
			// The cast makes the call resolve to the UADocIndex overload, which produces the
			// archive id; without it the call would pick this method again and recurse.
			string archivid = UpdateDocIndex(docIndex as UADocIndex);

			// A null id and an empty id lead to different exceptions: null yields the message
			// about a missing archive folder or missing rights, while empty yields the generic
			// error below.
			if(archivid == null)
				throw new Exception("Das Dokument enthält keinen Verweis auf einen Archivordner oder der angemeldete Benutzer besitzt unzureichende Rechte für den Vorgang.");
			if(string.IsNullOrEmpty(archivid))
			{
				throw new Exception("Es ist ein Unbekannter Fehler aufgetreten.");
			}


			// Opens the connection only when needed, so a connection the caller already opened is
			// reused as is.
			if(this.conn.State != ConnectionState.Open)
				conn.Open();
			
			// The columns are bound by position through ODBC "?" placeholders. There are 61
			// columns here and 61 parameters below, so adding, removing or reordering a column
			// means changing the parameter list in the same place.
			string sSql = @"insert into SYS_BU_MAIN_ARC                 
                    (HEFT_ID,
                    WKZ,
                    BRUTTO,
                    NETTO,
                    SH,
                    BELEGFELD1,
                    BELEGDATUM,
                    KONTO,
                    UST_ID,
                    FAELLIGKEIT,
                    SL_BU,
                    GKONTO,
                    BUTEXT,
                    KOST1,
                    KOST2,
                    KOSTMENGE,
                    BELEGFELD2,
                    MWST,
                    BELEGART,
                    SA,
                    BKZ,
                    EING_DATUM,
                    MW1,
                    MWST_BETRAG_1,
                    MW2,
                    MWST_BETRAG_2,
                    KST,
                    KTR,
                    ZKZ,
                    N_T,
                    SK_PERCENT,
                    SK_SKONTOABZUG,
                    SK_T,
                    RA,
                    BLZ,
                    BANKKONTO,
                    VERWENDUNGSZWECK,
                    SK_FRIST,
                    AUFTR_NR_,
                    KONTO_BEZ_,
                    GKONTO_BEZ_,
                    KOST_1_BEZ_,
                    KOST_2_BEZ_,
                    UKNR,
                    SYS_STRING_01,
                    SYS_STRING_02,
                    SYS_STRING_03,
                    SYS_STRING_04,
                    SYS_STRING_05,
                    SYS_STRING_06,
                    SYS_STRING_07,
                    SYS_STRING_08,
                    SYS_STRING_09,
                    SYS_STRING_10,
                    SYS_DATUM_01,
                    SYS_DATUM_02,
                    SYS_DATUM_03,
                    SYS_DATUM_04,
                    SYS_DATUM_05,
                    LEISTUNGSDATUM,
                    RG_ART
                    ) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

				try
				{
					using (OdbcCommand cmd = new OdbcCommand(sSql, this.conn))
					{
						// HEFT_ID of the archive row receives the new archive id, not the
						// document's own HEFT_ID; the split archive rows use the same key, which
						// ties them to this row.
						cmd.Parameters.AddWithValue("", archivid);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.WKZ);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BRUTTO);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.NETTO);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SH);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BELEGFELD1);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BELEGDATUM);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KONTO);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.UST_ID);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.FAELLIGKEIT);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SL_BU);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.GKONTO);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BUTEXT);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KOST1);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KOST2);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KOSTMENGE);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BELEGFELD2);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.MWST);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BELEGART);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SA);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BKZ);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.EING_DATUM);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.MW1);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.MWST_BETRAG_1);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.MW2);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.MWST_BETRAG_2);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KST);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KTR);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.ZKZ);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.N_T);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SK_PERCENT);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SK_SKONTOABZUG);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SK_T);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.RA);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BLZ);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.BANKKONTO);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.VERWENDUNGSZWECK);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SK_FRIST);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.AUFTR_NR_);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KONTO_BEZ_);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.GKONTO_BEZ_);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KOST_1_BEZ_);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KOST_2_BEZ_);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.UKNR);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_01);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_02);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_03);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_04);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_05);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_06);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_07);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_08);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_09);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_STRING_10);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_DATUM_01);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_DATUM_02);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_DATUM_03);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_DATUM_04);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.SYS_DATUM_05);
						cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.LEISTUNGSDATUM);
						// A negative RG_ART is stored as SQL NULL. For example, -1 writes NULL,
						// while 0 or 2 are written unchanged.
						if (docIndex.Sys_bu_MainRow.RG_ART < 0)
							cmd.Parameters.AddWithValue("", DBNull.Value);
						else
							cmd.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.RG_ART);
						// The main archive row is inserted before any split row, and the same
						// command object is then reused with new text and parameters for every
						// later statement.
						cmd.ExecuteNonQuery();

						// Split rows are archived only when the index reports splits. Otherwise
						// SYS_BU_SPLIT_ARC gets no rows for this archive id.
						if(docIndex.HasSplit)
						{
							// 35 columns with 35 positional parameters per row. The first
							// parameter is again the archive id, which links each split to the
							// main archive row.
							cmd.CommandText = @"insert into SYS_BU_SPLIT_ARC( 
HEFT_ID ,SL_BU ,GKONTO ,BUTEXT ,KOST1
,KOST2 ,KOSTMENGE ,BELEGFELD2 ,BRUTTO ,NETTO
,MWST ,BUCHFLAG ,SPLITNR ,KST ,KTR,GKONTO_BEZ_,KOST_1_BEZ_,KOST_2_BEZ_,UKNR
,SYS_STRING_01,SYS_STRING_02,SYS_STRING_03,SYS_STRING_04,SYS_STRING_05,SYS_STRING_06,SYS_STRING_07,SYS_STRING_08,SYS_STRING_09,SYS_STRING_10
,SYS_DATUM_01,SYS_DATUM_02,SYS_DATUM_03,SYS_DATUM_04,SYS_DATUM_05, BU_SLPIT_GUID)
values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
							foreach(SYS_BU_SPLITRow sp in docIndex.Sys_bu_SplitDataTable)
							{
								// The parameter collection still holds the previous statement's
								// values, so it is cleared before each row is bound.
								cmd.Parameters.Clear();
								cmd.Parameters.AddWithValue("", archivid);
								cmd.Parameters.AddWithValue("", sp.SL_BU);
								cmd.Parameters.AddWithValue("", sp.GKONTO);
								cmd.Parameters.AddWithValue("", sp.BUTEXT);
								cmd.Parameters.AddWithValue("", sp.KOST1);
								cmd.Parameters.AddWithValue("", sp.KOST2);
								cmd.Parameters.AddWithValue("", sp.KOSTMENGE);
								cmd.Parameters.AddWithValue("", sp.BELEGFELD2);
								cmd.Parameters.AddWithValue("", sp.BRUTTO);
								cmd.Parameters.AddWithValue("", sp.NETTO);
								cmd.Parameters.AddWithValue("", sp.MWST);
								cmd.Parameters.AddWithValue("", sp.BUCHFLAG);
								cmd.Parameters.AddWithValue("", sp.SPLITNR);
								cmd.Parameters.AddWithValue("", sp.KST);
								cmd.Parameters.AddWithValue("", sp.KTR);
								cmd.Parameters.AddWithValue("", sp.GKONTO_BEZ_);
								cmd.Parameters.AddWithValue("", sp.KOST_1_BEZ_);
								cmd.Parameters.AddWithValue("", sp.KOST_2_BEZ_);
								cmd.Parameters.AddWithValue("", sp.UKNR);

								// The optional string and date columns are checked with the typed
								// Is...Null methods first, because reading a DBNull cell through
								// the typed property throws. A null cell is passed on as
								// DBNull.Value.
								if(!sp.IsSYS_STRING_01Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_01);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_02Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_02);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_03Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_03);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_04Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_04);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_05Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_05);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_06Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_06);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_07Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_07);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_08Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_08);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_09Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_09);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_STRING_10Null())
									cmd.Parameters.AddWithValue("", sp.SYS_STRING_10);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);

								if(!sp.IsSYS_DATUM_01Null())
									cmd.Parameters.AddWithValue("", sp.SYS_DATUM_01);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);

								if(!sp.IsSYS_DATUM_02Null())
									cmd.Parameters.AddWithValue("", sp.SYS_DATUM_02);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_DATUM_03Null())
									cmd.Parameters.AddWithValue("", sp.SYS_DATUM_03);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_DATUM_04Null())
									cmd.Parameters.AddWithValue("", sp.SYS_DATUM_04);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);
								if(!sp.IsSYS_DATUM_05Null())
									cmd.Parameters.AddWithValue("", sp.SYS_DATUM_05);
								else
									cmd.Parameters.AddWithValue("", DBNull.Value);

								// A split without a GUID gets a new one: 32 uppercase hex digits
								// with no hyphens. It is written back into the source row, so the
								// archive row and the later matching against the base document's
								// splits use the same key.
								if(string.IsNullOrEmpty(sp.BU_SLPIT_GUID))
								{
									sp.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();
								}
								cmd.Parameters.AddWithValue("", sp.BU_SLPIT_GUID);
								cmd.ExecuteNonQuery();
							}
						}

						//Archiv-Dokument nach der Erfassung gleich richtig befüllen
						string sCurrentDokUID = "";
						// The base document is found through SYS_SUCHTAB: the row whose UID_THIS
						// is the original document id supplies UID_BASE.
						cmd.Parameters.Clear();
						cmd.CommandText = "select UID_BASE from SYS_SUCHTAB where UID_THIS =?";
						cmd.Parameters.AddWithValue("", myOrginalID);
						using(OdbcDataReader rdr = cmd.ExecuteReader())
						{
							// Only the first matching row is read. If there is none, the id stays
							// empty and is passed to the existence check unchanged.
							if(rdr.Read())
								sCurrentDokUID = rdr["UID_BASE"].ToString();
						}

						// The rest of the sync runs only when a SYS_DMS_HEFT row with this id
						// exists.
						bool bInErfassung = IsDokumentInErfassung(sCurrentDokUID);

						if(bInErfassung)
						{
							//aktualisiert auch die ArchivID des Dokuments
							cmd.Parameters.Clear();
							// The base document row in SYS_DMS_HEFT is pointed at the new archive
							// id.
							cmd.CommandText = "update SYS_DMS_HEFT set ARCHIVID = ? where ID = ?";
							cmd.Parameters.AddWithValue("", archivid);
							cmd.Parameters.AddWithValue("", sCurrentDokUID);
							cmd.ExecuteNonQuery();
						   
							// Loads the base document's current index so that the given values can
							// be merged into it and saved through SaveToDB.
							UDDocIndex ardocIndex = new UDDocIndex(this.SystemContext);
							ardocIndex.LoadFromDB(this.SystemContext,sCurrentDokUID);
							// Every index field of docIndex overwrites the value of the same key
							// in the loaded index. Keys that exist only in the loaded index are
							// kept.
							foreach(var field in docIndex.IndexFields)
							{
								ardocIndex.SetIndexField(field.Key, field.Value);
							}

							// Set after the field copy, so the new archive id wins even if
							// docIndex carries its own ArchivID field.
							ardocIndex.SetIndexField("ArchivID", archivid);

							// There are three split cases. The source has splits and the target
							// has none: copy them all. Both have splits: match by GUID, update or
							// add, then mark extras for removal. The source has none: delete all
							// the target's splits.
							if(docIndex.HasSplit)
							{
								if(!ardocIndex.HasSplit)
								{
									foreach(SYS_BU_SPLITRow split in docIndex.Sys_bu_SplitDataTable)
									{
										SYS_BU_SPLITRow newSplit = null;
										// A new row of the target table is created for each source
										// split. Scalar columns are copied directly, including the
										// GUID set during the archive insert.
										newSplit = ardocIndex.Sys_bu_SplitDataTable.NewSYS_BU_SPLITRow();
										newSplit.HEFT_ID = split.HEFT_ID;
										newSplit.SL_BU = split.SL_BU;
										newSplit.GKONTO = split.GKONTO;
										newSplit.BUTEXT = split.BUTEXT;
										newSplit.KOST1 = split.KOST1;
										newSplit.KOST2 = split.KOST2;
										newSplit.KOSTMENGE = split.KOSTMENGE;
										newSplit.BELEGFELD2 = split.BELEGFELD2;
										newSplit.BRUTTO = split.BRUTTO;
										newSplit.NETTO = split.NETTO;
										newSplit.MWST = split.MWST;
										newSplit.BUCHFLAG = split.BUCHFLAG;
										newSplit.SPLITNR = split.SPLITNR;
										newSplit.KST = split.KST;
										newSplit.KTR = split.KTR;
										newSplit.GKONTO_BEZ_ = split.GKONTO_BEZ_;
										newSplit.KOST_1_BEZ_ = split.KOST_1_BEZ_;
										newSplit.KOST_2_BEZ_ = split.KOST_2_BEZ_;
										newSplit.UKNR = split.UKNR;
										newSplit.BU_SLPIT_GUID = split.BU_SLPIT_GUID;
										// Optional strings are copied only when they are neither
										// null nor empty, so an empty source value leaves the new
										// row's default in place. Optional dates are copied when
										// they are not null.
										if(!split.IsSYS_STRING_01Null() && !string.IsNullOrEmpty(split.SYS_STRING_01))
											newSplit.SYS_STRING_01 = split.SYS_STRING_01;
										if(!split.IsSYS_STRING_02Null() && !string.IsNullOrEmpty(split.SYS_STRING_02))
											newSplit.SYS_STRING_02 = split.SYS_STRING_02;
										if(!split.IsSYS_STRING_03Null() && !string.IsNullOrEmpty(split.SYS_STRING_03))
											newSplit.SYS_STRING_03 = split.SYS_STRING_03;
										if(!split.IsSYS_STRING_04Null() && !string.IsNullOrEmpty(split.SYS_STRING_04))
											newSplit.SYS_STRING_04 = split.SYS_STRING_04;
										if(!split.IsSYS_STRING_05Null() && !string.IsNullOrEmpty(split.SYS_STRING_05))
											newSplit.SYS_STRING_05 = split.SYS_STRING_05;
										if(!split.IsSYS_STRING_06Null() && !string.IsNullOrEmpty(split.SYS_STRING_06))
											newSplit.SYS_STRING_06 = split.SYS_STRING_06;
										if(!split.IsSYS_STRING_07Null() && !string.IsNullOrEmpty(split.SYS_STRING_07))
											newSplit.SYS_STRING_07 = split.SYS_STRING_07;
										if(!split.IsSYS_STRING_08Null() && !string.IsNullOrEmpty(split.SYS_STRING_08))
											newSplit.SYS_STRING_08 = split.SYS_STRING_08;
										if(!split.IsSYS_STRING_09Null() && !string.IsNullOrEmpty(split.SYS_STRING_09))
											newSplit.SYS_STRING_09 = split.SYS_STRING_09;
										if(!split.IsSYS_STRING_10Null() && !string.IsNullOrEmpty(split.SYS_STRING_10))
											newSplit.SYS_STRING_10 = split.SYS_STRING_10;
										if(!split.IsSYS_DATUM_01Null())
											newSplit.SYS_DATUM_01 = split.SYS_DATUM_01;
										if(!split.IsSYS_DATUM_02Null())
											newSplit.SYS_DATUM_02 = split.SYS_DATUM_02;
										if(!split.IsSYS_DATUM_03Null())
											newSplit.SYS_DATUM_03 = split.SYS_DATUM_03;
										if(!split.IsSYS_DATUM_04Null())
											newSplit.SYS_DATUM_04 = split.SYS_DATUM_04;
										if(!split.IsSYS_DATUM_05Null())
											newSplit.SYS_DATUM_05 = split.SYS_DATUM_05;

										ardocIndex.Sys_bu_SplitDataTable.AddSYS_BU_SPLITRow(newSplit);
									}
								}
								else
								{
									// Pass one: each source split is matched by GUID. A match is
									// updated in place; otherwise a new row is filled and added at
									// the end of the pass.
									foreach(SYS_BU_SPLITRow spLRow in docIndex.Sys_bu_SplitDataTable)
									{
										// SingleOrDefault throws if the target holds more than one
										// row with this GUID, so GUIDs must be unique within a
										// document's splits.
										var exisitingSplit = ardocIndex.Sys_bu_SplitDataTable.SingleOrDefault(f => f.BU_SLPIT_GUID == spLRow.BU_SLPIT_GUID);
										bool bIsNew = false;
										if(exisitingSplit == null)
										{
											bIsNew = true;
											exisitingSplit = ardocIndex.Sys_bu_SplitDataTable.NewSYS_BU_SPLITRow();
										}

										exisitingSplit.HEFT_ID = spLRow.HEFT_ID;
										exisitingSplit.SL_BU = spLRow.SL_BU;
										exisitingSplit.GKONTO = spLRow.GKONTO;
										exisitingSplit.BUTEXT = spLRow.BUTEXT;
										exisitingSplit.KOST1 = spLRow.KOST1;
										exisitingSplit.KOST2 = spLRow.KOST2;
										exisitingSplit.KOSTMENGE = spLRow.KOSTMENGE;
										exisitingSplit.BELEGFELD2 = spLRow.BELEGFELD2;
										exisitingSplit.BRUTTO = spLRow.BRUTTO;
										exisitingSplit.NETTO = spLRow.NETTO;
										exisitingSplit.MWST = spLRow.MWST;
										exisitingSplit.BUCHFLAG = spLRow.BUCHFLAG;
										exisitingSplit.SPLITNR = spLRow.SPLITNR;
										exisitingSplit.KST = spLRow.KST;
										exisitingSplit.KTR = spLRow.KTR;
										exisitingSplit.GKONTO_BEZ_ = spLRow.GKONTO_BEZ_;
										exisitingSplit.KOST_1_BEZ_ = spLRow.KOST_1_BEZ_;
										exisitingSplit.KOST_2_BEZ_ = spLRow.KOST_2_BEZ_;
										exisitingSplit.UKNR = spLRow.UKNR;
										exisitingSplit.BU_SLPIT_GUID = spLRow.BU_SLPIT_GUID;
										// As in the copy branch, an empty or null optional string
										// in the source leaves the existing target value untouched
										// instead of clearing it; dates likewise keep their old
										// value when the source is null.
										if(!spLRow.IsSYS_STRING_01Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_01))
											exisitingSplit.SYS_STRING_01 = spLRow.SYS_STRING_01;
										if(!spLRow.IsSYS_STRING_02Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_02))
											exisitingSplit.SYS_STRING_02 = spLRow.SYS_STRING_02;
										if(!spLRow.IsSYS_STRING_03Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_03))
											exisitingSplit.SYS_STRING_03 = spLRow.SYS_STRING_03;
										if(!spLRow.IsSYS_STRING_04Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_04))
											exisitingSplit.SYS_STRING_04 = spLRow.SYS_STRING_04;
										if(!spLRow.IsSYS_STRING_05Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_05))
											exisitingSplit.SYS_STRING_05 = spLRow.SYS_STRING_05;
										if(!spLRow.IsSYS_STRING_06Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_06))
											exisitingSplit.SYS_STRING_06 = spLRow.SYS_STRING_06;
										if(!spLRow.IsSYS_STRING_07Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_07))
											exisitingSplit.SYS_STRING_07 = spLRow.SYS_STRING_07;
										if(!spLRow.IsSYS_STRING_08Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_08))
											exisitingSplit.SYS_STRING_08 = spLRow.SYS_STRING_08;
										if(!spLRow.IsSYS_STRING_09Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_09))
											exisitingSplit.SYS_STRING_09 = spLRow.SYS_STRING_09;
										if(!spLRow.IsSYS_STRING_10Null() && !string.IsNullOrEmpty(spLRow.SYS_STRING_10))
											exisitingSplit.SYS_STRING_10 = spLRow.SYS_STRING_10;
										if(!spLRow.IsSYS_DATUM_01Null())
											exisitingSplit.SYS_DATUM_01 = spLRow.SYS_DATUM_01;
										if(!spLRow.IsSYS_DATUM_02Null())
											exisitingSplit.SYS_DATUM_02 = spLRow.SYS_DATUM_02;
										if(!spLRow.IsSYS_DATUM_03Null())
											exisitingSplit.SYS_DATUM_03 = spLRow.SYS_DATUM_03;
										if(!spLRow.IsSYS_DATUM_04Null())
											exisitingSplit.SYS_DATUM_04 = spLRow.SYS_DATUM_04;
										if(!spLRow.IsSYS_DATUM_05Null())
											exisitingSplit.SYS_DATUM_05 = spLRow.SYS_DATUM_05;

										// Only rows created in this pass are added; matched rows
										// are already in the table.
										if(bIsNew)
											ardocIndex.Sys_bu_SplitDataTable.AddSYS_BU_SPLITRow(exisitingSplit);
									}

									// Pass two: target rows whose GUID has no counterpart in
									// docIndex are collected. This includes rows added just now,
									// which always match and so are never collected.
									foreach(SYS_BU_SPLITRow spLRow in ardocIndex.Sys_bu_SplitDataTable)
									{
										// Here too SingleOrDefault throws when docIndex holds the
										// same GUID more than once.
										var exisitingSplit = docIndex.Sys_bu_SplitDataTable.SingleOrDefault(f => f.BU_SLPIT_GUID == spLRow.BU_SLPIT_GUID);
										if(exisitingSplit == null)
										{
											removeSplit.Add(spLRow);
										}
									}
								}

							}
							else
							{
								// The source has no splits, so each split of the base document is
								// marked for deletion; SaveToDB then persists the removal.
								if (ardocIndex.HasSplit)
								{
									foreach(SYS_BU_SPLITRow split in ardocIndex.Sys_bu_SplitDataTable)
									{
										split.Delete();
									}
								}
							}

							// The collected rows are deleted from last to first, after both
							// matching passes, so no deletion happens while the table is being
							// enumerated.
							if(removeSplit.Count > 0)
							{
								for(int i = removeSplit.Count - 1; i >= 0; --i)
									removeSplit[i].Delete();
							}
						
							// Writes the merged index fields and the added, changed and deleted
							// split rows of the base document in one call.
							ardocIndex.SaveToDB(this.SystemContext);
						}
					}
				}
				catch(Exception)
				{
					// The exception is passed on unchanged, so callers see the original ODBC or
					// validation error and its stack.
					throw;
				}
			// Returns the archive id from the UADocIndex overload, the same value written as
			// HEFT_ID in the archive tables and as ARCHIVID on the base document.
			return archivid;
		}
		/// <summary>
		/// Prüft, ob das Dokument im Erfassungmodus existiert
		/// </summary>
		/// <param name="sCurrentDokUID">Dokument id</param>
		/// <returns>ja/nein</returns>
		private bool IsDokumentInErfassung(string sCurrentDokUID)
		{
			try
			{
				// Opens the shared connection on demand, as UpdateDocIndex does, so the check also
				// works when called first.
				if(this.conn.State != ConnectionState.Open)
					conn.Open();
				using (OdbcCommand cmd = new OdbcCommand(@"select * from SYS_DMS_HEFT 
                where ID =  ?", this.conn))
				{
					bool retval = false;
					cmd.Parameters.AddWithValue("", sCurrentDokUID);
					using(OdbcDataReader rdr = cmd.ExecuteReader())
					{
						// Read() returns false on an empty result, which becomes the return value,
						// so a missing document is reported as false rather than as an error.
						retval = rdr.Read();
					}
					return retval;
				}
			}
			catch(Exception)
			{
				// Errors from opening the connection or running the query propagate to
				// UpdateDocIndex unchanged.
				throw;
			}
		}
	}
}
