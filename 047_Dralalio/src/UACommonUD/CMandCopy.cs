/*
 * Copies the data of one Mandant, or for WAC with Kanzlei numbers one Kanzlei, onto another number
 * in the same database, and can separately copy or move its archive documents. DoCopy validates
 * both sides, then runs the table helpers in a fixed order over one shared OdbcCommand, each
 * helper clearing its parameters and replacing CommandText. It then imports the archive Regal and
 * calls CopyOrMove_Arc_Entries. When the target already exists and merging is allowed, the helpers
 * switch to variants that insert only what is missing. Failures surface as exceptions, which the
 * public entry points turn into BoolResult or IntResult errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using common_cs;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;
using UAManagement.Fibu;
using UAManagement.Wawi;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.Rules;



namespace Dralalio.UACommonUD
{
	/// <summary>
	/// All members are static, and the class keeps no state beyond the message templates and page
	/// size below, so every method gets its connection and command from the caller.
	/// </summary>
	public class CMandCopy
	{ 
		/// <summary>
		/// Format template: {0} takes a line break, {1} the error text and {2} the Regal id, so
		/// callers must pass them in that order.
		/// </summary>
		private static string ErrTargetRegal = "Ein Fehler ist beim Aufrufen des Ziel-Regals '{2}' aufgetreten. {0}{1}";
		/// <summary>
		/// {0} is the full Regal id, such as MANDANTEN:00000012.
		/// </summary>
		private static string ErrMsgMandRegalNoExist = "Das Archivregal '{0}' existiert nicht.";
		/// <summary>
		/// Page size for the paged copies of SYS_SUCHTAB in CopyOrMove_Arc_Entries. A folder with
		/// more than this many documents is copied in slices of 1000 rows instead of one statement.
		/// </summary>
		private static int nRowsProPage = 1000;
		/// <summary>
		/// Temporary pairing of a target row key (NR, and SA where read) with the proposal or
		/// keyword group id taken from the matching source row. ZUSATZ_UID holds that source id,
		/// and SA stays 0 when only NR is read.
		/// </summary>
		private class CMerkeVorschlagUid
		{
			public long NR { get; set; }
			public int SA { get; set; }
			public string ZUSATZ_UID { get; set; }

		}

        /// <summary>
        /// Kopiert Mandant
        /// </summary>
        public static BoolResult DoCopy(int nMandNrFrom, int nMandNrTo,
            FIBU FibuFrom, Boolean bToDatev,
            int nKanzleiNrFrom, int nKanzleiNrTo,
            OdbcConnection con, String sConnectionString,
			DBType dbType,
			Boolean bVerschieben, Boolean bRechteAbgleichen)
		{
			// Keeps the shorter signature. Merging into an existing target is refused, and the
			// archive documents are always copied or moved.
			return DoCopy(nMandNrFrom, nMandNrTo, FibuFrom, bToDatev, nKanzleiNrFrom, nKanzleiNrTo, con, sConnectionString, dbType, bVerschieben, bRechteAbgleichen, false, true);
		}


		/// <summary>
		/// Kopiert Mandant
		/// </summary>
		public static BoolResult DoCopy(int nMandNrFrom, int nMandNrTo,
        FIBU FibuFrom, Boolean bToDatev,
        int nKanzleiNrFrom, int nKanzleiNrTo,
        OdbcConnection con, String sConnectionString,
		DBType dbType,
		Boolean bVerschieben, Boolean bRechteAbgleichen, Boolean bAllowMergeModus, Boolean bDoArchiveAction)
		{
			// With bToDatev the target FIBU becomes UNKNOWN, so all target rows are written with
			// that value while source rows are still read with the source FIBU.
			int nFibuFrom = (int)FibuFrom;
			FIBU nFibuTo = FIBU.UNKNOWN;
			if (bToDatev == false) nFibuTo = FibuFrom;

			int nFibuTo_ = (int)nFibuTo;


			BoolResult functionReturnValue = new BoolResult();
			// isWAc is true only for WAC with at least one Kanzlei number set. For WAC the Kanzlei
			// is addressed through the Mandant number, which is why the non-Datev branch
			// overwrites both Kanzlei numbers below. Example: FibuFrom WAC, Mandant 5 to 7,
			// Kanzlei 1 to 1 becomes Kanzlei 5 to 7.
			Boolean isWAc = (FibuFrom == FIBU.WAC) && (nKanzleiNrFrom > 0 || nKanzleiNrTo > 0);
			if(bToDatev)
            {
				// Datev copies reject WAC with Kanzlei numbers before any other check runs,
				// returning the error directly instead of through the catch block.
				if(isWAc)
                {
					functionReturnValue.Result = false;
					functionReturnValue.Error = new CManageError("Unzulässige Parameterkombination: bToDatev = true, FibuFrom= FIBU.WAC, nKanzleiNrFrom >0 und/oder nKanzleiNrTo >0");
					return functionReturnValue;
				}
            }
            else
            {
				if (isWAc)
				{
					nKanzleiNrFrom = nMandNrFrom;
					nKanzleiNrTo = nMandNrTo;
				}
			}
			// Receives the target proposal UIDs that the three proposal helpers insert; the same
			// list instance is passed to each of them.
			var lSYS_KONTEN_VORSCHLAG_Id_toDelete = new List<String>();
			try
			{
               
				// Validation runs inside the try, so each failure becomes a BoolResult error
				// naming both sides. Mandant numbers must be positive and Kanzlei numbers
				// non-negative. The two Kanzlei numbers must be both zero or both positive, so 0
				// to 3 and 3 to 0 are rejected.
				if (nMandNrFrom <= 0 || nMandNrTo <= 0)
				{
					int nMin = Math.Min(nMandNrFrom, nMandNrTo);
					throw new Exception(String.Format("Unzulässiger Parameter MandNr: {0} ", nMin.ToString()));
				}
				if(nKanzleiNrFrom < 0 || nKanzleiNrTo < 0)
                {
					int nMin =  Math.Min(nKanzleiNrFrom, nKanzleiNrTo);
					throw new Exception(String.Format("Unzulässiger Parameter KanzleiNr: {0}", nMin.ToString()));
				}
				if(nKanzleiNrFrom > 0 && nKanzleiNrTo == 0 || (nKanzleiNrTo > 0 && nKanzleiNrFrom == 0))
                {
					throw new Exception(String.Format("Unzulässiger Parameter KanzleiNrFrom: {0} , KanzleinrTo: {1} ", nKanzleiNrFrom.ToString(), nKanzleiNrTo.ToString()));
				}
				// Source equal to target is refused only when both Mandant and Kanzlei match, so
				// the same Mandant number under another Kanzlei is a valid target.
				if (nMandNrFrom == nMandNrTo && nKanzleiNrFrom == nKanzleiNrTo)
				{
					string sErrMsg = String.Format("Die Quelle und das Ziel sind gleich: MandNr: {0}, KanzleiNr: {1}", nMandNrFrom.ToString(), nKanzleiNrFrom.ToString());
					if (isWAc) sErrMsg = String.Format("Die Quelle und das Ziel sind gleich: KanzleiNr: {0}", nKanzleiNrFrom.ToString());
					throw new Exception(sErrMsg);
				}

				Boolean bMergeModus = false;
				// The target lookup decides the mode. A result without error means the target
				// exists: that is an error unless bAllowMergeModus is set, in which case every
				// helper runs in merge mode. A null result means a fresh target. The lookup uses
				// the source FIBU value even when bToDatev changes the target FIBU.
				var mandantInfoTo = UAManagement.Fibu.Mandant.GetById(nMandNrTo, nKanzleiNrTo, nFibuFrom, con);
				if (mandantInfoTo != null && mandantInfoTo.Error == null)
				{
					if (!bAllowMergeModus)
					{
						string sErrMsg = String.Format("Das Kopieren auf existierenden Mandant (MandNr: {0}, KanzleiNr:{1}) ist unzulässig.", nMandNrTo.ToString(), nKanzleiNrTo.ToString());
						if (isWAc) sErrMsg = String.Format("Das Kopieren auf existierende Kanzlei (KanzleiNr:{0}) ist unzulässig.", nKanzleiNrTo.ToString());
						throw new Exception(sErrMsg);
					}
					bMergeModus = true;
				}
				else if (mandantInfoTo != null && mandantInfoTo.Error != null)
				{
					string sErrMsg = String.Format("Bei der Zielmandantenprüfung (MandNr: {0}, KanzleiNr:{3}) ist ein Fehler aufgetreten.{1}{2}", nMandNrTo.ToString(), Environment.NewLine, mandantInfoTo.Error.ErrorMsg, nKanzleiNrTo.ToString());
					if (isWAc) sErrMsg = String.Format("Bei der Zielkanzleiprüfung (KanzleiNr:{0}) ist ein Fehler aufgetreten.{1}{2}", nKanzleiNrTo.ToString(), Environment.NewLine, mandantInfoTo.Error.ErrorMsg);
					throw new Exception(sErrMsg);
				}

				// The source must exist and load without error. Its BESCHR is later written into
				// the DMS history text of the copied documents.
				var mandantInfoFrom = UAManagement.Fibu.Mandant.GetById(nMandNrFrom, nKanzleiNrFrom, nFibuFrom, con);
				if (mandantInfoFrom == null)
				{
					string sErrMsg = String.Format("Der Quell-Mandant (MandNr: {0}, KanzleiNr: {1}) existiert nicht.", nMandNrFrom.ToString(), nKanzleiNrFrom.ToString());
					if (isWAc) sErrMsg = String.Format("Der Quell-Kanzlei (KanzleiNr: {0}) existiert nicht.", nKanzleiNrFrom.ToString());
					throw new Exception(sErrMsg);
				}
				else if (mandantInfoFrom.Error != null)
				{
					string sErrMsg = String.Format("Bei der Mandantenprüfung (MandNr: {0}, KanzleiNr: {3}) ist ein Fehler aufgetreten.{1}{2}", nMandNrFrom, Environment.NewLine, mandantInfoFrom.Error.ErrorMsg, nKanzleiNrFrom);
					if (isWAc) sErrMsg = String.Format("Bei der Kanzleiprüfung (KanzleiNr: {0}) ist ein Fehler aufgetreten.{1}{2}", nKanzleiNrFrom, Environment.NewLine, mandantInfoFrom.Error.ErrorMsg);
					throw new Exception(sErrMsg);
				}
				// One command with a 600-second timeout is shared by every helper. Its initial
				// statement is not executed here, because each helper replaces CommandText and
				// clears Parameters first. No transaction is opened in this method, so rows
				// written by earlier steps stay in place when a later step throws.
				String sSql = "select * from EVENT_ART_DESCRIP";
				OdbcCommand command = new OdbcCommand(sSql, con);
				command.CommandTimeout = 600;

				//Buchungsarten
				CopySYS_MAND_PREF(nMandNrFrom, nMandNrTo, nKanzleiNrFrom, nKanzleiNrTo, command, bMergeModus);

				//SYS_KONTEN_VORSCHLAG
				CopySYS_KONTEN_VORSCHLAG_Rechnungsvariante(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, lSYS_KONTEN_VORSCHLAG_Id_toDelete, command, bMergeModus);
				//LIEFERANTEN.SYS_KONTENVORSCHLAG
				CopyLIEFERANTEN_SYS_KONTENVORSCHLAG(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, lSYS_KONTEN_VORSCHLAG_Id_toDelete, command, bMergeModus);
				//SYS_MASKEN SYS_KONTENVORSCHLAG
				CopySYS_MASKEN_SYS_KONTENVORSCHLAG_Regeln(nMandNrFrom, nMandNrTo, nKanzleiNrFrom, nKanzleiNrTo, FibuFrom, nFibuTo, sConnectionString, lSYS_KONTEN_VORSCHLAG_Id_toDelete, command);
				//KONTEN SYS_SCHLAGWOERTER 
				CopyKONTEN_SYS_SCHLAGWOERTER(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, con, command, bMergeModus);
				//SYS_KOSTENSTELLEN_460
				CopySYS_KOSTENSTELLEN_460_SYS_SCHLAGWOERTER(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, con, command, bMergeModus);

				//SYS_ZUGFERD_FIELD_SETTINGS
				//SYS_ZUGFERD_SETTINGS
				if (!bMergeModus)
				{
					// The steps guarded by !bMergeModus are skipped in merge mode, so an existing
					// target keeps its own ZUGFeRD settings, CSV profiles, MANDANTEN row, rights
					// and workflows.
					CopySYS_ZUGFERD_TableEntries(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, command);
				}

				//SYS_SYS_CSV2ORDER_PROFILES_MANDANT
				if (!bMergeModus) CopySYS_SYS_CSV2ORDER_PROFILES_TableEntries(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, con, command, bMergeModus);

				//Mandantendaten
				if (!bMergeModus)
				{
					CopyMANDANTEN(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, command, bMergeModus);
				}

				//MANDANTENRECHTE
				if (!bMergeModus)
				{
					CopyMANDANTENRECHTE(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, command);

					// This block runs after CopyMANDANTEN and looks the target up again; a null
					// result skips the SU grant. System parameter AutoAddNewMandantToSU (default
					// 0) set to 1 grants user SU the target. AutoKIFlagForNewMandantBySU set to 1
					// then enables the KI flag for SU, but only if that grant succeeded.
					var nResultAutoAdd = UAManagement.Context.CBaseContext.LoadSysPara("AutoAddNewMandantToSU", 0, con);
					if (nResultAutoAdd == 1)
					{
						var mandInfo = UAManagement.Fibu.Mandant.GetById(nMandNrTo, nKanzleiNrTo, nFibuTo_, con);
						if (mandInfo != null)
						{
							if (UAManagement.BoolResult.ToBool(User.AddMandant("SU", nMandNrTo, nKanzleiNrTo, nFibuTo_, con)))
							{
								var nKiFlag = UAManagement.Context.CBaseContext.LoadSysPara("AutoKIFlagForNewMandantBySU", 0, con);
								if (nKiFlag == 1)
								{
									UAManagement.Fibu.Mandant.SetKIEnabledForMandantBySUUser(nMandNrTo, nKanzleiNrTo, nFibuTo_, true, con);
								}
							}
						}

					}
				}

				//MAND_WF_Rechte
				//KI_Daten
				if (!bMergeModus)
				{
					CopyMAND_WF_Rechte(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, command);
				}
				// Runs in both modes. In merge mode it first deletes the target's tags, so the
				// source tags replace them.
				CopyKIData(nMandNrFrom, nMandNrTo, nFibuFrom, nFibuTo_, nKanzleiNrFrom, nKanzleiNrTo, dbType, command, bMergeModus);

				// Regal ids take the form '<archive>:<8-digit number>', using the Kanzlei number
				// when one is set. Example: Mandant 12 without Kanzlei gives MANDANTEN:00000012,
				// and Kanzlei 5 gives Kanzlei:00000005. Source and target use the same archive
				// key, because validation keeps both Kanzlei numbers either zero or positive
				// together.
				String sArcKey = nKanzleiNrFrom > 0 ? "Kanzlei" : "MANDANTEN";
				string sArcoFrom = nKanzleiNrFrom > 0 ? nKanzleiNrFrom.ToString("00000000") : nMandNrFrom.ToString("00000000");
				string sRegOldName = String.Format("{0}:{1}", sArcKey, sArcoFrom);

				string sArcoTo = nKanzleiNrTo > 0 ? nKanzleiNrTo.ToString("00000000") : nMandNrTo.ToString("00000000");
				string sRegNewName = String.Format("{0}:{1}", sArcKey, sArcoTo);

				// The archive must exist, because the Regal import below creates the new Regal
				// under it.
				var archiveInfo = UAManagement.Archiv.Archiv.GetById(sArcKey, con, false, false, false);
				if (archiveInfo == null) throw new Exception(String.Format("Das {1}archiv '{0}' existiert nicht.", sArcKey, (nKanzleiNrFrom > 0 ? "Kanzlei" : "Mandanten")));
				if (archiveInfo.Error != null)
				{
					throw new Exception(String.Format("Ein Fehler ist beim Aufrufen vom Archiv aufgetreten. {0}{1}", Environment.NewLine, archiveInfo.Error.ErrorMsg));
				}

				var srcRegInfo = UAManagement.Archiv.Regal.GetById(sRegOldName, con, true, true);
				if (srcRegInfo == null) throw new Exception(String.Format(ErrMsgMandRegalNoExist, sRegOldName));
				if (srcRegInfo.Error != null)
				{
					throw new Exception(String.Format(ErrTargetRegal, Environment.NewLine, srcRegInfo.Error.ErrorMsg, sRegOldName));
				}

				// Maps each upper-cased folder ONAME to its source folder id, so target folders
				// are paired with source folders without regard to case. Two source folders whose
				// names differ only in case make Add throw, which ends the copy with an error.
				var dicRegFromOrdIds = new Dictionary<String, String>();
				foreach (var srcOrdnerInfo in srcRegInfo.Ordner)
				{
					dicRegFromOrdIds.Add(srcOrdnerInfo.ONAME.ToUpper(), srcOrdnerInfo.Id);
				}

				// The new Regal description swaps the bracketed source number for the target
				// number, e.g. '[00000012]' becomes '[00000013]'. For a Kanzlei target the
				// description is just the padded number.
				string sNewName = srcRegInfo.Name.Replace(String.Format("[{0}]", sArcoFrom), string.Format("[{0}]", sArcoTo));
				if (nKanzleiNrTo > 0) sNewName = sArcoTo.ToString();
				// Merge mode: a missing target Regal is imported whole. An existing one only gets
				// the source folders whose names it lacks, and all folder failures are gathered so
				// they are reported together after the loop.
				if(bMergeModus)
                {
					var destRegInfo = UAManagement.Archiv.Regal.GetById(sRegNewName, con, true, true);
					if (destRegInfo == null)
					{
						// Path is cleared on the source RegalInfo before that same object is
						// imported as the target Regal. Any import error is then read back from
						// it.
						srcRegInfo.Path = string.Empty;
						if (!UAManagement.Archiv.Regal.Import(archiveInfo, srcRegInfo, sArcoTo, sNewName, con, dbType, nFibuTo, false, false))
						{
							throw new Exception(string.Format("Das Regal '{0}' konnte nicht kopiert werden. {1}{2}", sRegOldName, Environment.NewLine, srcRegInfo.Error.ErrorMsg));
						}

					}
					else if (destRegInfo != null && destRegInfo.Error == null)
					{
						var OrdnerCheckErrors = new System.Text.StringBuilder();
                        foreach ( var oiFrom in srcRegInfo.Ordner)
						{

							var oiTo = destRegInfo.Ordner.FirstOrDefault(f => f.ONAME.ToUpper() == oiFrom.ONAME.ToUpper());
							if(oiTo == null)
                            {
								// A missing folder is created under the existing target Regal with
								// the source folder's own ONAME. ImportOrdner writes the new name
								// and any analysis error onto oiFrom, so the message reads them
								// from there.
								if(!ImportOrdner(destRegInfo, oiFrom, oiFrom.ONAME, con, dbType, nFibuTo, false, false))
                                {
									OrdnerCheckErrors.AppendLine(string.Format(" {0} {1}", oiFrom.Id, oiFrom.Error.ErrorMsg));
								}
							}

						}
						if(!String.IsNullOrEmpty(OrdnerCheckErrors.ToString()))
                        {
							throw new Exception(string.Format("Es ist ein Problem beim Import von Archivordnern aufgetreten.{0}{1}", Environment.NewLine, OrdnerCheckErrors.ToString()));
						}
					}
					else if (destRegInfo != null && destRegInfo.Error != null)
					{
						throw new Exception(string.Format("Das Regal '{0}' konnte nicht initialisiert werden. {1}{2}", sRegNewName, Environment.NewLine, destRegInfo.Error.ErrorMsg));
					}
				} else
                {
					// Fresh target: the whole source Regal definition is created under sArcoTo
					// with description sNewName. ImportRegal first passes sArcoTo through
					// Regal.GetUniqueName.
					srcRegInfo.Path = string.Empty;
					if (!ImportRegal(archiveInfo, srcRegInfo, sArcoTo, sNewName, con, dbType, nFibuTo, false, false))
					{
						throw new Exception(string.Format("Das Regal '{0}' konnte nicht kopiert werden. {1}{2}", sRegOldName, Environment.NewLine, srcRegInfo.Error.ErrorMsg));
					}
				}



				//Dokumente im Archiv
				var regTargetInfo = UAManagement.Archiv.Regal.GetById(sRegNewName, con, true, true);
				// The target Regal is reloaded after the import so its folder list carries the ids
				// the folders were stored with; documents and rights are attached through those
				// ids.
				if (regTargetInfo == null) throw new Exception(String.Format(ErrMsgMandRegalNoExist, sRegNewName));
				if (regTargetInfo.Error != null)
				{
					throw new Exception(String.Format(ErrTargetRegal, Environment.NewLine, regTargetInfo.Error.ErrorMsg, sRegNewName));
				}

				// With bDoArchiveAction false, the target Regal and folders exist but no documents
				// are copied. DoMoveOrCopyMandArcDocs can do that step later.
				if (bDoArchiveAction)
				{
					CopyOrMove_Arc_Entries(dicRegFromOrdIds, regTargetInfo.Ordner, nMandNrTo, nKanzleiNrTo, nMandNrFrom, nKanzleiNrFrom, mandantInfoFrom.BESCHR, bVerschieben, dbType, command, bMergeModus, nFibuTo_, nFibuFrom);

				}

				// Target folders without a same-named source folder are skipped here.
				if (bRechteAbgleichen && dicRegFromOrdIds.Count > 0)
				{
					// For each paired folder, every group's rights on the source folder are
					// inserted for the target folder, except those of the group Administratoren.
					// Parameters bind the target folder id, the source folder id and the excluded
					// group name, in that order.
					foreach (var ayaId in regTargetInfo.Ordner)
					{
						if (!dicRegFromOrdIds.ContainsKey(ayaId.ONAME.ToUpper())) continue;
						command.Parameters.Clear();
						command.CommandText = @"
insert into GRUPPENRECHTE (NAME,ARO,SCHREIBEN,LESEN,LOESCHEN)
select NAME, ? ,SCHREIBEN,LESEN,LOESCHEN  from GRUPPENRECHTE where ARO = ? and not NAME = ? ";
						command.Parameters.AddWithValue("", ayaId.Id);
						command.Parameters.AddWithValue("", dicRegFromOrdIds[ayaId.ONAME.ToUpper()]);
						command.Parameters.AddWithValue("", "Administratoren");
						command.ExecuteNonQuery();
					}
				}

			}

			catch (Exception ex)
			{
				// Every failure, whether from validation or a helper, ends here. The message names
				// both sides, or only the Kanzlei numbers for WAC, and Result is set to false.
				String sError = String.Format("Fehler beim Kopieren von Mandanten (MandNr/KanzleiNr) {0}/{1} in {2}/{3} {4}{5}", nMandNrFrom.ToString(), nKanzleiNrFrom.ToString(), nMandNrTo.ToString(), nKanzleiNrTo.ToString(), Environment.NewLine, ex.Message);
				if (isWAc) sError = String.Format("Fehler beim Kopieren von Kanzlei: {0} in {1} {2}{3}", nKanzleiNrFrom.ToString(), nKanzleiNrTo.ToString(), Environment.NewLine, ex.Message);
				functionReturnValue.Error = new CManageError(sError);
				functionReturnValue.Result = false;
				return functionReturnValue;
			};
			functionReturnValue.Result = true;
			return functionReturnValue;

		}






		/// <summary>
		/// Copies the CSV2ORDER profile assignments of the source to the target. Each copied entry
		/// gets an id from MD5Std.ComputeMD5 over the source id followed by the 5-digit Mandant and
		/// Kanzlei numbers. Example: id X, Mandant 12, Kanzlei 0 hashes 'X0001200000'. The same
		/// source id and numbers always give the same input string, which the merge branch uses to
		/// find entries already copied.
		/// </summary>
		private static void CopySYS_SYS_CSV2ORDER_PROFILES_TableEntries(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo, int nKanzleiNrFrom, int nKanzleiNrTo, OdbcConnection con, OdbcCommand cmd, bool bMergeModus)
		{
			var aCSV2OrderProfilesMandInfo_from = new List<CSV2OrderProfilesMandantInfo>();

			// The connection is opened here if needed, because the profile helpers receive the
			// connection itself rather than the shared command.
			if (con.State != ConnectionState.Open)
			{
				con.Open();
			}
			aCSV2OrderProfilesMandInfo_from = CSV2OrderProfilesMandant.GetAllByMandant(nMandNrFrom, nKanzleiNrFrom, nFibuFrom, 0, con);

			if (aCSV2OrderProfilesMandInfo_from.Count > 0)
			{
				var aCSV2OrderProfilesMandInfo_to = new List<CSV2OrderProfilesMandantInfo>();
				// bMergeModusTmp decides whether source entries are added to the write list.
				// Without merge it is true. With merge it is true only when the target already has
				// entries; otherwise the list stays empty and nothing is written. DoCopy calls
				// this method only outside merge mode.
				var bMergeModusTmp = !bMergeModus;
				if (bMergeModus)
				{

					aCSV2OrderProfilesMandInfo_to = CSV2OrderProfilesMandant.GetAllByMandant(nMandNrTo, nKanzleiNrTo, nFibuTo, 0, con);
					bMergeModusTmp = aCSV2OrderProfilesMandInfo_to.Count > 0;
				}

				if (bMergeModusTmp)
				{

					foreach (var item in aCSV2OrderProfilesMandInfo_from)
					{
						var sMDSumMandId = MD5Std.ComputeMD5(String.Format("{0}{1}{2}", item.ID, nMandNrFrom.ToString("00000"), nKanzleiNrFrom.ToString("00000")));
						// An entry already present in the target under the derived id is dropped
						// from the write list and left as it is. A new entry is re-keyed onto the
						// target Mandant, Kanzlei and FIBU and appended; the objects of the source
						// list are changed in place.
						var mandieInfoFoundInTo = aCSV2OrderProfilesMandInfo_to.FirstOrDefault(f => f.ID == sMDSumMandId);
						if (mandieInfoFoundInTo != null)
						{
							aCSV2OrderProfilesMandInfo_to.Remove(mandieInfoFoundInTo);
						}else
						{
							item.ID = sMDSumMandId;
							item.MANDANTENNR = nMandNrTo;
							item.KANZLEI = nKanzleiNrTo;
							item.FIBU = nFibuTo;
							aCSV2OrderProfilesMandInfo_to.Add(item);
						}                        
					}
				}

				// Every entry left in the list is written, including target entries loaded in
				// merge mode that had no source counterpart.
				foreach (var item_ in aCSV2OrderProfilesMandInfo_to)
				{
					CSV2OrderProfilesMandant.WriteToDB(item_, con);
				}

			}
		}

		/// <summary>
		/// Creates a new Regal from an existing RegalInfo. GetUniqueName yields sCreatedName, the
		/// description becomes the Name, and SetID binds the info to archive ai. Analysis runs
		/// before Create; if it fails, its error is put on srcRegInfo and false is returned without
		/// creating anything. DoCopy passes the padded target number as sNewName and the
		/// description as sNewDecription.
		/// </summary>
		public static bool ImportRegal(ArchivInfo ai, RegalInfo srcRegInfo, string sNewName, string sNewDecription, OdbcConnection conn, DBType type, FIBU fibu, bool bCheckForFieldTypeMismatch = true, bool bCheckBasisregalNameConflict = true)
		{
			string sCreatedName;
			string sDescrip;
			Regal.GetUniqueName(ai.Id, sNewName, conn, out sDescrip, out sCreatedName);
			srcRegInfo.Name = sNewDecription;
			Regal.SetID(srcRegInfo, ai.Id, sCreatedName);
			var boolResult = Regal.AnalyseNewRegal(srcRegInfo, conn, type, bCheckForFieldTypeMismatch);
			if (!boolResult.Result)
			{
				srcRegInfo.Error = boolResult.Error;
				return false;
			}
			else
			{
				var b = Regal.Create(srcRegInfo, conn, type, fibu, bCheckForFieldTypeMismatch, bCheckBasisregalNameConflict);
				return b;
			}
		}

		/// <summary>
		/// Follows the same sequence as ImportRegal for one folder inside an existing Regal,
		/// addressed by the Regal's ANAME and RNAME. Here the folder Name comes from the sDescrip
		/// returned by GetUniqueName, not from the caller, and Create receives true as its fifth
		/// argument.
		/// </summary>
		public static bool ImportOrdner(RegalInfo ri, OrdnerInfo srcOrdnerInfo, string sNewName, OdbcConnection conn, DBType type, FIBU fibu, bool bCheckForFieldTypeMismatch, bool bCheckBasisregalNameConflict)
		{
			string sCreatedName;
			string sDescrip;
			Ordner.GetUniqueName(ri.ANAME, ri.RNAME, sNewName, conn, out sDescrip, out sCreatedName);
			srcOrdnerInfo.Name = sDescrip;
			Ordner.SetID(srcOrdnerInfo, ri.ANAME, ri.RNAME, sCreatedName);
			var boolResult = Ordner.AnalyseNewOrdner(srcOrdnerInfo, conn, type, bCheckForFieldTypeMismatch);
			if (!boolResult.Result)
			{
				srcOrdnerInfo.Error = boolResult.Error;
				return false;
			}
			else
			{
				var b = Ordner.Create(srcOrdnerInfo, conn, type, fibu, true, bCheckForFieldTypeMismatch, bCheckBasisregalNameConflict);
				return b;
			}
		}


		/// <summary>
		/// Copies both SYS_ZUGFERD settings tables row for row. The target Mandant, Kanzlei and
		/// FIBU are integers formatted into the SQL text as constant select columns, while the
		/// source keys are bound as parameters. BETRIEBNR is carried over unchanged, so rows for
		/// every Betrieb are copied.
		/// </summary>
		private static void CopySYS_ZUGFERD_TableEntries(int nMandFrom, int nMandTo, int nFibuFrom, int nFibuTo, int nKanzleiNrFrom, int nKanzleiNrTo, OdbcCommand cmd)
		{
			cmd.Parameters.Clear();
			cmd.CommandText = String.Format(@"
insert into SYS_ZUGFERD_FIELD_SETTINGS (MANDNR,KANZLEI,FIBU,BETRIEBNR,USE_GKONTO,USE_SL_BU,USE_KOST1,USE_KOST2)
SELECT {0},{1},{2},BETRIEBNR,USE_GKONTO,USE_SL_BU,USE_KOST1,USE_KOST2
  FROM SYS_ZUGFERD_FIELD_SETTINGS where MANDNR =? and KANZLEI=? and FIBU=?;
", nMandTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
			cmd.Parameters.AddWithValue("", nMandFrom);
			cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
			cmd.Parameters.AddWithValue("", nFibuFrom);
			cmd.ExecuteNonQuery();


			cmd.Parameters.Clear();
			cmd.CommandText = String.Format(@"
insert into SYS_ZUGFERD_SETTINGS (MANDNR,KANZLEI,FIBU,BETRIEBNR,STEUERART,STEUERKATEGORIE,MWST,SL_BU,GKONTO,KOST1,KOST2)

SELECT {0},{1},{2},BETRIEBNR,STEUERART,STEUERKATEGORIE,MWST,SL_BU,GKONTO,KOST1,KOST2
  FROM SYS_ZUGFERD_SETTINGS where MANDNR =? and KANZLEI=? and FIBU=?;
", nMandTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
			cmd.Parameters.AddWithValue("", nMandFrom);
			cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
			cmd.Parameters.AddWithValue("", nFibuFrom);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Counts the documents in the archive Regal of one Mandant or Kanzlei by summing, per
		/// folder, the SYS_SUCHTAB rows whose ARO is that folder's id. The Regal id follows
		/// DoCopy's rule: Kanzlei:&lt;8 digits&gt; when a Kanzlei number is set, otherwise
		/// MANDANTEN:&lt;8-digit Mandant&gt;.
		/// </summary>
		public static IntResult GetArcDocsCountByMandant(int nMandNr, int nKanzleiNr, FIBU fibu, OdbcConnection con)
		{

			// These checks run before the try, so a negative number reaches the caller as a thrown
			// exception rather than an IntResult error. Zero is accepted for both numbers.
			if (nMandNr < 0) throw new Exception(String.Format("Unzulässige Parameter nMandNr: {0}", nMandNr.ToString()));
			if (nKanzleiNr < 0) throw new Exception(String.Format("Unzulässige Parameter nKanzleiNr: {0}", nKanzleiNr.ToString()));
			// For WAC with a Kanzlei number, the Regal is looked up under the Mandant number
			// instead. Example: Mandant 5, Kanzlei 2, WAC counts Kanzlei:00000005.
			if (nKanzleiNr > 0 && fibu == FIBU.WAC)
			{
				nKanzleiNr = nMandNr;
			}


			try
			{
				String sArcKey = nKanzleiNr > 0 ? "Kanzlei" : "MANDANTEN";
				string sArcoFrom = nKanzleiNr > 0 ? nKanzleiNr.ToString("00000000") : nMandNr.ToString("00000000");
				string sRegOldName = String.Format("{0}:{1}", sArcKey, sArcoFrom);

				var srcRegInfo = UAManagement.Archiv.Regal.GetById(sRegOldName, con, true, true);
				if (srcRegInfo == null) throw new Exception(String.Format(ErrMsgMandRegalNoExist, sRegOldName));
				if (srcRegInfo.Error != null)
				{
					throw new Exception(String.Format(ErrTargetRegal, Environment.NewLine, srcRegInfo.Error.ErrorMsg, sRegOldName));
				}


				int nAnzDocs = 0;

				foreach (var orInfo in srcRegInfo.Ordner)
				{
					// One count query runs per folder. A null or non-numeric scalar adds nothing,
					// so a folder that cannot be counted counts as zero.
					using (var cmd = new OdbcCommand("select count(UID_THIS) ANZ from SYS_SUCHTAB where ARO = ?", con))
					{
						cmd.Parameters.AddWithValue("", orInfo.Id);
						var nAnz = cmd.ExecuteScalar();
						int numValue = 0;
						if ((null != nAnz) && (int.TryParse(nAnz.ToString(), out numValue)))
						{
							nAnzDocs += numValue;
						}
					}
				}


				return new IntResult() { Result = nAnzDocs };
			}
			catch (Exception exc)
			{
				// Lookup or counting errors are returned as an IntResult with only Error set.
				return new IntResult() { Error = new CManageError(String.Format("Beim Bestimmen von Dokumentenanzahl ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, exc.Message)) };
			}

		}



		/// <summary>
		/// Copies or moves only the archive documents between two Mandanten or Kanzleien whose
		/// Regale already exist; no other tables are touched. Unlike DoCopy, the target must
		/// already exist and merge mode is never used. The WAC remap of the Kanzlei numbers also
		/// happens before validation.
		/// </summary>
		public static BoolResult DoMoveOrCopyMandArcDocs(int nMandNrFrom, int nMandNrTo, FIBU FibuFrom,
		int nKanzleiNrFrom, int nKanzleiNrTo, OdbcConnection con, DBType dbType, Boolean bVerschieben)
		{


			int nFibuFrom = (int)FibuFrom;


			BoolResult functionReturnValue = new BoolResult();
			// For WAC with any Kanzlei number, both Kanzlei numbers are replaced by the Mandant
			// numbers. There is no check here that the Kanzlei numbers are both zero or both
			// positive; the archive key is chosen from the source Kanzlei number alone.
			Boolean isWAc = (FibuFrom == FIBU.WAC) && (nKanzleiNrFrom > 0 || nKanzleiNrTo > 0);
			if (isWAc)
			{
				nKanzleiNrFrom = nMandNrFrom;
				nKanzleiNrTo = nMandNrTo;
			}
		

            try
            {
				if (nMandNrFrom <= 0 || nMandNrTo <= 0)
				{
					int nMin = Math.Min(nMandNrFrom, nMandNrTo);
					throw new Exception(String.Format("Unzulässiger Parameter MandNr: {0}", nMin.ToString()));
				}
				if (nKanzleiNrFrom < 0 || nKanzleiNrTo < 0)
				{
					int nMin = Math.Min(nKanzleiNrFrom, nKanzleiNrTo);
					throw new Exception(String.Format("Unzulässiger Parameter KanzleiNr: {0}", nMin.ToString()));
				}

				if (nMandNrFrom == nMandNrTo && nKanzleiNrFrom == nKanzleiNrTo)
				{
					string sErrMsg = String.Format("Die Quelle und das Ziel sind gleich: MandNr: {0}, KanzleiNr: {1}", nMandNrFrom.ToString(), nKanzleiNrFrom.ToString());
					if (isWAc) sErrMsg = String.Format("Die Quelle und das Ziel sind gleich: KanzleiNr: {0}", nKanzleiNrFrom.ToString());
					throw new Exception(sErrMsg);
				}



				// Here the target must exist, and a null lookup is an error, unlike DoCopy where
				// null means a fresh target.
				var mandantInfoTo = UAManagement.Fibu.Mandant.GetById(nMandNrTo, nKanzleiNrTo, nFibuFrom, con);
				if (mandantInfoTo == null)
				{
					string sErrMsg = String.Format("Das Zielmandant (MandNr: {0},  KanzleiNr: {1}) existiert nicht. ", nMandNrTo.ToString(), nKanzleiNrTo.ToString());
					if (isWAc) sErrMsg = String.Format("Die Kanzlei (KanzleiNr: {0}) existiert nicht. ", nKanzleiNrTo.ToString());
					throw new Exception(sErrMsg);
				}
				if (mandantInfoTo.Error != null)
				{
					string sErrMsg = String.Format("Bei der Zielmandantenprüfung (MandNr: {0}, KanzleiNr:{3}) ist ein Fehler aufgetreten.{1}{2}", nMandNrTo.ToString(), Environment.NewLine, mandantInfoTo.Error.ErrorMsg, nKanzleiNrTo.ToString());
					if (isWAc) sErrMsg = String.Format("Bei der Zielkanzleiprüfung (KanzleiNr:{0}) ist ein Fehler aufgetreten.{1}{2}", nKanzleiNrTo.ToString(), Environment.NewLine, mandantInfoTo.Error.ErrorMsg);
					throw new Exception(sErrMsg);
				}


				var mandantInfoFrom = UAManagement.Fibu.Mandant.GetById(nMandNrFrom, nKanzleiNrFrom, nFibuFrom, con);
				if (mandantInfoFrom == null)
				{
					string sErrMsg = String.Format("Der Quell-Mandant (MandNr: {0}, KanzleiNr: {1}) existiert nicht.", nMandNrFrom.ToString(), nKanzleiNrFrom.ToString());
					if (isWAc) sErrMsg = String.Format("Der Quell-Kanzlei (KanzleiNr: {0}) existiert nicht.", nKanzleiNrFrom.ToString());
					throw new Exception(sErrMsg);
				}
				if (mandantInfoFrom.Error != null)
				{
					string sErrMsg = String.Format("Bei der Mandantenprüfung (MandNr: {0}, KanzleiNr: {3}) ist ein Fehler aufgetreten.{1}{2}", nMandNrFrom, Environment.NewLine, mandantInfoFrom.Error.ErrorMsg, nKanzleiNrFrom);
					if (isWAc) sErrMsg = String.Format("Bei der Kanzleiprüfung (KanzleiNr: {0}) ist ein Fehler aufgetreten.{1}{2}", nKanzleiNrFrom, Environment.NewLine, mandantInfoFrom.Error.ErrorMsg);
					throw new Exception(sErrMsg);
				}

				// This method owns its command, which the using block disposes, and gives it the
				// same 600-second timeout as DoCopy.
				using (var cmd = new OdbcCommand("", con))
				{

					cmd.CommandTimeout = 600;

					string sArcKey = nKanzleiNrFrom > 0 ? "Kanzlei" : "MANDANTEN";
					string sArcoFrom = nKanzleiNrFrom > 0 ? nKanzleiNrFrom.ToString("00000000") : nMandNrFrom.ToString("00000000");
					string sRegOldName = String.Format("{0}:{1}", sArcKey, sArcoFrom);

					string sArcoTo = nKanzleiNrTo > 0 ? nKanzleiNrTo.ToString("00000000") : nMandNrTo.ToString("00000000");
					string sRegTarget = String.Format("{0}:{1}", sArcKey, sArcoTo);



					var archiveInfo = UAManagement.Archiv.Archiv.GetById(sArcKey, con, false, false, false);
					if (archiveInfo == null)
					{
						string sErrMsg = String.Format("Das Mandantenarchiv '{0}' existiert nicht.", sArcKey);
						if (isWAc) sErrMsg = String.Format("Das Kanzleiarchiv '{0}' existiert nicht.", sArcKey);
						throw new Exception(sErrMsg);
					}
					if (archiveInfo.Error != null)
					{
						throw new Exception(String.Format("Ein Fehler ist beim Aufrufen vom Archiv aufgetreten. {0}{1}", Environment.NewLine, archiveInfo.Error.ErrorMsg));
					}

					var srcRegInfo = UAManagement.Archiv.Regal.GetById(sRegOldName, con, true, true);
					if (srcRegInfo == null) throw new Exception(String.Format(ErrMsgMandRegalNoExist, sRegOldName));
					if (srcRegInfo.Error != null)
					{
						throw new Exception(String.Format("Ein Fehler ist beim Aufrufen des kopierenden Regals '{2}' aufgetreten. {0}{1}", Environment.NewLine, srcRegInfo.Error.ErrorMsg, sRegOldName));
					}

					var dicRegFromOrdIds = new Dictionary<String, String>();
					foreach (var srcOrdnerInfo in srcRegInfo.Ordner)
					{
						dicRegFromOrdIds.Add(srcOrdnerInfo.ONAME.ToUpper(), srcOrdnerInfo.Id);
					}

					// Unlike DoCopy, the target Regal is not created here, so a missing one is an
					// error.
					var regTargetInfo = UAManagement.Archiv.Regal.GetById(sRegTarget, con, true, true);
					if (regTargetInfo == null) throw new Exception(String.Format(ErrMsgMandRegalNoExist, sRegTarget));
					if (regTargetInfo.Error != null)
					{
						throw new Exception(String.Format("Ein Fehler ist beim Aufrufen des kopierten Ziel-Regals '{2}' aufgetreten. {0}{1}", Environment.NewLine, regTargetInfo.Error.ErrorMsg, sRegTarget));
					}


					// Passing bMergeModus false selects the bulk copy path. Both FIBU arguments
					// get the source FIBU, so moved Wiedervorlage rows keep their FIBU.
					CopyOrMove_Arc_Entries(dicRegFromOrdIds, regTargetInfo.Ordner, nMandNrTo, nKanzleiNrTo, nMandNrFrom, nKanzleiNrFrom, mandantInfoFrom.BESCHR, bVerschieben, dbType, cmd, false, nFibuFrom, nFibuFrom);
				}

			}
			catch (Exception ex)
			{
				String sError = String.Format("Fehler beim Kopieren/Verschieben der Dokumenten im Archiv von MandNr/KanzleiNr: {0}/{1} in {2}/{3} {4}{5}", nMandNrFrom.ToString(), nKanzleiNrFrom.ToString(), nMandNrTo, nKanzleiNrTo.ToString(), Environment.NewLine, ex.Message);
				if (isWAc) sError = String.Format("Fehler beim Kopieren/Verschieben der Dokumenten im Archiv von Kanzlei: {0} in {1} {2}{3}", nKanzleiNrFrom.ToString(), nKanzleiNrTo.ToString(), Environment.NewLine, ex.Message);
				functionReturnValue.Error = new CManageError(sError);
				functionReturnValue.Result = false;
				return functionReturnValue;
			}
			functionReturnValue.Result = true;
			return functionReturnValue;

		}

		/// <summary>
		/// For each target folder whose upper-cased name has a source folder, either moves or
		/// copies its documents. Moving re-points rows from the source folder id to the target
		/// folder id. Copying writes new SYS_SUCHTAB rows plus their dependent rows, using seven
		/// fixed-name work tables that are created per folder and dropped in the finally block. All
		/// SQL goes through the caller's command.
		/// </summary>
		private static void CopyOrMove_Arc_Entries(Dictionary<string,String> dicRegFromOrdIds,
            OrdnerInfo[] OrdnerInfosTo,
            int nMandantNrTo, int nKanzleiNrTo,
            int nMandantNrFrom,int nKanzleiNrFrom,
			String sMandKanzBeschrFrom,
			Boolean bVerschieben, DBType dbType,
			OdbcCommand cmd, Boolean bMergeModus, int nFibuTo, int nFibuFrom)
		{



			// Work tables: one copy of SYS_SUCHTAB and one per dependent table, keyed by HEFT_ID,
			// ARCHIV_ID, RECH_HEFT_ID_ARC or LIEF_HEFT_ID. They are created with SELECT INTO or
			// CREATE TABLE ... SELECT, which fail if the table exists, so DropTempTable must
			// remove them after every folder.
			String sTmpTblTmqNme = "TMPMNDCPY";
			String sTmpTblMAIN_ARC = "MNDCP_MAINARC";
			String sTmpTblTmptblSPLIT_ARC = "MANDCP_SPLITARC";
			String sTmpTblARCHIV_FILE_LINKS = "MANDCP_ARCHIV_FILE_LINKS";
			String sTmpTblSYS_ZUGFERD_XMLS_ARC = "MANDCP_SYS_ZUGFERD_XMLS_ARC";
			String sTmpTblSYS_BU_WK_ARC = "MANDCP_SYS_BU_WK_ARC";
			String sTmpTblSYS_WARENEINGANG_ARC = "MANDCP_SYS_WARENEINGANG_ARC";

			
			// On SQL Server, a major version below 10 switches every hash expression to the
			// fn_varbintohexstr form. Example: productversion '9.00.5000.00' splits to '9', so
			// bUseHashBytes becomes false. A non-numeric major part keeps it true.
			var bUseHashBytes = true;

			if(dbType == DBType.SQLServer)
            {
				cmd.Parameters.Clear();
				cmd.CommandText = "SELECT SERVERPROPERTY('productversion')";
				var _version = cmd.ExecuteScalar().ToString().Split('.')[0];
				int _versionParse = 0;
				if (int.TryParse(_version, out _versionParse) && _versionParse < 10 ) bUseHashBytes = false;

			}



			// Builds the source part of the history text, e.g. 'dem Mandanten: 12 - [Name]', or
			// 'der Kanzlei: 5' when BESCHR is empty. Target is the unpadded target number, which
			// later salts every copied key.
			String sMandant_Info = !String.IsNullOrEmpty(sMandKanzBeschrFrom)?" - [" + sMandKanzBeschrFrom + "]":"";
			String sMandDesSrc = nKanzleiNrFrom > 0?  "der Kanzlei: " + nKanzleiNrFrom + sMandant_Info : "dem Mandanten: " + nMandantNrFrom + sMandant_Info;
			string Target = nKanzleiNrTo > 0 ? nKanzleiNrTo.ToString() : nMandantNrTo.ToString();



			foreach(var ola in OrdnerInfosTo)
            {
				if(dicRegFromOrdIds.ContainsKey(ola.ONAME.ToUpper()))
                {
					string sOrdIDFrom = dicRegFromOrdIds[ola.ONAME.ToUpper()];
					string sOrdIDto = ola.Id;
					// Move branch: rows are re-pointed rather than copied, so the source folder
					// ends up empty. First, each source row's DMS history gets the move note
					// appended, or the note alone if the history was null.
					if (bVerschieben)
					{
						string sDmsHistory = String.Format("Verschiebung von {0} am {1} um {2}.",sMandDesSrc, DateTime.Now.ToString("dd.MM.yyyy"), DateTime.Now.ToString("HH:mm"));

						cmd.Parameters.Clear();
						if (dbType == DBType.SQLServer)
						{
							cmd.CommandText = @"update SYS_DMS_PRUEF set DMS_HISTORY = ISNULL(convert(nvarchar(max), DMS_HISTORY) + '; ' + ? + ' ' , ?)
  where ARO = ?;";
							cmd.Parameters.AddWithValue("", sDmsHistory);
							cmd.Parameters.AddWithValue("", sDmsHistory);
							cmd.Parameters.AddWithValue("", sOrdIDFrom);
							cmd.ExecuteNonQuery();


							cmd.Parameters.Clear();
							cmd.CommandText = String.Format(@"select count(ARO) from SYS_DMS_PRUEF where ARO=?");
							cmd.Parameters.AddWithValue("", sOrdIDto);
							var oCount = cmd.ExecuteScalar();

							// This step runs when the target folder already has SYS_DMS_PRUEF
							// rows, or their count cannot be read. Rows with the same U_ID are
							// merged first by prefixing the target history to the source history.
							// Then the target's own rows get 'a' plus the day as ddMMyy appended
							// to both U_ID and ARO, so the moved rows can take over the original
							// keys.
							int nNrCount = -1;
							if(oCount == null  || !Int32.TryParse(oCount.ToString(), out nNrCount) || nNrCount > 0)
                            {
								cmd.Parameters.Clear();
								cmd.CommandText = String.Format(@"
update SYS_DMS_PRUEF set DMS_HISTORY = convert(nvarchar(max), T2.DMS_HISTORY) + '; '+ convert(nvarchar(max), SYS_DMS_PRUEF.DMS_HISTORY) 
from (select U_ID, ARO, DMS_HISTORY from SYS_DMS_PRUEF) as T2
where SYS_DMS_PRUEF.U_ID = T2.U_ID and t2.ARO = ? and SYS_DMS_PRUEF.ARO = ?");
								cmd.Parameters.AddWithValue("", sOrdIDto);
								cmd.Parameters.AddWithValue("", sOrdIDFrom);
								cmd.ExecuteNonQuery();

								string sSuffix = String.Format("a{0}", DateTime.Now.ToString("ddMMyy"));

								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("update SYS_DMS_PRUEF set U_ID = U_ID + '{0}', ARO = ARO + '{0}' where ARO = ? ", sSuffix);
								cmd.Parameters.AddWithValue("", sOrdIDto);
								cmd.ExecuteNonQuery();
							}
							



							// Source documents with no SYS_DMS_PRUEF row yet get one carrying the
							// move note. U_ID comes from UID_THIS, converted with NVARCHAR(32), or
							// with UPPER(SUBSTRING(...)) on older servers.
							cmd.Parameters.Clear();
							//Kopieren der DMS_Pruef-Eintraege
							if (bUseHashBytes)
							{
								cmd.CommandText = @"insert into SYS_DMS_PRUEF(ARO, U_ID, DMS_HISTORY) SELECT SYS_SUCHTAB.ARO,  
CONVERT(NVARCHAR(32), UID_THIS), ? from SYS_SUCHTAB
left join SYS_DMS_PRUEF on SYS_DMS_PRUEF.U_ID = UID_THIS and SYS_DMS_PRUEF.ARO = SYS_SUCHTAB.ARO
where SYS_SUCHTAB.ARO = ? and SYS_DMS_PRUEF.U_ID is null;";
							} else
								cmd.CommandText = @"insert into SYS_DMS_PRUEF(ARO, U_ID, DMS_HISTORY) SELECT SYS_SUCHTAB.ARO,  
UPPER(SUBSTRING(UID_THIS, 0, 32)), ? from SYS_SUCHTAB
left join SYS_DMS_PRUEF on SYS_DMS_PRUEF.U_ID = UID_THIS and SYS_DMS_PRUEF.ARO = SYS_SUCHTAB.ARO
where SYS_SUCHTAB.ARO = ? and SYS_DMS_PRUEF.U_ID is null;";

							cmd.Parameters.AddWithValue("", sDmsHistory);
							cmd.Parameters.AddWithValue("", sOrdIDFrom);
							cmd.ExecuteNonQuery();

							//Jetzt diejenige DMS_PRUEF-Eintrage, die keine Duplikate sind, verschieben

							cmd.Parameters.Clear();
							// Only after every source document has a DMS row are all of them
							// re-pointed to the target folder in one update.
							cmd.CommandText = @"update SYS_DMS_PRUEF set ARO = ? where  ARO = ? ;";
							cmd.Parameters.AddWithValue("", sOrdIDto);
							cmd.Parameters.AddWithValue("", sOrdIDFrom);
							cmd.ExecuteNonQuery();



						}
						else
						{

							// Other database types: the same history append uses IFNULL and
							// concat. The insert's left join matches SYS_DMS_PRUEF on U_ID alone
							// and stores MD5(UID_THIS). No step renames existing target rows
							// before the re-point.
							cmd.CommandText = @"update SYS_DMS_PRUEF set DMS_HISTORY = IFNULL(concat(DMS_HISTORY, '; ', ?, ' '), ?)
  where ARO = ?;";
							cmd.Parameters.AddWithValue("", sDmsHistory);
							cmd.Parameters.AddWithValue("", sDmsHistory);
							cmd.Parameters.AddWithValue("", sOrdIDFrom);
							cmd.ExecuteNonQuery();


							cmd.Parameters.Clear();
							cmd.CommandText = @"
insert into SYS_DMS_PRUEF (ARO,U_ID,DMS_HISTORY) SELECT SYS_SUCHTAB.ARO,  
MD5(UID_THIS), ? from SYS_SUCHTAB
left join SYS_DMS_PRUEF on SYS_DMS_PRUEF.U_ID = UID_THIS
where SYS_SUCHTAB.ARO = ? and SYS_DMS_PRUEF.U_ID is null;";
							cmd.Parameters.AddWithValue("", sDmsHistory);
							cmd.Parameters.AddWithValue("", sOrdIDFrom);
							cmd.ExecuteNonQuery();

							cmd.Parameters.Clear();
							cmd.CommandText = "update SYS_DMS_PRUEF set ARO = ? where  ARO = ? ;";
							cmd.Parameters.AddWithValue("", sOrdIDto);
							cmd.Parameters.AddWithValue("", sOrdIDFrom);
							cmd.ExecuteNonQuery();

						}

						// The remaining tables follow in this order: SYS_DOKUMENTE, the
						// Wiedervorlage tables, then SYS_SUCHTAB, whose ARO update moves the
						// documents into the target folder.
						cmd.Parameters.Clear();
						cmd.CommandText = String.Format(@"update SYS_DOKUMENTE set ARO = ? where ARO = ?");
						cmd.Parameters.AddWithValue("", sOrdIDto);
						cmd.Parameters.AddWithValue("", sOrdIDFrom);
						cmd.ExecuteNonQuery();

						cmd.Parameters.Clear();
						// Wiedervorlage rows match only BETRIEBNR 0, on both sides. The update
						// runs once for each paired folder; after the first pass no rows carry the
						// source keys any more, so later passes change nothing.
						int nBetriebNrTo = 0;
						int nBetriebNrFrom = 0;
						cmd.CommandText = @"update SYS_WIEDERVORLAGE set MANDANTNR=?, KANZLEI=?, BETRIEBNR=?, FIBU=? where MANDANTNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=?";
						cmd.Parameters.AddWithValue("", nMandantNrTo);
						cmd.Parameters.AddWithValue("", nKanzleiNrTo);
						cmd.Parameters.AddWithValue("", nBetriebNrTo);
						cmd.Parameters.AddWithValue("", nFibuTo);
						cmd.Parameters.AddWithValue("", nMandantNrFrom);
						cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
						cmd.Parameters.AddWithValue("", nBetriebNrFrom);
						cmd.Parameters.AddWithValue("", nFibuFrom);
						cmd.ExecuteNonQuery();

						// Parameters are not cleared here, so the eight values bound above are
						// reused unchanged for the archive table.
						cmd.CommandText = @"update SYS_WIEDERVORLAGE_ARC set MANDANTNR=?, KANZLEI=?, BETRIEBNR=?, FIBU=? where MANDANTNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=?";
						cmd.ExecuteNonQuery();

						cmd.Parameters.Clear();
						cmd.CommandText = "update SYS_SUCHTAB set ARO =? where ARO = ?";
						cmd.Parameters.AddWithValue("", sOrdIDto);
						cmd.Parameters.AddWithValue("", sOrdIDFrom);
						cmd.ExecuteNonQuery();
					}
					else
					{

						// Copy branch: the history text says 'Migration' in merge mode and
						// 'Kopiervorgang' otherwise.
						DateTime DtNow = DateTime.Now;
						string sDmsHistory = String.Format("{0} von {1} am {2} um {3}.",bMergeModus?"Migration":"Kopiervorgang", sMandDesSrc, DtNow.ToString("dd.MM.yyyy"), DtNow.ToString("HH:mm"));
						string  sNewidFun = dbType == DBType.SQLServer? "NEWID()": "UUID()";



						try
						{

							// Merge mode copies one document at a time. Each new document gets a
							// fresh random UID, records its source in UID_PARENT, and the source
							// document's CHILD_COUNT is increased.
							if (bMergeModus)
							{
								//Hier müssen UIDs einzeln verschoben werden
								var lFilesUIDs_To_move = new List<string>();
								cmd.Parameters.Clear();
								cmd.CommandText = "select UID_THIS from SYS_SUCHTAB where ARO = ?";
								cmd.Parameters.AddWithValue("", sOrdIDFrom);
								using (OdbcDataReader odr = cmd.ExecuteReader())
								{
									while (odr.Read())
									{
										lFilesUIDs_To_move.Add(odr["UID_THIS"].ToString());
									}
								}

								// bSecondDone marks that the work tables exist: the first document
								// creates them, and later ones append. It is set before the lookup
								// below, so a document skipped there still counts as having
								// created them.
								var bSecondDone = false;
								foreach (var uidThis in lFilesUIDs_To_move)
								{
									if(!bSecondDone)
                                    {
										cmd.Parameters.Clear();

										if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select  * into {0} from SYS_SUCHTAB where UID_THIS = ?;", sTmpTblTmqNme);
										else cmd.CommandText = String.Format("create table {0} select * from SYS_SUCHTAB where UID_THIS = ?;", sTmpTblTmqNme);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();
									}
                                    else
                                    {
										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer)
										{
											cmd.CommandText = String.Format(@"insert into {0} 
select SYS_SUCHTAB.*  from
SYS_SUCHTAB 
where UID_THIS =? ;", sTmpTblTmqNme);
										}
										else
										{
											cmd.CommandText = String.Format(@"insert into {0} 
(select SYS_SUCHTAB.*  from SYS_SUCHTAB 
where UID_THIS =?);", sTmpTblTmqNme);
										}

										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();
									}

									if (!bSecondDone)
									{
										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select * into {0} from SYS_BU_MAIN_ARC where SYS_BU_MAIN_ARC.HEFT_ID = ?;", sTmpTblMAIN_ARC);
										else cmd.CommandText = String.Format("create table {0} select * from SYS_BU_MAIN_ARC where SYS_BU_MAIN_ARC.HEFT_ID = ?;", sTmpTblMAIN_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();

										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select * into {0} from SYS_BU_SPLIT_ARC where SYS_BU_SPLIT_ARC.HEFT_ID = ?;", sTmpTblTmptblSPLIT_ARC);
										else cmd.CommandText = String.Format("create table {0} select * from SYS_BU_SPLIT_ARC where SYS_BU_SPLIT_ARC.HEFT_ID = ?;", sTmpTblTmptblSPLIT_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();

										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select * into {0} from ARCHIV_FILE_LINKS where ARCHIV_FILE_LINKS.ARCHIV_ID = ?;", sTmpTblARCHIV_FILE_LINKS);
										else cmd.CommandText = String.Format("create table {0} select * from ARCHIV_FILE_LINKS where ARCHIV_FILE_LINKS.ARCHIV_ID = ?;", sTmpTblARCHIV_FILE_LINKS);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();


										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select * into {0} from SYS_ZUGFERD_XMLS_ARC where SYS_ZUGFERD_XMLS_ARC.HEFT_ID = ?;", sTmpTblSYS_ZUGFERD_XMLS_ARC);
										else cmd.CommandText = String.Format("create table {0} select * from SYS_ZUGFERD_XMLS_ARC where SYS_ZUGFERD_XMLS_ARC.HEFT_ID = ?;", sTmpTblSYS_ZUGFERD_XMLS_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();


										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select * into {0} from SYS_BU_WK_ARC where SYS_BU_WK_ARC.RECH_HEFT_ID_ARC = ?;", sTmpTblSYS_BU_WK_ARC);
										else cmd.CommandText = String.Format("create table {0} select * from SYS_BU_WK_ARC where SYS_BU_WK_ARC.RECH_HEFT_ID_ARC = ?;", sTmpTblSYS_BU_WK_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();




										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select * into {0} from SYS_WARENEINGANG_ARC where SYS_WARENEINGANG_ARC.LIEF_HEFT_ID = ?;", sTmpTblSYS_WARENEINGANG_ARC);
										else cmd.CommandText = String.Format("create table {0} select * from SYS_WARENEINGANG_ARC where SYS_WARENEINGANG_ARC.LIEF_HEFT_ID = ?;", sTmpTblSYS_WARENEINGANG_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();
									}
									else
									{
										cmd.Parameters.Clear();

										cmd.CommandText = String.Format(@"insert into {0} select * from SYS_BU_MAIN_ARC where SYS_BU_MAIN_ARC.HEFT_ID = ?;", sTmpTblMAIN_ARC, sTmpTblTmqNme);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();


										cmd.Parameters.Clear();
										cmd.CommandText = String.Format(@"insert into {0} 
( HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, BRUTTO
, NETTO, MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR
, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10
, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, BU_SLPIT_GUID, WF_ID, KUERZEL, ERSTELLT, POS, LEISTUNGSDATUM
) select 
  HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, BRUTTO
, NETTO, MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR
, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10
, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, BU_SLPIT_GUID, WF_ID, KUERZEL, ERSTELLT, POS, LEISTUNGSDATUM
from  
SYS_BU_SPLIT_ARC where SYS_BU_SPLIT_ARC.HEFT_ID = ?", sTmpTblTmptblSPLIT_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();


										cmd.Parameters.Clear();
										cmd.CommandText = String.Format(@"insert  into {0} select * from ARCHIV_FILE_LINKS where ARCHIV_FILE_LINKS.ARCHIV_ID = ?;", sTmpTblARCHIV_FILE_LINKS);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();


										cmd.Parameters.Clear();
										cmd.CommandText = String.Format(@"insert into {0} select * from SYS_ZUGFERD_XMLS_ARC where SYS_ZUGFERD_XMLS_ARC.HEFT_ID = ?;", sTmpTblSYS_ZUGFERD_XMLS_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();


										cmd.Parameters.Clear();
										cmd.CommandText = String.Format(@"insert  into {0} select * from SYS_BU_WK_ARC where SYS_BU_WK_ARC.RECH_HEFT_ID_ARC = ?;", sTmpTblSYS_BU_WK_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();


										cmd.Parameters.Clear();
										cmd.CommandText = String.Format(@"insert  into {0} select * from SYS_WARENEINGANG_ARC where SYS_WARENEINGANG_ARC.LIEF_HEFT_ID = ?;", sTmpTblSYS_WARENEINGANG_ARC);
										cmd.Parameters.AddWithValue("", uidThis);
										cmd.ExecuteNonQuery();
									}

									bSecondDone = true;

									//Update/Insert in the tmp tables
									string UID_PARENT = "", UID_NEW = "", UID_BASE = "";
									cmd.Parameters.Clear();
									// Reads back the work-table row of the original UID. If the
									// document is no longer in SYS_SUCHTAB, the reader finds
									// nothing and the loop continues with the next UID.
									cmd.CommandText = String.Format("select * from {0} where UID_THIS = ?", sTmpTblTmqNme);
									cmd.Parameters.AddWithValue("", uidThis);
									using (OdbcDataReader odr = cmd.ExecuteReader())
									{
										if (odr.Read())
										{
											UID_PARENT = uidThis;
											UID_NEW = Guid.NewGuid().ToString("N").ToUpper();
											UID_BASE = odr["UID_BASE"].ToString();
										}
										else
										{
											//Wenn der Eintrag in der SYS_SUCHTAB nicht gefunden wurde - mach mit dem nächsten weiter
											continue;
										}
									}
									// Draws random uppercase 32-character GUIDs until one is not
									// yet used as UID_THIS in SYS_SUCHTAB, so the inserted row
									// cannot collide with an existing document.
									Boolean weiter = true;
									while (weiter)
									{
										cmd.Parameters.Clear();
										cmd.CommandText = "select * from SYS_SUCHTAB where UID_THIS = ?";
										cmd.Parameters.AddWithValue("", UID_NEW);
										using (OdbcDataReader odr = cmd.ExecuteReader())
										{
											if (odr.Read())
											{
												UID_NEW = Guid.NewGuid().ToString("N").ToUpper();
											}
											else weiter = false;
										}
									}

									// Rewrites the work-table row to become the new document: new
									// UID, UID_BASE kept from the source, UID_PARENT pointing at
									// the source, CHILD_COUNT 0, today's date and time, and the
									// target folder. Rows of earlier documents already carry new
									// UIDs, so the where clause on the original UID touches only
									// this one.
									var DateToday = DateTime.Now.ToString("yyyy-MM-dd");
									var TimeNow = DateTime.Now.ToString("HH:mm");
									cmd.Parameters.Clear();
									cmd.CommandText = String.Format(@"update {0} set UID_THIS = ?, UID_BASE=?, UID_PARENT = ? ,  CHILD_COUNT = 0, A_DATUM = ?,  A_ZEIT=?, ARO = ?  where UID_THIS = ?", sTmpTblTmqNme);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.Parameters.AddWithValue("", UID_BASE);
									cmd.Parameters.AddWithValue("", UID_PARENT);
									cmd.Parameters.AddWithValue("", DateToday);
									cmd.Parameters.AddWithValue("", TimeNow);
									cmd.Parameters.AddWithValue("", sOrdIDto);
									cmd.Parameters.AddWithValue("", uidThis);
									cmd.ExecuteNonQuery();

									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("insert into SYS_SUCHTAB select * from {0} where UID_THIS = ?", sTmpTblTmqNme);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.ExecuteNonQuery();


									// The source document records one more child per copy, so
									// copying it into merged targets twice raises its CHILD_COUNT
									// by two.
									cmd.Parameters.Clear();
									cmd.CommandText = "update SYS_SUCHTAB set CHILD_COUNT = CHILD_COUNT +1 where UID_THIS = ?";
									cmd.Parameters.AddWithValue("", uidThis);
									cmd.ExecuteNonQuery();





									// Each dependent table follows the same pattern: re-key the
									// work-table rows from the original UID to UID_NEW, then
									// insert only the rows with UID_NEW into the real table.
									// Earlier documents' rows already carry other new keys, so
									// they are not inserted twice.
									cmd.Parameters.Clear();
									cmd.CommandText = String.Format(@"update {0} set HEFT_ID=? where HEFT_ID = ?", sTmpTblMAIN_ARC);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.Parameters.AddWithValue("", uidThis);
									cmd.ExecuteNonQuery();

									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("insert into SYS_BU_MAIN_ARC select * from {0} where HEFT_ID = ?", sTmpTblMAIN_ARC);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.ExecuteNonQuery();

									// Split rows also get a new BU_SLPIT_GUID. One value is bound
									// for the whole update, so all split rows of this document
									// receive the same one. The insert names its columns rather
									// than using select *.
									cmd.Parameters.Clear();
									cmd.CommandText = String.Format(@"update {0} set HEFT_ID=? , BU_SLPIT_GUID = ? where HEFT_ID = ?", sTmpTblTmptblSPLIT_ARC);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N").ToUpper());
									cmd.Parameters.AddWithValue("", uidThis);
									cmd.ExecuteNonQuery();

									cmd.Parameters.Clear();
									cmd.CommandText = String.Format(@"insert into SYS_BU_SPLIT_ARC 
( HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, BRUTTO
, NETTO, MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR
, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10
, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, BU_SLPIT_GUID
) select 
  HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, BRUTTO
, NETTO, MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR
, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10
, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, BU_SLPIT_GUID
from  
{0} where {0}.HEFT_ID = ?", sTmpTblTmptblSPLIT_ARC);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.ExecuteNonQuery();


									// Rows of ARCHIV_FILE_LINKS, SYS_ZUGFERD_XMLS_ARC,
									// SYS_BU_WK_ARC and SYS_WARENEINGANG_ARC also get per-row ids
									// generated by NEWID() or UUID() in the SQL, in addition to
									// the new parent key.
									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("update {0} set ID = {1}, ARCHIV_ID = ?  where ARCHIV_ID = ?;", sTmpTblARCHIV_FILE_LINKS, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.Parameters.AddWithValue("", uidThis);
									cmd.ExecuteNonQuery();

									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("insert into ARCHIV_FILE_LINKS select * from {0} where ARCHIV_ID = ?;", sTmpTblARCHIV_FILE_LINKS);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.ExecuteNonQuery();



									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("update {0} set ID = {1}, HEFT_ID =? where HEFT_ID = ?;", sTmpTblSYS_ZUGFERD_XMLS_ARC, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.Parameters.AddWithValue("", uidThis);
									cmd.ExecuteNonQuery();

									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("insert into SYS_ZUGFERD_XMLS_ARC select * from {0} where HEFT_ID = ?;", sTmpTblSYS_ZUGFERD_XMLS_ARC);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.ExecuteNonQuery();


									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("update {0} set ID_BU_WK = {1}, RECH_HEFT_ID_ARC = ?  where RECH_HEFT_ID_ARC = ?;", sTmpTblSYS_BU_WK_ARC, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.Parameters.AddWithValue("", uidThis);
									cmd.ExecuteNonQuery();

									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("insert into SYS_BU_WK_ARC select * from {0} where RECH_HEFT_ID_ARC = ?;", sTmpTblSYS_BU_WK_ARC);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.ExecuteNonQuery();



									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("update {0} set ID = {1}, LIEF_HEFT_ID = ?  where LIEF_HEFT_ID = ?;", sTmpTblSYS_WARENEINGANG_ARC, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.Parameters.AddWithValue("", uidThis);
									cmd.ExecuteNonQuery();

									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("insert into SYS_WARENEINGANG_ARC select * from {0} where LIEF_HEFT_ID = ?;", sTmpTblSYS_WARENEINGANG_ARC);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.ExecuteNonQuery();


									





									// Each copied document gets its own DMS row in the target
									// folder with the history note.
									cmd.Parameters.Clear();
									cmd.CommandText = @"insert into SYS_DMS_PRUEF (ARO,U_ID,DMS_HISTORY) VALUES (?,?,?)";
									cmd.Parameters.AddWithValue("", sOrdIDto);
									cmd.Parameters.AddWithValue("", UID_NEW);
									cmd.Parameters.AddWithValue("", sDmsHistory);
									cmd.ExecuteNonQuery();

								}

							}
							else
							{
								// Bulk copy: each document key is rewritten from its old key and
								// Target, so rerunning into the same target yields the same keys
								// and the checks below skip documents already present. An empty
								// folder, or one whose count cannot be read, continues with the
								// next folder, and the finally block still drops the work tables.
								Boolean bNeedToProcessInSmallPortions = false;
								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("select count(UID_THIS) from SYS_SUCHTAB where ARO = ?");
								cmd.Parameters.AddWithValue("", sOrdIDFrom);
								var oCount = cmd.ExecuteScalar();
								int nNrCount = 0;
								int nPageNr = 0;
								if (oCount != null && !(oCount is DBNull) && Int32.TryParse(oCount.ToString(), out nNrCount))
								{
									if (nNrCount > 0)
									{
										// Number of 1000-row pages, rounded up. Example: 2500 rows
										// give 2 full pages and a remainder of 500, so 3 pages.
										// 1000 rows give exactly 1 page and take the
										// single-statement path.
										nPageNr = (nNrCount / nRowsProPage);
										var nRest = (nNrCount % nRowsProPage);
										if (nRest > 0) nPageNr++;

										bNeedToProcessInSmallPortions = nPageNr > 1;
									}
									else continue;

								}
								else continue;

								cmd.Parameters.Clear();

								if (bNeedToProcessInSmallPortions)
								{
									// SQL Server copies page 1 by ROW_NUMBER ordered by UID_THIS,
									// rows 1 to 1000. The other branch uses LIMIT offset,count:
									// 0,1000 for page 1, then 1000,1000, 2000,1000 and so on.
									if (dbType == DBType.SQLServer)
									{
										cmd.CommandText = String.Format(@"select SYS_SUCHTAB.* into {0} from
SYS_SUCHTAB inner join 
(
    select  ROW_NUMBER() over (ORDER BY UID_THIS) AS ROW_NUMBER_VAL , sst.UID_THIS
    from SYS_SUCHTAB as sst 
    where ARO = ?
) as tab1 
on SYS_SUCHTAB.UID_THIS = tab1.UID_THIS

where (ROW_NUMBER_VAL BETWEEN 1 AND {1});", sTmpTblTmqNme, nRowsProPage.ToString());
									}
									else
									{
										cmd.CommandText = String.Format(@"create table {0} 
(select * from SYS_SUCHTAB where 
ARO = ? 
order by UID_THIS 
limit 0 , {1});", sTmpTblTmqNme, nRowsProPage.ToString());
									}
									cmd.Parameters.AddWithValue("", sOrdIDFrom);
									cmd.ExecuteNonQuery();

									// nBeginn and nEnd start at the end of page 1, and each pass
									// moves them one page on before building the statement. Trace
									// for 3 pages on SQL Server: i=2 gives 1001 to 2000, and i=3
									// gives 2001 to 3000.
									var nBeginn = nRowsProPage;
									var nEnd = nRowsProPage;
									for (int i = 2; i <= nPageNr; i++)
									{
										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer)
										{
											nBeginn = (nEnd+1);
											nEnd += nRowsProPage;
											cmd.CommandText = String.Format(@"insert into {0} 
select SYS_SUCHTAB.*  from
SYS_SUCHTAB inner join 
(
    select  ROW_NUMBER() over (ORDER BY UID_THIS) AS ROW_NUMBER_VAL , sst.UID_THIS
    from SYS_SUCHTAB as sst 
    where ARO = ?
) as tab1 on SYS_SUCHTAB.UID_THIS = tab1.UID_THIS
where (ROW_NUMBER_VAL BETWEEN {1} AND {2});", sTmpTblTmqNme, nBeginn.ToString(), nEnd.ToString());
										}
										else
										{
											nBeginn = nEnd;
											nEnd += nRowsProPage;
											cmd.CommandText = String.Format(@"insert into {0} 
(select SYS_SUCHTAB.*  from SYS_SUCHTAB 
where ARO = ?
order by UID_THIS
limit {1}, {2});", sTmpTblTmqNme, nBeginn.ToString(), nRowsProPage);
										}


										
										cmd.Parameters.AddWithValue("", sOrdIDFrom);
										cmd.ExecuteNonQuery();
									}
								}
								else
								{
									if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select  * into {0} from SYS_SUCHTAB where ARO = ?;", sTmpTblTmqNme);
									else cmd.CommandText = String.Format("create table {0} select * from SYS_SUCHTAB where ARO = ?;", sTmpTblTmqNme);
									cmd.Parameters.AddWithValue("", sOrdIDFrom);
									cmd.ExecuteNonQuery();
								}


								// Dependent rows are gathered by joining on the work table's
								// UID_THIS while it still holds the original keys, so these joins
								// must run before UID_THIS is rewritten below.
								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select sbma.* into {0} from SYS_BU_MAIN_ARC sbma inner join {1} tt on(sbma.HEFT_ID = tt.UID_THIS);", sTmpTblMAIN_ARC, sTmpTblTmqNme);
								else cmd.CommandText = String.Format("create table {0} select sbma.* from SYS_BU_MAIN_ARC sbma inner join {1} tt on(sbma.HEFT_ID = tt.UID_THIS);", sTmpTblMAIN_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();

								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select sbsa.* into {0} from SYS_BU_SPLIT_ARC sbsa inner join {1} tt on(sbsa.HEFT_ID = tt.UID_THIS);", sTmpTblTmptblSPLIT_ARC, sTmpTblTmqNme);
								else cmd.CommandText = String.Format("create table {0} select sbsa.* from SYS_BU_SPLIT_ARC sbsa inner join {1} tt on(sbsa.HEFT_ID = tt.UID_THIS);", sTmpTblTmptblSPLIT_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();

								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select afl.* into {0} from ARCHIV_FILE_LINKS afl inner join {1} tt on(afl.ARCHIV_ID = tt.UID_THIS);", sTmpTblARCHIV_FILE_LINKS, sTmpTblTmqNme);
								else cmd.CommandText = String.Format("create table {0} select afl.* from ARCHIV_FILE_LINKS afl inner join {1} tt on(afl.ARCHIV_ID = tt.UID_THIS);", sTmpTblARCHIV_FILE_LINKS, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();



								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select szxa.* into {0} from SYS_ZUGFERD_XMLS_ARC szxa inner join {1} tt on(szxa.HEFT_ID = tt.UID_THIS);", sTmpTblSYS_ZUGFERD_XMLS_ARC, sTmpTblTmqNme);
								else cmd.CommandText = String.Format("create table {0} select szxa.* from SYS_ZUGFERD_XMLS_ARC szxa inner join {1} tt on(szxa.HEFT_ID = tt.UID_THIS);", sTmpTblSYS_ZUGFERD_XMLS_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();

								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select sbwa.* into {0} from SYS_BU_WK_ARC sbwa inner join {1} tt on(sbwa.RECH_HEFT_ID_ARC = tt.UID_THIS);", sTmpTblSYS_BU_WK_ARC, sTmpTblTmqNme);
								else cmd.CommandText = String.Format("create table {0} select sbwa.* from SYS_BU_WK_ARC sbwa inner join {1} tt on(sbwa.RECH_HEFT_ID_ARC = tt.UID_THIS);", sTmpTblSYS_BU_WK_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();



								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer) cmd.CommandText = String.Format("select swa.* into {0} from  SYS_WARENEINGANG_ARC swa inner join {1} tt on(swa.LIEF_HEFT_ID = tt.UID_THIS);", sTmpTblSYS_WARENEINGANG_ARC, sTmpTblTmqNme);
								else cmd.CommandText = String.Format("create table {0} select swa.* from SYS_WARENEINGANG_ARC swa inner join {1} tt on(swa.LIEF_HEFT_ID = tt.UID_THIS);", sTmpTblSYS_WARENEINGANG_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();



								// Key rewrite: every document key becomes the MD5 of the old key
								// followed by Target, as 32 hex characters. Example: key ABC for
								// target 12 becomes MD5('ABC12'). Older SQL Server builds convert
								// the hash with fn_varbintohexstr, drop its leading '0x' by taking
								// 32 characters from position 3, and upper-case the result.
								if (dbType == DBType.SQLServer)
								{
									if (bUseHashBytes) cmd.CommandText = String.Format("update {0} set HEFT_ID = CONVERT(NVARCHAR(32),HashBytes('MD5', HEFT_ID + '{1}'),2);", sTmpTblMAIN_ARC, Target);
									else cmd.CommandText = String.Format("update {0} set HEFT_ID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', HEFT_ID + '{1}')), 3, 32));", sTmpTblMAIN_ARC, Target);
								}
								else
								{
									cmd.CommandText = String.Format("update {0} set HEFT_ID = MD5(concat(HEFT_ID, '{1}'));", sTmpTblMAIN_ARC, Target);
								}
								cmd.ExecuteNonQuery();


								if (dbType == DBType.SQLServer)
								{
									// Split rows get the same key rewrite. BU_SLPIT_GUID is new
									// per row from NEWID() or UUID(); on older servers it is
									// instead hashed from HEFT_ID plus BU_SPLIT_ID.
									if (bUseHashBytes) cmd.CommandText = String.Format(@"update {0} set HEFT_ID = CONVERT(NVARCHAR(32),HashBytes('MD5', HEFT_ID + '{1}'),2), 
BU_SLPIT_GUID = {2};", sTmpTblTmptblSPLIT_ARC, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									else cmd.CommandText = String.Format(@"update {0} set HEFT_ID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', HEFT_ID + '{1}')), 3, 32)),
BU_SLPIT_GUID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5',  HEFT_ID + CONVERT(varchar(10), BU_SPLIT_ID))), 3, 32);", sTmpTblTmptblSPLIT_ARC, Target);
								}
								else
								{
									cmd.CommandText = String.Format("update {0} set HEFT_ID =MD5(concat(HEFT_ID, '{1}')), BU_SLPIT_GUID =  {2};", sTmpTblTmptblSPLIT_ARC, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
								}
								cmd.ExecuteNonQuery();


								// File links keep their link to the document through ARCHIV_ID,
								// rewritten like HEFT_ID. ID is new per row, or on older servers a
								// hash of the old ID and ARCHIV_ID.
								if (dbType == DBType.SQLServer)
								{
									if (bUseHashBytes) cmd.CommandText = String.Format(@"update {0} set ARCHIV_ID = CONVERT(NVARCHAR(32),HashBytes('MD5', ARCHIV_ID + '{1}'),2), 
ID = {2};", sTmpTblARCHIV_FILE_LINKS, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									else cmd.CommandText = String.Format(@"update {0} set ARCHIV_ID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', ARCHIV_ID + '{1}')), 3, 32)),
ID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5',  ID + ARCHIV_ID )), 3, 32);", sTmpTblARCHIV_FILE_LINKS, Target);
								}
								else
								{
									cmd.CommandText = String.Format("update {0} set ARCHIV_ID = MD5(concat(ARCHIV_ID, '{1}')), ID = {2};", sTmpTblARCHIV_FILE_LINKS, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
								}
								cmd.ExecuteNonQuery();


								if (dbType == DBType.SQLServer)
								{
									if (bUseHashBytes) cmd.CommandText = String.Format(@"update {0} set HEFT_ID = CONVERT(NVARCHAR(32),HashBytes('MD5', HEFT_ID + '{1}'),2), 
ID = {2};", sTmpTblSYS_ZUGFERD_XMLS_ARC, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									else cmd.CommandText = String.Format(@"update {0} set HEFT_ID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', HEFT_ID + '{1}')), 3, 32)),
ID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5',  ID + HEFT_ID )), 3, 32);", sTmpTblSYS_ZUGFERD_XMLS_ARC, Target);
								}
								else
								{
									cmd.CommandText = String.Format("update {0} set HEFT_ID = MD5(concat(HEFT_ID, '{1}')), ID = {2};", sTmpTblSYS_ZUGFERD_XMLS_ARC, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
								}
								cmd.ExecuteNonQuery();




								if (dbType == DBType.SQLServer)
								{
									if (bUseHashBytes) cmd.CommandText = String.Format(@"update {0} set RECH_HEFT_ID_ARC = CONVERT(NVARCHAR(32),HashBytes('MD5', RECH_HEFT_ID_ARC + '{1}'),2), 
ID_BU_WK = {2};", sTmpTblSYS_BU_WK_ARC, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									else cmd.CommandText = String.Format(@"update {0} set RECH_HEFT_ID_ARC = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', RECH_HEFT_ID_ARC + '{1}')), 3, 32)),
ID_BU_WK = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5',  ID_BU_WK + RECH_HEFT_ID_ARC )), 3, 32);", sTmpTblSYS_BU_WK_ARC, Target);
								}
								else
								{
									cmd.CommandText = String.Format("update {0} set RECH_HEFT_ID_ARC = MD5(concat(RECH_HEFT_ID_ARC, '{1}')), ID_BU_WK = {2};", sTmpTblSYS_BU_WK_ARC, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
								}
								cmd.ExecuteNonQuery();



								if (dbType == DBType.SQLServer)
								{
									if (bUseHashBytes) cmd.CommandText = String.Format(@"update {0} set LIEF_HEFT_ID = CONVERT(NVARCHAR(32),HashBytes('MD5', LIEF_HEFT_ID + '{1}'), 2), 
ID = {2};", sTmpTblSYS_WARENEINGANG_ARC, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
									else cmd.CommandText = String.Format(@"update {0} set LIEF_HEFT_ID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', LIEF_HEFT_ID + '{1}')), 3, 32)),
ID = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5',  ID + LIEF_HEFT_ID )), 3, 32);", sTmpTblSYS_WARENEINGANG_ARC, Target);
								}
								else
								{
									cmd.CommandText = String.Format("update {0} set LIEF_HEFT_ID = MD5(concat(LIEF_HEFT_ID, '{1}')), ID = {2};", sTmpTblSYS_WARENEINGANG_ARC, Target, dbType == DBType.SQLServer ? "NEWID()" : "UUID()");
								}
								cmd.ExecuteNonQuery();




								// The column is dropped only on SQL Server, and only after the
								// update above, because the older-server path reads BU_SPLIT_ID to
								// build BU_SLPIT_GUID. The later SQL Server insert copies this
								// work table with select *, while the other branch lists its
								// columns.
								if (dbType == DBType.SQLServer)
								{
									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("alter table {0} drop column BU_SPLIT_ID", sTmpTblTmptblSPLIT_ARC);
									cmd.ExecuteNonQuery();
								}

								// UID_THIS, UID_PARENT and UID_BASE are rewritten with the same
								// rule as HEFT_ID, so parent and base links among the copied
								// documents, and the dependent rows, still point at the matching
								// copies. Null or empty UID_PARENT values stay unchanged.
								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer)
								{
									if (bUseHashBytes) cmd.CommandText = String.Format("update {0} set UID_THIS = CONVERT(NVARCHAR(32),HashBytes('MD5', UID_THIS + '{1}'),2);", sTmpTblTmqNme, Target);
									else cmd.CommandText = String.Format("update {0} set UID_THIS = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', UID_THIS + '{1}')), 3, 32));", sTmpTblTmqNme, Target);
								}
								else
								{
									cmd.CommandText = String.Format("update {0} set UID_THIS = MD5(concat(UID_THIS, '{1}'));", sTmpTblTmqNme, Target);
								}
								cmd.ExecuteNonQuery();

								//UID_PARENT
								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer)
								{
									if (bUseHashBytes) cmd.CommandText = String.Format(@"update {0} set UID_PARENT = CONVERT(NVARCHAR(32),HashBytes('MD5', UID_PARENT + '{1}'),2)
where UID_PARENT is not null and UID_PARENT<>'';", sTmpTblTmqNme, Target);
									else cmd.CommandText = String.Format(@"update {0} set UID_PARENT = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', UID_PARENT + '{1}')), 3, 32))
where UID_PARENT is not null and UID_PARENT<>'';", sTmpTblTmqNme, Target);
								}
								else
								{
									cmd.CommandText = String.Format(@"update {0} set UID_PARENT = MD5(concat(UID_PARENT, '{1}'))
where UID_PARENT is not null and UID_PARENT<>'';", sTmpTblTmqNme, Target);
								}
								cmd.ExecuteNonQuery();


								cmd.Parameters.Clear();
								if (dbType == DBType.SQLServer)
								{
									if (bUseHashBytes) 
									{
										cmd.CommandText = String.Format(@"update {0} set UID_BASE = CONVERT(NVARCHAR(32),HashBytes('MD5', UID_BASE + '{1}'),2)
where UID_BASE is not null and UID_BASE<>'';", sTmpTblTmqNme, Target);
									}else
									{
										cmd.CommandText = String.Format(@"update {0} set UID_BASE = UPPER(SUBSTRING(master.dbo.fn_varbintohexstr(HashBytes('MD5', UID_BASE + '{1}')), 3, 32))
where UID_PARENT is not null and UID_PARENT<>'';", sTmpTblTmqNme, Target);
									}
								}
								else
								{
									cmd.CommandText = String.Format(@"update {0} set UID_BASE = MD5(concat(UID_BASE, '{1}'))
where UID_BASE is not null and UID_BASE<>'';", sTmpTblTmqNme, Target);
								}
								cmd.ExecuteNonQuery();


								// All copied documents are placed in the target folder.
								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("update {0} set ARO = ?", sTmpTblTmqNme);
								cmd.Parameters.AddWithValue("", sOrdIDto);
								cmd.ExecuteNonQuery();


								// A document whose rewritten UID already exists in SYS_SUCHTAB was
								// copied before. Its split rows are removed first, while the work
								// table still lists it, and then the document itself is removed
								// from the work table.
								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("delete from {0} where HEFT_ID in (select {1}.UID_THIS  from {1} left join SYS_SUCHTAB sst on(sst.UID_THIS = {1}.UID_THIS )\r\nwhere sst.UID_THIS is not null)", sTmpTblTmptblSPLIT_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();

								cmd.Parameters.Clear();
								cmd.CommandText = String.Format(@"delete from {0} where {0}.UID_THIS in
(select * from (select {0}.UID_THIS from {0} left join SYS_SUCHTAB sst on(sst.UID_THIS = {0}.UID_THIS )
where sst.UID_THIS is not null) as TMPDEL
)", sTmpTblTmqNme);
								cmd.ExecuteNonQuery();


								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("delete from {0} where ARCHIV_ID in (select {1}.UID_THIS  from {1} left join SYS_SUCHTAB sst on(sst.UID_THIS = {1}.UID_THIS )\r\nwhere sst.UID_THIS is not null)", sTmpTblARCHIV_FILE_LINKS, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();


								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("delete from {0} where HEFT_ID in (select {1}.UID_THIS  from {1} left join SYS_SUCHTAB sst on(sst.UID_THIS = {1}.UID_THIS )\r\nwhere sst.UID_THIS is not null)", sTmpTblSYS_ZUGFERD_XMLS_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();


								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("delete from {0} where RECH_HEFT_ID_ARC in (select {1}.UID_THIS  from {1} left join SYS_SUCHTAB sst on(sst.UID_THIS = {1}.UID_THIS )\r\nwhere sst.UID_THIS is not null)", sTmpTblSYS_BU_WK_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();

								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("delete from {0} where LIEF_HEFT_ID in (select {1}.UID_THIS  from {1} left join SYS_SUCHTAB sst on(sst.UID_THIS = {1}.UID_THIS )\r\nwhere sst.UID_THIS is not null)", sTmpTblSYS_WARENEINGANG_ARC, sTmpTblTmqNme);
								cmd.ExecuteNonQuery();



								// Recounts after duplicates were removed. If nothing is left, the
								// folder is done and the finally block drops the work tables.
								cmd.Parameters.Clear();
								//Hier checken, wie viele einträge in der Temp-Tabelle vorhanden sind.
								cmd.CommandText = String.Format("select count(UID_THIS) from {0}", sTmpTblTmqNme);
								oCount = cmd.ExecuteScalar();
								nNrCount = 0;
								nPageNr = 0;
								bNeedToProcessInSmallPortions = false;
								if (oCount != null && !(oCount is DBNull) && Int32.TryParse(oCount.ToString(), out nNrCount))
								{
									if (nNrCount > 0)
									{

										nPageNr = (nNrCount / nRowsProPage);
										var nRest = (nNrCount % nRowsProPage);
										if (nRest > 0) nPageNr++;

										bNeedToProcessInSmallPortions = nPageNr > 1;
									}
									else continue;

								}
								else continue;




								cmd.Parameters.Clear();
								if (bNeedToProcessInSmallPortions)
								{
									// Insert pages start from row 1 here: SQL Server inserts rows
									// 1 to 1000, then 1001 to 2000, and so on, while the other
									// branch uses offsets 0, 1000, 2000.
									var nBeginn = 0;
									var nEnd = 0;
									for (int i = 1; i <= nPageNr; i++)
									{
										cmd.Parameters.Clear();
										if (dbType == DBType.SQLServer)
										{
											nBeginn = (nEnd + 1);
											nEnd += nRowsProPage;

											cmd.CommandText = String.Format(@"insert into SYS_SUCHTAB 
select {0}.*  from
{0} inner join 
(
    select  ROW_NUMBER() over (ORDER BY UID_THIS) AS ROW_NUMBER_VAL , sst.UID_THIS
    from {0} as sst    
) as tab1 
on {0}.UID_THIS = tab1.UID_THIS
where (ROW_NUMBER_VAL BETWEEN {1} AND {2});", sTmpTblTmqNme, nBeginn.ToString(), nEnd.ToString());
										}
										else
										{
											nBeginn = nEnd;
											nEnd += nRowsProPage;
											cmd.CommandText = String.Format(@"insert into SYS_SUCHTAB 
(select {0}.*  from {0} order by UID_THIS limit {1},{2});", sTmpTblTmqNme, nBeginn.ToString(), nRowsProPage);
										}
										cmd.ExecuteNonQuery();
									}
								}else
								{
									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("insert into SYS_SUCHTAB select {0}.* from {0}", sTmpTblTmqNme);
									cmd.ExecuteNonQuery();
								}

								
								
								
								// Dependent rows are inserted only when their rewritten key is not
								// already in the real table, so a rerun does not insert them
								// again. Split rows are inserted without that check.
								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("insert into SYS_BU_MAIN_ARC select {0}.* from {0} \r\nleft join SYS_BU_MAIN_ARC sbma on (sbma.HEFT_ID = {0}.HEFT_ID)\r\nwhere sbma.HEFT_ID is null", sTmpTblMAIN_ARC);
								cmd.ExecuteNonQuery();

								if (dbType == DBType.SQLServer)
								{
									cmd.Parameters.Clear();
									cmd.CommandText = String.Format("insert into SYS_BU_SPLIT_ARC select * from {0}", sTmpTblTmptblSPLIT_ARC);
									cmd.ExecuteNonQuery();
								}
								else
								{
									cmd.Parameters.Clear();
									cmd.CommandText = String.Format(@"insert into SYS_BU_SPLIT_ARC (
HEFT_ID,SL_BU,GKONTO,BUTEXT,KOST1,KOST2,KOSTMENGE,BELEGFELD2
,BRUTTO,NETTO,MWST,BUCHFLAG,SPLITNR,KST,KTR,GKONTO_BEZ_,KOST_1_BEZ_,KOST_2_BEZ_, UKNR
, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10
, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05)
select
 HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2
, BRUTTO, NETTO, MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR
, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10
, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05 
from {0} sbsa", sTmpTblTmptblSPLIT_ARC);
									cmd.ExecuteNonQuery();
								}
								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("insert into ARCHIV_FILE_LINKS select {0}.* from {0} \r\nleft join ARCHIV_FILE_LINKS afl on (afl.ARCHIV_ID = {0}.ARCHIV_ID)\r\nwhere afl.ARCHIV_ID is null", sTmpTblARCHIV_FILE_LINKS);
								cmd.ExecuteNonQuery();

								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("insert into SYS_ZUGFERD_XMLS_ARC select {0}.* from {0} \r\nleft join SYS_ZUGFERD_XMLS_ARC szxa on (szxa.HEFT_ID = {0}.HEFT_ID)\r\nwhere szxa.HEFT_ID is null", sTmpTblSYS_ZUGFERD_XMLS_ARC);
								cmd.ExecuteNonQuery();

								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("insert into SYS_BU_WK_ARC select {0}.* from {0} \r\nleft join SYS_BU_WK_ARC sbwa on (sbwa.RECH_HEFT_ID_ARC = {0}.RECH_HEFT_ID_ARC)\r\nwhere sbwa.RECH_HEFT_ID_ARC is null", sTmpTblSYS_BU_WK_ARC);
								cmd.ExecuteNonQuery();

								cmd.Parameters.Clear();
								cmd.CommandText = String.Format("insert into SYS_WARENEINGANG_ARC select {0}.* from {0} \r\nleft join SYS_WARENEINGANG_ARC swa on (swa.LIEF_HEFT_ID = {0}.LIEF_HEFT_ID)\r\nwhere swa.LIEF_HEFT_ID is null", sTmpTblSYS_WARENEINGANG_ARC);
								cmd.ExecuteNonQuery();

								// Every copied document gets a DMS row in the target folder
								// carrying the copy note.
								cmd.Parameters.Clear();
								cmd.CommandText = String.Format(@"insert into SYS_DMS_PRUEF (ARO,U_ID,DMS_HISTORY) SELECT ARO, UID_THIS, ? from {0}", sTmpTblTmqNme);
								cmd.Parameters.AddWithValue("", sDmsHistory);
								cmd.ExecuteNonQuery();
							}


						}
						catch (Exception exc)
						{
							throw exc;
						}
						finally
						{
							// Runs for every paired folder, including after continue or an
							// exception, so the work tables are gone before the next folder
							// creates them again.
							DropTempTable(dbType, cmd, sTmpTblTmqNme);
							DropTempTable(dbType, cmd, sTmpTblMAIN_ARC);
							DropTempTable(dbType, cmd, sTmpTblTmptblSPLIT_ARC);
							DropTempTable(dbType, cmd, sTmpTblARCHIV_FILE_LINKS);
							DropTempTable(dbType, cmd, sTmpTblSYS_ZUGFERD_XMLS_ARC);
							DropTempTable(dbType, cmd, sTmpTblSYS_BU_WK_ARC);
							DropTempTable(dbType, cmd, sTmpTblSYS_WARENEINGANG_ARC);
						}
					
					}
				}
			}
		}

		/// <summary>
		/// Drops a work table only if it exists, so it can be called for tables that were never
		/// created. SQL Server checks sysobjects for a user table (xtype 'U') of that name; other
		/// types use DROP TABLE IF EXISTS. The name is formatted into the SQL text.
		/// </summary>
		private static void DropTempTable(DBType dbType, OdbcCommand cmd, String sTmpTableName)
		{
			cmd.Parameters.Clear();
			if (dbType == DBType.SQLServer)
			{
				cmd.CommandText = String.Format(@"if exists (select * from sysobjects where name='{0}' and xtype='U') exec('drop table {0}')",sTmpTableName);
			}
			else
			{
				cmd.CommandText = String.Format(@"drop table if exists {0}", sTmpTableName);
			}
			cmd.ExecuteNonQuery();

		}



		/// <summary>
		/// Copies SYS_MAND_PREF entries to the target Mandant and Kanzlei. In merge mode only
		/// SCHLUESSEL values the target lacks are inserted, so existing target values are kept;
		/// otherwise every source row is copied.
		/// </summary>
		private static void CopySYS_MAND_PREF(int nMandNrFrom, int nMandNrTo, int nKanzleiNrFrom, int nKanzleiNrTo, OdbcCommand cmd, Boolean bMergeModus)
		{
			if(bMergeModus)
            {

				cmd.Parameters.Clear();
				var sSql = String.Format(@"
insert into SYS_MAND_PREF (MANDANT,SCHLUESSEL,WERT,KANZLEI,XML_SETTINGS)
SELECT {0}, SCHLUESSEL, WERT,{1},XML_SETTINGS
FROM SYS_MAND_PREF 
where MANDANT = ? and KANZLEI = ? and SCHLUESSEL not in(select SCHLUESSEL from SYS_MAND_PREF where MANDANT=? and KANZLEI = ?);

", nMandNrTo.ToString(), nKanzleiNrTo.ToString());
				cmd.CommandText = sSql;
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				var nResult = cmd.ExecuteNonQuery();


			}
			else
            {
				cmd.Parameters.Clear();
				var sSql = String.Format(@"
insert into SYS_MAND_PREF (MANDANT,SCHLUESSEL,WERT,KANZLEI,XML_SETTINGS)
SELECT {0}, SCHLUESSEL, WERT,{1},XML_SETTINGS
FROM SYS_MAND_PREF where MANDANT = ? and KANZLEI = ?;

", nMandNrTo.ToString(), nKanzleiNrTo.ToString());
				cmd.CommandText = sSql;
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				var nResult = cmd.ExecuteNonQuery();
			}

		}

		/// <summary>
		/// Copies the five invoice proposal variants. For each variant i from 1 to 5, GetFibuUID
		/// builds the source and target UIDs from Mandant, FIBU, Kanzlei and i, and the source
		/// UID's rows are inserted under the target UID.
		/// </summary>
		private static void CopySYS_KONTEN_VORSCHLAG_Rechnungsvariante(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo
			, int nKanzleiNrFrom, int nKanzleiNrTo
			, List<String> lSYS_KONTEN_VORSCHLAG_Id_toDelete, OdbcCommand cmd, Boolean bMergeModus)
		{


			for (int i = 1; i <= 5; i++)
			{
				String sUIDFrom = Sys_Konten_Vorschlag.GetFibuUID(nMandNrFrom, nFibuFrom, nKanzleiNrFrom, 0, 0, i);
				String sUIDTo = Sys_Konten_Vorschlag.GetFibuUID(nMandNrTo, nFibuTo, nKanzleiNrTo, 0, 0, i);
				cmd.Parameters.Clear();
				// In merge mode the insert is skipped when the target UID already has rows. A
				// target UID is added to the shared list only when exactly one row was inserted.
				if(bMergeModus)
                {
					cmd.CommandText = string.Format(@"insert into SYS_KONTEN_VORSCHLAG (UID, KONTO, BU, KOST1, KOST2, BETRAG_TYP
 , STEUER_SATZ, MINUS_GUTSCHRIFT, UKNR, TEXT, BUCHUNGS_ART)
 select '{0}',KONTO
 ,BU
 ,KOST1
 ,KOST2
 ,BETRAG_TYP
 ,STEUER_SATZ
 ,MINUS_GUTSCHRIFT
,UKNR, TEXT, BUCHUNGS_ART
 from SYS_KONTEN_VORSCHLAG where UID=? and not exists(select UID from SYS_KONTEN_VORSCHLAG where UID = ?);", sUIDTo);
					cmd.Parameters.AddWithValue("", sUIDFrom);
					cmd.Parameters.AddWithValue("", sUIDTo);
				}

				else
                {
					cmd.CommandText = string.Format(@"insert into SYS_KONTEN_VORSCHLAG (UID, KONTO, BU, KOST1, KOST2, BETRAG_TYP
 , STEUER_SATZ, MINUS_GUTSCHRIFT, UKNR, TEXT, BUCHUNGS_ART)
 select '{0}',KONTO
 ,BU
 ,KOST1
 ,KOST2
 ,BETRAG_TYP
 ,STEUER_SATZ
 ,MINUS_GUTSCHRIFT
 ,UKNR, TEXT, BUCHUNGS_ART
 from SYS_KONTEN_VORSCHLAG where UID=? ;", sUIDTo);
					cmd.Parameters.AddWithValue("", sUIDFrom);
				}

				if (cmd.ExecuteNonQuery() == 1)
					lSYS_KONTEN_VORSCHLAG_Id_toDelete.Add(sUIDTo);


			}


		}

		/// <summary>
		/// Copies LIEFERANTEN rows and gives the copies their own SYS_KONTEN_VORSCHLAG and
		/// SYS_BU_VORSCHLAG rows under new UIDs, so copied suppliers point at their own proposal
		/// rows rather than the source's.
		/// </summary>
		private static void CopyLIEFERANTEN_SYS_KONTENVORSCHLAG(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo
	, int nKanzleiNrFrom, int nKanzleiNrTo
	, List<String> lSYS_KONTEN_VORSCHLAG_Id_toDelete, OdbcCommand cmd, Boolean bMergeModus)
		{
			cmd.Parameters.Clear();
			if(bMergeModus)
            {

				// Merge: only suppliers whose NR is missing in the target are inserted, and
				// without VORSCHLAG_UID.
				cmd.CommandText = String.Format(@"insert into LIEFERANTEN (MANDNR,KANZLEI,FIBU,BETRIEBNR,NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID
,STEUERNR,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO,BLZ,BANKKONTO2
,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ
,MND_NAME,MND_STRASSE,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER
,MND_EU,PROBLEMFLAG,UKNR, ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2,WORKFLOW,ENABLE_WFNOTES,SEPA,ALT_BU_KONTO,LKZ,MND_LKZ,KI_ENABLED,MINUS_GUTSCHRIFT )

SELECT {0},{1},{2},BETRIEBNR,NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID
,STEUERNR,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO,BLZ,BANKKONTO2
,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ
,MND_NAME,MND_STRASSE,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER
,MND_EU,PROBLEMFLAG,UKNR, ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2,WORKFLOW,ENABLE_WFNOTES,SEPA,ALT_BU_KONTO,LKZ,MND_LKZ,KI_ENABLED,MINUS_GUTSCHRIFT 
  FROM LIEFERANTEN 
where MANDNR=? and KANZLEI=? and FIBU=? and NR not in 
(select NR from LIEFERANTEN where MANDNR=? and KANZLEI=? and FIBU=?)", nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				int nExecResult = cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				// Then target suppliers with an empty VORSCHLAG_UID are paired with source
				// suppliers of the same NR, SA and BEZEICHNUNG at BETRIEBNR 0 whose VORSCHLAG_UID
				// has 32 characters. This includes the rows just inserted, so they receive their
				// proposals here.
				cmd.CommandText = @"select l1.NR, l1.SA, l2.VORSCHLAG_UID as VORSCHLAG_UID_FROM from LIEFERANTEN l1, LIEFERANTEN l2 
where l1.MANDNR = ? and l2.MANDNR = ? and l1.KANZLEI = ? and l2.KANZLEI = ? and l1.FIBU =? and l2.FIBU = ? and l1.sa = l2.sa and l1.BETRIEBNR =0 and l2.BETRIEBNR = 0 and l1.NR = l2.NR 
 and (l1.VORSCHLAG_UID is null or l1.VORSCHLAG_UID = '') and len(l2.VORSCHLAG_UID) =32 and l1.BEZEICHNUNG = l2.BEZEICHNUNG";
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuTo);
				cmd.Parameters.AddWithValue("", nFibuFrom);

				var aMerkeVorschlagUid = new List<CMerkeVorschlagUid>();
				using (OdbcDataReader odr = cmd.ExecuteReader())
				{
					while (odr.Read())
					{
						// These unboxing casts need NR returned as Int64 and SA as Int32; any
						// other type from the driver makes them throw.
						aMerkeVorschlagUid.Add(new CMerkeVorschlagUid { NR = (long)odr["NR"], SA = (int)odr["SA"], ZUSATZ_UID = odr["VORSCHLAG_UID_FROM"].ToString() });

					}
				}

				foreach (var item in aMerkeVorschlagUid)
				{
					// SYS_KONTEN_VORSCHLAG
					String sNewUIDForSYS_KONTEN_VORSCHLAG = Guid.NewGuid().ToString("N").ToUpper();
					cmd.Parameters.Clear();
					cmd.CommandText = String.Format(@"insert SYS_KONTEN_VORSCHLAG (UID,KONTO,BU,KOST1,KOST2,BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT, UKNR, TEXT, BUCHUNGS_ART)
SELECT '{0}',KONTO,BU,KOST1,KOST2,BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT, UKNR, TEXT, BUCHUNGS_ART
FROM SYS_KONTEN_VORSCHLAG where UID=?;", sNewUIDForSYS_KONTEN_VORSCHLAG);
					cmd.Parameters.AddWithValue("", item.ZUSATZ_UID);
					if (cmd.ExecuteNonQuery() > 0) lSYS_KONTEN_VORSCHLAG_Id_toDelete.Add(sNewUIDForSYS_KONTEN_VORSCHLAG);

					// SYS_BU_VORSCHLAG
					cmd.Parameters.Clear();
					cmd.CommandText = "insert SYS_BU_VORSCHLAG(UID, POS, GKONTO, BU, KOST1, KOST2, UKNR, TEXT, ART, WERT, STEUER_SATZ)\r\n" +
						                                 "SELECT '" + sNewUIDForSYS_KONTEN_VORSCHLAG + "',POS, GKONTO,BU,KOST1,KOST2,UKNR,TEXT,ART,WERT,STEUER_SATZ\r\nFROM SYS_BU_VORSCHLAG where UID = ?";

					cmd.Parameters.AddWithValue("", item.ZUSATZ_UID);
					if (cmd.ExecuteNonQuery() > 0) if (!lSYS_KONTEN_VORSCHLAG_Id_toDelete.Contains(sNewUIDForSYS_KONTEN_VORSCHLAG)) lSYS_KONTEN_VORSCHLAG_Id_toDelete.Add(sNewUIDForSYS_KONTEN_VORSCHLAG);
					
					// LIEFERANTEN
					cmd.Parameters.Clear();
					// The target supplier is found by the NR and SA the pairing query took from
					// the target row.
					cmd.CommandText = @"update LIEFERANTEN set VORSCHLAG_UID=? where MANDNR=? and KANZLEI=? and FIBU=? and NR = ? and SA=?";
					cmd.Parameters.AddWithValue("", sNewUIDForSYS_KONTEN_VORSCHLAG);
					cmd.Parameters.AddWithValue("", nMandNrTo);
					cmd.Parameters.AddWithValue("", nKanzleiNrTo);
					cmd.Parameters.AddWithValue("", nFibuTo);
					cmd.Parameters.AddWithValue("", item.NR);
					cmd.Parameters.AddWithValue("", item.SA);
					cmd.ExecuteNonQuery();


				}




			}else
            {
				// Full copy: suppliers first keep the source VORSCHLAG_UID. Then every
				// 32-character VORSCHLAG_UID in the target gets a copied proposal under a new UID,
				// and the target rows are re-pointed. A UID shared by several target rows is
				// listed once per row: the first pass re-points all of them, and later passes copy
				// the proposal again with nothing left to re-point.
				cmd.CommandText = String.Format(@"insert into LIEFERANTEN (MANDNR,KANZLEI,FIBU,BETRIEBNR,NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID
,STEUERNR,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO,BLZ,BANKKONTO2
,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ
,MND_NAME,MND_STRASSE,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER
,MND_EU,PROBLEMFLAG,UKNR,VORSCHLAG_UID,ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2,WORKFLOW,ENABLE_WFNOTES,SEPA,ALT_BU_KONTO,LKZ,MND_LKZ,KI_ENABLED,MINUS_GUTSCHRIFT )

SELECT {0},{1},{2},BETRIEBNR,NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID
,STEUERNR,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO,BLZ,BANKKONTO2
,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ
,MND_NAME,MND_STRASSE,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER
,MND_EU,PROBLEMFLAG,UKNR,VORSCHLAG_UID,ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2,WORKFLOW,ENABLE_WFNOTES,SEPA,ALT_BU_KONTO,LKZ,MND_LKZ,KI_ENABLED,MINUS_GUTSCHRIFT 
  FROM LIEFERANTEN where MANDNR=? and KANZLEI=? and FIBU=?", nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				int nExecResult = cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				cmd.CommandText = "select VORSCHLAG_UID from LIEFERANTEN where MANDNR=? and KANZLEI=? and FIBU=? and (VORSCHLAG_UID is not null) and len(VORSCHLAG_UID) = 32";
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);

				var aVorschlagUidsFromToCopy = new List<string>();
				using (OdbcDataReader odr = cmd.ExecuteReader())
				{
					while (odr.Read())
					{
						aVorschlagUidsFromToCopy.Add(odr["VORSCHLAG_UID"].ToString());

					}
				}

				foreach (var item in aVorschlagUidsFromToCopy)
				{
					//SYS_KONTEN_VORSCHLAG
					String sNewUIDForSYS_KONTEN_VORSCHLAG = Guid.NewGuid().ToString("N").ToUpper();
					cmd.Parameters.Clear();
					cmd.CommandText = String.Format(@"insert SYS_KONTEN_VORSCHLAG (UID,KONTO,BU,KOST1,KOST2,BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT, UKNR, TEXT, BUCHUNGS_ART)
SELECT '{0}',KONTO,BU,KOST1,KOST2,BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT, UKNR, TEXT, BUCHUNGS_ART
FROM SYS_KONTEN_VORSCHLAG where UID=?;", sNewUIDForSYS_KONTEN_VORSCHLAG);
					cmd.Parameters.AddWithValue("", item);
					if (cmd.ExecuteNonQuery() > 0) lSYS_KONTEN_VORSCHLAG_Id_toDelete.Add(sNewUIDForSYS_KONTEN_VORSCHLAG);


					// SYS_BU_VORSCHLAG
					cmd.Parameters.Clear();
					cmd.CommandText = "insert SYS_BU_VORSCHLAG(UID, POS, GKONTO, BU, KOST1, KOST2, UKNR, TEXT, ART, WERT, STEUER_SATZ)\r\n" +
						                                 "SELECT '" + sNewUIDForSYS_KONTEN_VORSCHLAG + "',POS, GKONTO,BU,KOST1,KOST2,UKNR,TEXT,ART,WERT,STEUER_SATZ\r\nFROM SYS_BU_VORSCHLAG where UID = ?";
					cmd.Parameters.AddWithValue("", item);
					if (cmd.ExecuteNonQuery() > 0) if (!lSYS_KONTEN_VORSCHLAG_Id_toDelete.Contains(sNewUIDForSYS_KONTEN_VORSCHLAG)) lSYS_KONTEN_VORSCHLAG_Id_toDelete.Add(sNewUIDForSYS_KONTEN_VORSCHLAG);


					cmd.Parameters.Clear();
					cmd.CommandText = @"update LIEFERANTEN set VORSCHLAG_UID=? where MANDNR=? and KANZLEI=? and FIBU=? and VORSCHLAG_UID=?";
					cmd.Parameters.AddWithValue("", sNewUIDForSYS_KONTEN_VORSCHLAG);
					cmd.Parameters.AddWithValue("", nMandNrTo);
					cmd.Parameters.AddWithValue("", nKanzleiNrTo);
					cmd.Parameters.AddWithValue("", nFibuTo);
					cmd.Parameters.AddWithValue("", item);
					cmd.ExecuteNonQuery();
				}
			}

		}


		/// <summary>
		/// Copies mask rules from the source's masks to the target's. Each source SYS_MASKEN row is
		/// classified by its name, and the matching pair of masks is loaded as user SU. Rules are
		/// copied only when the target mask has none: a target mask that has rules is skipped, and
		/// a missing one is created first. A name matching no pattern copies nothing.
		/// </summary>
		private static void CopySYS_MASKEN_SYS_KONTENVORSCHLAG_Regeln(int nMandNrFrom, int nMandNrTo, int nKanzleiNrFrom , int nKanzleiNrTo, FIBU fibuFrom, FIBU fibuTo, String sConnectionString,
			List<String> lSYS_KONTEN_VORSCHLAG_Id_toDelete, OdbcCommand cmd)
		{

			List<MaskHelpClass> aMasks = new List<MaskHelpClass>();
			cmd.Parameters.Clear();
			cmd.CommandText = "select MASK_NAME, KREDITOR, BETRIEB, ART, FIBU from SYS_MASKEN where MANDANT=?  and KANZLEI=? and FIBU=?";
			cmd.Parameters.AddWithValue("", nMandNrFrom);
			cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
			cmd.Parameters.AddWithValue("", (int)fibuFrom);
			using (OdbcDataReader odr = cmd.ExecuteReader())
			{
				while (odr.Read())
				{
					MaskHelpClass mc = new MaskHelpClass();
					mc.Name = odr["MASK_NAME"].ToString();

					long l;
					// Numbers that cannot be parsed default to 0, so a mask without Kreditor or
					// Betrieb reads as 0.
					mc.Kreditor = Int64.TryParse(odr["KREDITOR"].ToString(), out l) ? l : 0;
					int i;
					mc.BetriebsNr = Int32.TryParse(odr["BETRIEB"].ToString(), out i) ? i : 0;
					mc.art = (Mask_Art)(Int32.TryParse(odr["ART"].ToString(), out i) ? i : 0);
					mc.fibu = (FIBU)(Int32.TryParse(odr["FIBU"].ToString(), out i) ? i : 0);

					aMasks.Add(mc);

				}
			}

	
		
			
			
			foreach (var mi in aMasks)
			{
				
				Mask mSpeicher_From = null;
				Mask msCberwachungsdaten_to = null;

				// Each branch loads the source mask with the row's own FIBU and the target mask
				// with fibuTo. Any load result other than Ok or Mask_Not_Found aborts the whole
				// copy.
				if (mi.Name == Mask.GetMandGlbMaskName(nMandNrFrom))
				{
					//Copy Master Mask
					Mask.LoadMandGlbMask(sConnectionString, "SU", nMandNrFrom, nKanzleiNrFrom, mi.BetriebsNr, mi.fibu, false, out mSpeicher_From);
					Mask.OperationResult oResult = Mask.LoadMandGlbMask(sConnectionString, "SU", nMandNrTo, nKanzleiNrTo, mi.BetriebsNr, fibuTo, false, out msCberwachungsdaten_to);

					if (oResult == Mask.OperationResult.Ok)
					{
						msCberwachungsdaten_to.LoadRulesFromDB(sConnectionString);
						if (msCberwachungsdaten_to.Rules.Count > 0)
						{
							continue; //Es gibte bereits Regeln auf der Maske - darauf gibt es nichts kopieren
						}
					}
					else if (oResult == Mask.OperationResult.Mask_Not_Found)
					{
						msCberwachungsdaten_to = Mask.LoadOrCreateMandGlbMask(sConnectionString, "SU", nMandNrTo, nKanzleiNrTo, mi.BetriebsNr, fibuTo, false);
					}
					else throw new Exception(String.Format("Fehler beim Laden der Zielmaske {0}", mi.Name));
				}
				else if (mi.Name == Mask.GetKreditorMaskNameRechnungen(nMandNrFrom, mi.Kreditor))
				{
					Mask.LoadKreditorMaskRechnungen(sConnectionString, "SU", nMandNrFrom, nKanzleiNrFrom, mi.Kreditor, mi.BetriebsNr, mi.fibu, false, out mSpeicher_From);
					Mask.OperationResult oResult = Mask.LoadKreditorMaskRechnungen(sConnectionString, "SU", nMandNrTo, nKanzleiNrTo, mi.Kreditor, mi.BetriebsNr, fibuTo, false, out msCberwachungsdaten_to);

					if (oResult == Mask.OperationResult.Ok)
					{
						msCberwachungsdaten_to.LoadRulesFromDB(sConnectionString);
						if (msCberwachungsdaten_to.Rules.Count > 0)
						{
							continue; //Es gibte bereits Regeln auf der Maske - darauf gibt es nichts kopieren
						}
					}
					else if (oResult == Mask.OperationResult.Mask_Not_Found)
					{
						msCberwachungsdaten_to = Mask.LoadOrCreateKreditorMaskRechnungen(sConnectionString, "SU", nMandNrTo, nKanzleiNrTo, mi.Kreditor, mi.BetriebsNr, fibuTo, false);
					}
					else throw new Exception(String.Format("Fehler beim Laden der Zielmaske {0}", mi.Name));
				}
				else if (mi.Name.ToUpper().Contains(String.Format("{0}_ausgangsrechnung", nMandNrFrom.ToString("00000000")).ToUpper()) && !mi.Name.ToUpper().Contains(String.Format("L_{0}_ausgangsrechnung", nMandNrFrom.ToString("00000000")).ToUpper()))
				{
					// Ausgangsrechnung masks are recognised by '<8-digit
					// Mandant>_ausgangsrechnung' in the name. Names containing the 'L_' form are
					// excluded because they also contain that text and are handled by a later
					// branch. The last character of the name is the mask index, e.g. a name ending
					// in 2 gives i = 2; a non-digit last character aborts the copy.
					int i = 0;
					String sNr = mi.Name.Substring(mi.Name.Length - 1);
					if (Int32.TryParse(sNr, out i))
					{
						Mask.LoadMaskOutgoingInvoiceRechnungen(sConnectionString, nMandNrFrom, nKanzleiNrFrom, mi.BetriebsNr, mi.fibu, "SU", i, false, out mSpeicher_From);
						Mask.OperationResult oResult = Mask.LoadMaskOutgoingInvoiceRechnungen(sConnectionString, nMandNrTo, nKanzleiNrTo, mi.BetriebsNr, fibuTo, "SU", i, false, out msCberwachungsdaten_to);

						if (oResult == Mask.OperationResult.Ok)
						{
							msCberwachungsdaten_to.LoadRulesFromDB(sConnectionString);
							if (msCberwachungsdaten_to.Rules.Count > 0)
							{
								continue; //Es gibte bereits Regeln auf der Maske - darauf gibt es nichts kopieren
							}
						}
						else if (oResult == Mask.OperationResult.Mask_Not_Found)
						{
							msCberwachungsdaten_to = Mask.LoadOrCreateMaskOutgoingInvoiceRechnungen(sConnectionString, nMandNrTo, nKanzleiNrTo, mi.BetriebsNr, fibuTo, "SU", i, false);
						}
						else throw new Exception(String.Format("Fehler beim Laden der Zielmaske {0}", mi.Name));
					}
						
					else throw new Exception(String.Format("Fehler beim Kopieren Ausgangsrechnungmaske {0}", mi.Name));

				}
				else if (mi.Name == Mask.GetKreditorMaskNameLieferscheine(nMandNrFrom, mi.Kreditor))
				{
					Mask.LoadKreditorMaskLieferscheine(sConnectionString, "SU", nMandNrFrom, nKanzleiNrFrom, mi.Kreditor, mi.BetriebsNr, mi.fibu, false, out mSpeicher_From);
					Mask.OperationResult oResult = Mask.LoadKreditorMaskLieferscheine(sConnectionString, "SU", nMandNrTo, nKanzleiNrTo, mi.Kreditor, mi.BetriebsNr, fibuTo, false, out msCberwachungsdaten_to);

					if (oResult == Mask.OperationResult.Ok)
					{
						msCberwachungsdaten_to.LoadRulesFromDB(sConnectionString);
						if (msCberwachungsdaten_to.Rules.Count > 0)
						{
							continue; //Es gibte bereits Regeln auf der Maske - darauf gibt es nichts kopieren
						}
					}
					else if (oResult == Mask.OperationResult.Mask_Not_Found)
					{
						msCberwachungsdaten_to = Mask.LoadOrCreateKreditorMaskLieferscheine(sConnectionString, "SU", nMandNrTo, nKanzleiNrTo, mi.Kreditor, mi.BetriebsNr, fibuTo, false);
					}
					else throw new Exception(String.Format("Fehler beim Laden der Zielmaske {0}", mi.Name));
				}
				else if (mi.Name.ToUpper().Contains(String.Format("L_{0}_ausgangsrechnung", nMandNrFrom.ToString("00000000")).ToUpper()))
				{
					int i = 0;
					String sNr = mi.Name.Substring(mi.Name.Length - 1);
					if (Int32.TryParse(sNr, out i))
					{
						Mask.LoadMaskOutgoingInvoiceLieferschein(sConnectionString, nMandNrFrom, nKanzleiNrFrom, mi.BetriebsNr, mi.fibu, "SU", i, false, out mSpeicher_From);
						Mask.OperationResult oResult = Mask.LoadMaskOutgoingInvoiceLieferschein(sConnectionString, nMandNrTo, nKanzleiNrTo, mi.BetriebsNr, fibuTo, "SU", i, false, out msCberwachungsdaten_to);

						if (oResult == Mask.OperationResult.Ok)
						{
							msCberwachungsdaten_to.LoadRulesFromDB(sConnectionString);
							if (msCberwachungsdaten_to.Rules.Count > 0)
							{
								continue; //Es gibte bereits Regeln auf der Maske - darauf gibt es nichts kopieren
							}
						}
						else if (oResult == Mask.OperationResult.Mask_Not_Found)
						{
							msCberwachungsdaten_to = Mask.LoadOrCreateMaskOutgoingInvoiceLieferschein(sConnectionString, nMandNrTo, nKanzleiNrTo, mi.BetriebsNr, fibuTo, "SU", i, false);
						}
						else throw new Exception(String.Format("Fehler beim Laden der Zielmaske {0}", mi.Name));
					}
					else throw new Exception(String.Format("Fehler beim Kopieren Ausgangsrechnungmaske {0}", mi.Name));
				}
                else if (mi.Name == Mask.GetMasNameKI_Rech(nMandNrFrom,mi.Kreditor))
                {
					Mask.LoadMaskKI_Rech(sConnectionString, nMandNrFrom, nKanzleiNrFrom, mi.BetriebsNr, mi.fibu, "SU", mi.Kreditor, false, out mSpeicher_From);
					Mask.OperationResult oResult = Mask.LoadMaskKI_Rech(sConnectionString, nMandNrTo, nKanzleiNrTo, mi.BetriebsNr, fibuTo, "SU", mi.Kreditor, false, out msCberwachungsdaten_to);

					if (oResult == Mask.OperationResult.Ok)
					{
						msCberwachungsdaten_to.LoadRulesFromDB(sConnectionString);
						if (msCberwachungsdaten_to.Rules.Count > 0)
						{
							continue; //Es gibte bereits Regeln auf der Maske - darauf gibt es nichts kopieren
						}
					}
					else if (oResult == Mask.OperationResult.Mask_Not_Found)
					{
						msCberwachungsdaten_to = Mask.LoadOrCreateKI_Rech(sConnectionString, "SU", nMandNrTo, nKanzleiNrTo, mi.Kreditor, mi.BetriebsNr, fibuTo, false);
					}
					else throw new Exception(String.Format("Fehler beim Laden der Zielmaske {0}", mi.Name));
				}

                // mSpeicher_From stays null when no branch matched, so that row is skipped.
                // Otherwise the source rules are loaded and assigned to the target mask, which is
                // locked and saved, rules first and then the mask, as SU.
                if (mSpeicher_From != null)
				{
					mSpeicher_From.LoadRulesFromDB(sConnectionString);
					msCberwachungsdaten_to.Rules = mSpeicher_From.Rules;
					foreach (var l in msCberwachungsdaten_to.Rules)
					{
						foreach (var k in l)
						{
							if (k is RuleDataSplit)
							{
								var sSplitUIDVorschlag = (k as RuleDataSplit).VorschlagUID;
								if (!String.IsNullOrWhiteSpace(sSplitUIDVorschlag))
								{
									String sNewUIDForSYS_KONTEN_VORSCHLAG = Guid.NewGuid().ToString("N").ToUpper();
									(k as RuleDataSplit).VorschlagUID = sNewUIDForSYS_KONTEN_VORSCHLAG;
								}
							}
							else if (k is RuleDataKostSplit)
							{
								var sKostSplitUIDVorschlag = (k as RuleDataKostSplit).VorschlagUID;
								if(!String.IsNullOrWhiteSpace(sKostSplitUIDVorschlag))
                                {
									String sNewUIDForSYS_KONTEN_VORSCHLAG = Guid.NewGuid().ToString("N").ToUpper();
									(k as RuleDataKostSplit).VorschlagUID = sNewUIDForSYS_KONTEN_VORSCHLAG;
								}
							}
						}

					}
					msCberwachungsdaten_to.Locked = true;
					msCberwachungsdaten_to.SaveRulesToDB(sConnectionString);
					msCberwachungsdaten_to.SaveMaskToDB(sConnectionString, "SU", false);
				}

			}

		}


		
		/// <summary>
		/// Copies KONTEN rows, the SYS_UKNR rows tied to them by SK_NR, and the SYS_SCHLAGWOERTER
		/// groups referenced by V_ID. Keyword groups are cloned under new group ids, and the target
		/// rows are re-pointed to them.
		/// </summary>
		private static void CopyKONTEN_SYS_SCHLAGWOERTER(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo
			, int nKanzleiNrFrom, int nKanzleiNrTo
			, OdbcConnection con, OdbcCommand cmd, Boolean bMergeModus)

		{
			CSys_Schlagwort oCSys_Schlagwort = new CSys_Schlagwort();
			cmd.Parameters.Clear();
			if(bMergeModus)
            {
				cmd.Parameters.Clear();
				// Merge: SYS_UKNR rows are inserted for SK_NR values that have no KONTEN row in
				// the target. This must run before the KONTEN insert below; once those account
				// numbers exist in the target, the NOT IN filter would exclude them.
				cmd.CommandText = String.Format(@"insert into SYS_UKNR ( 
MANDNR, KANZLEI, FIBU, BETRIEBNR, SK_NR, UKNR, BEZEICHNUNG)
SELECT {0}
      ,{1}
      ,{2}
      ,BETRIEBNR
      ,SK_NR
      ,UKNR
      ,BEZEICHNUNG      
  FROM SYS_UKNR  where MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=? and SK_NR not in (select NR from KONTEN where  MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=? );", nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				cmd.Parameters.AddWithValue("", 0);
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				cmd.Parameters.AddWithValue("", 0);
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				cmd.Parameters.AddWithValue("", 0);
				cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				// Next, SYS_UKNR rows missing in the target are found for KONTEN present on both
				// sides with the same NR and BESCHREIBUNG at BETRIEBNR 0, and copied one pair at a
				// time.
				cmd.CommandText = String.Format(@"
select uknrS.SK_NR SK, uknrS.UKNR UK from	
	KONTEN kontenS  inner join SYS_UKNR uknrS on 
	(
		kontenS.MANDNR =? and kontenS.KANZLEI = ? and kontenS.FIBU = ? and kontenS.BETRIEBNR = ? and
		uknrS.SK_NR=kontenS.NR and uknrS.MANDNR = kontenS.MANDNR 
		and uknrS.KANZLEI = kontenS.KANZLEI and uknrS.FIBU = kontenS.FIBU and 
		uknrS.BETRIEBNR = kontenS.BETRIEBNR		
	)	
	inner join KONTEN kontenT on 
	(
		kontenT.MANDNR =? and kontenT.KANZLEI = ? and kontenT.FIBU = ? and kontenT.BETRIEBNR = ? and
		kontenS.NR=kontenT.NR  
	)	
	left join SYS_UKNR uknrT on 
	(
		uknrT.SK_NR=kontenT.NR and uknrT.UKNR=uknrS.UKNR			
		and uknrT.MANDNR =kontenT.MANDNR  and uknrT.KANZLEI = kontenT.KANZLEI 
		and uknrT.FIBU = kontenT.FIBU and uknrT.BETRIEBNR = kontenT.BETRIEBNR
	)
where  (kontenT.BESCHREIBUNG = kontenS.BESCHREIBUNG and uknrT.UKNR is NULL)"
, nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				cmd.Parameters.AddWithValue("", 0);
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				cmd.Parameters.AddWithValue("", 0);

				// Each entry pairs the sub-account number with its account number. The same UKNR
				// may appear under several matching accounts.
				var oCountUKNRToCopy = new List<KeyValuePair<int, long>>();
				using (OdbcDataReader odr = cmd.ExecuteReader())
				{
					while (odr.Read())
					{
						int i = 0;
						long l = 0;
						if (Int32.TryParse(odr["UK"].ToString(), out i) && Int64.TryParse(odr["SK"].ToString(), out l))
						{
							oCountUKNRToCopy.Add(new KeyValuePair<int, long>(i, l));
						}						
					}
				}

				
				if(oCountUKNRToCopy.Count > 0)
                {
					foreach (var item in oCountUKNRToCopy)
					{
						cmd.Parameters.Clear();
						cmd.CommandText = String.Format(@"insert into SYS_UKNR ( 
MANDNR, KANZLEI, FIBU, BETRIEBNR, SK_NR, UKNR, BEZEICHNUNG)
SELECT {0}
      ,{1}
      ,{2}
      ,BETRIEBNR
      ,SK_NR
      ,UKNR
      ,BEZEICHNUNG      
  FROM SYS_UKNR  where MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=? and SK_NR = ? and UKNR = ?"
  , nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
						cmd.Parameters.AddWithValue("", nMandNrFrom);
						cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
						cmd.Parameters.AddWithValue("", nFibuFrom);
						cmd.Parameters.AddWithValue("", 0);
						// Value is the SK_NR and Key the UKNR, as paired when the reader was read.
						cmd.Parameters.AddWithValue("", item.Value);
						cmd.Parameters.AddWithValue("", item.Key);
						cmd.ExecuteNonQuery();
					}
				}
			
				// Missing KONTEN rows are inserted without V_ID, across all BETRIEBNR values.
				// Their keyword groups are attached below, like those of existing rows with an
				// empty V_ID.
				cmd.Parameters.Clear();
				cmd.CommandText = String.Format(@"insert into KONTEN ( 
MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, BESCHREIBUNG, KST, KTR)
SELECT {0}
      ,{1}
      ,{2}
      ,BETRIEBNR
      ,NR
      ,BESCHREIBUNG
      ,KST
      ,KTR      
  FROM KONTEN  where MANDNR=? and KANZLEI=? and FIBU=? and NR not in (select NR from KONTEN where MANDNR=? and KANZLEI=? and FIBU=?);", nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				int nResult = cmd.ExecuteNonQuery();

				cmd.Parameters.Clear();
				// Pairs target KONTEN rows without a V_ID with source rows of the same NR and
				// BESCHREIBUNG at BETRIEBNR 0 whose V_ID has 32 characters.
				cmd.CommandText = "select K1.NR, K2.V_ID as V_ID_FROM from KONTEN K1, KONTEN K2 \r\n" +
			                                    "where K1.MANDNR = ? and K2.MANDNR = ? and K1.KANZLEI = ? and K2.KANZLEI = ? and K1.FIBU =? and K2.FIBU = ? " +
				                                " and K1.BETRIEBNR =0 and K2.BETRIEBNR = 0 and K1.NR = K2.NR \r\n" +
			                                    "and (K1.V_ID is null or K1.V_ID = '') and len(K2.V_ID) =32 and K1.BESCHREIBUNG = K2.BESCHREIBUNG";
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuTo);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				var aMerkeVorschlagUid = new List<CMerkeVorschlagUid>();
				using (OdbcDataReader odr = cmd.ExecuteReader())
				{
					while (odr.Read())
					{
						var o = new CMerkeVorschlagUid();
						// NR must come back as Int64 for this unboxing cast to succeed.
						o.NR = (long)odr["NR"];
						o.ZUSATZ_UID = odr["V_ID_FROM"].ToString();
						aMerkeVorschlagUid.Add(o);
					}
				}
				foreach (var item in aMerkeVorschlagUid)
				{
					var oSchlagwoerter_Info = oCSys_Schlagwort.GetByGroupId(item.ZUSATZ_UID, con);
	
					// A failed group lookup leaves that target row without a V_ID. Otherwise every
					// keyword is inserted under one new group id, which is then set on the target
					// row.
					if(!oSchlagwoerter_Info.Error)
                    {
						string sNewIDGruppe = Guid.NewGuid().ToString("N").ToUpper();
						foreach (var i in oSchlagwoerter_Info.Data)
						{
							cmd.Parameters.Clear();
							cmd.CommandText = @"insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?,?,?)";
							cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N").ToUpper());
							cmd.Parameters.AddWithValue("", sNewIDGruppe);
							cmd.Parameters.AddWithValue("", i.SCHLAGWORT);
							cmd.ExecuteNonQuery();

						}

						cmd.Parameters.Clear();
						cmd.CommandText = @"update KONTEN set V_ID=? where MANDNR=? and KANZLEI=? and FIBU=? and NR = ? and BETRIEBNR = 0 ";
						cmd.Parameters.AddWithValue("", sNewIDGruppe);
						cmd.Parameters.AddWithValue("", nMandNrTo);
						cmd.Parameters.AddWithValue("", nKanzleiNrTo);
						cmd.Parameters.AddWithValue("", nFibuTo);
						cmd.Parameters.AddWithValue("", item.NR);
						cmd.ExecuteNonQuery();

					}
					


				}
			}else
            {
				// Full copy: the source V_IDs are read first, then KONTEN is copied with the
				// source V_ID. Each V_ID's keywords are then cloned, and the target rows are
				// re-pointed by their old V_ID. A row whose group lookup fails keeps the source
				// V_ID.
				cmd.CommandText = String.Format(@"select 
MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, BESCHREIBUNG, KST, KTR,V_ID
from KONTEN 
where MANDNR =? and FIBU =? and KANZLEI=? and BETRIEBNR=0 and V_ID is not null and V_ID <> '' ");
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				var aMerkeVorschlagUID = new List<string>();
				using (OdbcDataReader odr = cmd.ExecuteReader())
				{
					while (odr.Read())
					{

						if (!String.IsNullOrEmpty(odr.GetOrdinal("V_ID").ToString()))
						{
							aMerkeVorschlagUID.Add(odr["V_ID"].ToString());
						}
					}
				}

				cmd.Parameters.Clear();
				cmd.CommandText = String.Format(@"insert into KONTEN ( 
MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, BESCHREIBUNG, KST, KTR, V_ID)
SELECT {0}
      ,{1}
      ,{2}
      ,BETRIEBNR
      ,NR
      ,BESCHREIBUNG
      ,KST
      ,KTR
      ,V_ID      
  FROM KONTEN  where MANDNR=? and KANZLEI=? and FIBU=?;", nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				int nResult = cmd.ExecuteNonQuery();

				foreach (var item in aMerkeVorschlagUID)
				{
					var oSchlagwoerter_Info = oCSys_Schlagwort.GetByGroupId(item, con);
					if (!oSchlagwoerter_Info.Error)
					{

						string sNewIDGruppe = Guid.NewGuid().ToString("N").ToUpper();
						foreach (var i in oSchlagwoerter_Info.Data)
						{
							cmd.Parameters.Clear();
							cmd.CommandText = @"insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?,?,?)";
							cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N").ToUpper());
							cmd.Parameters.AddWithValue("", sNewIDGruppe);
							cmd.Parameters.AddWithValue("", i.SCHLAGWORT);
							cmd.ExecuteNonQuery();

						}

						cmd.Parameters.Clear();
						cmd.CommandText = @"update KONTEN set V_ID=? where MANDNR=? and KANZLEI=? and FIBU=? and V_ID =?";
						cmd.Parameters.AddWithValue("", sNewIDGruppe);
						cmd.Parameters.AddWithValue("", nMandNrTo);
						cmd.Parameters.AddWithValue("", nKanzleiNrTo);
						cmd.Parameters.AddWithValue("", nFibuTo);
						cmd.Parameters.AddWithValue("", item);
						cmd.ExecuteNonQuery();
					}
				}

				// Only SYS_UKNR rows at BETRIEBNR 0 are copied.
				cmd.Parameters.Clear();
				cmd.CommandText = String.Format(@"insert into SYS_UKNR ( 
MANDNR, KANZLEI, FIBU, BETRIEBNR, SK_NR, UKNR, BEZEICHNUNG)
SELECT {0}
      ,{1}
      ,{2}
      ,BETRIEBNR
      ,SK_NR
      ,UKNR
      ,BEZEICHNUNG      
  FROM SYS_UKNR  where MANDNR=? and KANZLEI=? and FIBU=? and BETRIEBNR=?;", nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				cmd.Parameters.AddWithValue("", 0);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Copies SYS_KOSTENSTELLEN_460 rows at BETRIEBNR 0. A row's ID also serves as its keyword
		/// group id in SYS_SCHLAGWOERTER, so each copy gets a new uppercase GUID as ID and the
		/// source group's keywords are cloned under it.
		/// </summary>
		public static void CopySYS_KOSTENSTELLEN_460_SYS_SCHLAGWOERTER(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo
			, int nKanzleiNrFrom, int nKanzleiNrTo
			, OdbcConnection con, OdbcCommand cmd, Boolean bMergeModus)
		{
			CSys_Schlagwort oCSys_Schlagwort = new CSys_Schlagwort();
			List<string> aSYS_KOSTENSTELLEN_460_ToCopy = new List<string>();
			cmd.Parameters.Clear();
			if(bMergeModus)
            {
				// Merge: only KOSTENSTELLE values the target lacks are copied.
				cmd.CommandText = String.Format(@"select ID
from SYS_KOSTENSTELLEN_460 
where MANDNR =? and FIBU =? and KANZLEI=? and BETRIEBNR=0 and KOSTENSTELLE not in (select KOSTENSTELLE FROM SYS_KOSTENSTELLEN_460 where MANDNR =? and FIBU =? and KANZLEI=? and BETRIEBNR=0)");
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);

				using (OdbcDataReader odr = cmd.ExecuteReader())
				{
					while (odr.Read())
					{
						aSYS_KOSTENSTELLEN_460_ToCopy.Add(odr["ID"].ToString());
					}
				}

				foreach (var item in aSYS_KOSTENSTELLEN_460_ToCopy)
				{
					string sIDNeu = Guid.NewGuid().ToString("N").ToUpper();
					cmd.Parameters.Clear();
					cmd.CommandText = String.Format(@"insert into SYS_KOSTENSTELLEN_460 
(MANDNR,KANZLEI,FIBU,BETRIEBNR,KOSTENSTELLE,BESCHREIBUNG,ART,ID)
select {0}, {1}, {2}, 0, KOSTENSTELLE,BESCHREIBUNG,ART, '{3}' from SYS_KOSTENSTELLEN_460
where ID =?", nMandNrTo,nKanzleiNrTo.ToString(), nFibuTo, sIDNeu);
					cmd.Parameters.AddWithValue("", item);
					cmd.ExecuteNonQuery();

					var oSchlagwoerter_Info = oCSys_Schlagwort.GetByGroupId(item, con);
					if (!oSchlagwoerter_Info.Error)
					{
						foreach (var i in oSchlagwoerter_Info.Data)
						{
							cmd.Parameters.Clear();
							cmd.CommandText = @"insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?,?,?)";
							cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N").ToUpper());
							cmd.Parameters.AddWithValue("", sIDNeu);
							cmd.Parameters.AddWithValue("", i.SCHLAGWORT);
							cmd.ExecuteNonQuery();

						}
					}
				}

				// Next, target rows that match a source row by KOSTENSTELLE, BESCHREIBUNG and ART
				// and have no keywords, while the source row has some, receive the source
				// keywords. Rows inserted just above already have keywords and are left out. A
				// target ID matched by two source rows makes Dictionary.Add throw, which ends the
				// copy.
				var aIdsForCorrespondingSchlagwoerter = new Dictionary<String, String>();
				cmd.Parameters.Clear();
				cmd.CommandText = @"
select sks1.ID as ID_TO, sks2.ID as ID_FROM from SYS_KOSTENSTELLEN_460 sks1, SYS_KOSTENSTELLEN_460 sks2
where sks1.MANDNR = ? and sks1.KANZLEI =? and sks1.FIBU = ? and sks1.BETRIEBNR =0
and sks2.MANDNR = ? and sks2.KANZLEI =? and sks2.FIBU = ? and sks2.BETRIEBNR =0
and sks1.KOSTENSTELLE = sks2.KOSTENSTELLE and  sks1.BESCHREIBUNG = sks2.BESCHREIBUNG 
and sks1.ART= sks2.ART
and sks1.ID not in
(
	select ID_GRUPPE from SYS_SCHLAGWOERTER 
)
and sks2.ID in 
(
	select ID_GRUPPE from SYS_SCHLAGWOERTER 
)";
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				using (OdbcDataReader odr = cmd.ExecuteReader())
				{
					while (odr.Read())
					{
						aIdsForCorrespondingSchlagwoerter.Add(odr["ID_TO"].ToString(), odr["ID_FROM"].ToString());
					}
				}

				
				foreach (var item in aIdsForCorrespondingSchlagwoerter)
				{
					var oSchlagwoerter_Info = oCSys_Schlagwort.GetByGroupId(item.Value, con);
					if (!oSchlagwoerter_Info.Error)
					{
						foreach (var i in oSchlagwoerter_Info.Data)
						{
							cmd.Parameters.Clear();
							cmd.CommandText = @"insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?,?,?)";
							cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N").ToUpper());
							cmd.Parameters.AddWithValue("", item.Key);
							cmd.Parameters.AddWithValue("", i.SCHLAGWORT);
							cmd.ExecuteNonQuery();

						}
					}
				}
			}
			else
            {
				// Full copy: every BETRIEBNR 0 row is copied with the same new-ID and keyword
				// cloning.
				cmd.CommandText = String.Format(@"select ID
from SYS_KOSTENSTELLEN_460 
where MANDNR =? and FIBU =? and KANZLEI=? and BETRIEBNR=0");
				cmd.Parameters.AddWithValue("", nMandNrFrom);
				cmd.Parameters.AddWithValue("", nFibuFrom);
				cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
				
				using (OdbcDataReader odr = cmd.ExecuteReader())
				{
					while (odr.Read())
					{
						aSYS_KOSTENSTELLEN_460_ToCopy.Add(odr["ID"].ToString());
					}
				}

				foreach (var item in aSYS_KOSTENSTELLEN_460_ToCopy)
				{
					string sIDNeu = Guid.NewGuid().ToString("N").ToUpper();
					cmd.Parameters.Clear();
					cmd.CommandText = String.Format(@"insert into SYS_KOSTENSTELLEN_460 
(MANDNR,KANZLEI,FIBU,BETRIEBNR,KOSTENSTELLE,BESCHREIBUNG,ART,ID)
select {0}, {1}, {2}, 0, KOSTENSTELLE,BESCHREIBUNG,ART, '{3}' from SYS_KOSTENSTELLEN_460
where ID =?", nMandNrTo, nKanzleiNrTo.ToString(), nFibuTo, sIDNeu);
					cmd.Parameters.AddWithValue("", item);
					cmd.ExecuteNonQuery();

					var oSchlagwoerter_Info = oCSys_Schlagwort.GetByGroupId(item, con);
					if (!oSchlagwoerter_Info.Error)
					{
						foreach (var i in oSchlagwoerter_Info.Data)
						{
							cmd.Parameters.Clear();
							cmd.CommandText = @"insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?,?,?)";
							cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N").ToUpper());
							cmd.Parameters.AddWithValue("", sIDNeu);
							cmd.Parameters.AddWithValue("", i.SCHLAGWORT);
							cmd.ExecuteNonQuery();

						}
					}
				}
			}
		}



		/// <summary>
		/// Inserts the target's MANDANTEN row from the source row, with JOBSRV_ALLOWED set to 0.
		/// DoCopy calls this only outside merge mode, so the lookup at the top is not reached from
		/// there; the insert runs in either case.
		/// </summary>
		private static void CopyMANDANTEN(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo, int nKanzleiNrFrom, int nKanzleiNrTo, OdbcCommand cmd, Boolean bMergeModus)
		{

			if(bMergeModus)
            {
				cmd.Parameters.Clear();
				cmd.CommandText = String.Format(@"select * from MANDANTEN where MANDANTENNR = ?,KANZLEI = ?,FIBU =?");
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				Boolean bSecondRun = false;
                using (OdbcDataReader odr = cmd.ExecuteReader())
                {
                    if(odr.Read())
                    {
						bSecondRun = true;
                    }
                }
            }

			cmd.Parameters.Clear();
			cmd.CommandText = String.Format(@"
insert into MANDANTEN (MANDANTENNR,KANZLEI,FIBU,BESCHR,ASSFRM,SKTOLEN,WIRT_JAHR,BUCHUNGSMONAT
      ,DSN,PWD,STEUERNR,USTID,BANKKONTO,BANKKONTO2,BLZ,BLZ2,IBAN,IBAN2,FIRMENBEZ
      ,STRASSE,PLZ,ORT,LAND,TEL1,TEL2,FAX,EMAIL,WEB,POSTFACH,DEBIVON,DEBIBIS
      ,KREDIVON,KREDIBIS,FTPSERV,FTPPASSWD,FTPUSER,JOBSRV_ALLOWED,DMS_OVERWRITEGLOBAL_ALLOWED
      ,DMS_EXPORT_ALLOWED,DMS_EXPORT_FOLDER,DMS_EXPORT_OUTFILEFORMAT,DMS_POSTEXECUTING_ALLOW
      ,DMS_POSTEXECUTINGAPP_PATH
      ,BELEGNUMMER,LFR_NR_EQ_KTO_NR,DMS_WITHANNOBRANDING,DMS_WITHORIGINS,DMS_XML_ONLY,LKZ
      ,DATEV_CLIENT_ID,DATEV_INTERN_MANDNR,KI_DISABLED,DATEV_UO_INTERN_MANDNR,GMI_API_KEY,GMI_WORKFLOW
)

SELECT {0},{1},{2},BESCHR,ASSFRM,SKTOLEN,WIRT_JAHR,BUCHUNGSMONAT
      ,DSN,PWD,STEUERNR,USTID,BANKKONTO,BANKKONTO2,BLZ,BLZ2,IBAN,IBAN2,FIRMENBEZ
      ,STRASSE,PLZ,ORT,LAND,TEL1,TEL2,FAX,EMAIL,WEB,POSTFACH,DEBIVON,DEBIBIS
      ,KREDIVON,KREDIBIS,FTPSERV,FTPPASSWD,FTPUSER,0,DMS_OVERWRITEGLOBAL_ALLOWED
      ,DMS_EXPORT_ALLOWED,DMS_EXPORT_FOLDER,DMS_EXPORT_OUTFILEFORMAT,DMS_POSTEXECUTING_ALLOW
      ,DMS_POSTEXECUTINGAPP_PATH
      ,BELEGNUMMER,LFR_NR_EQ_KTO_NR,DMS_WITHANNOBRANDING,DMS_WITHORIGINS,DMS_XML_ONLY,LKZ
      ,DATEV_CLIENT_ID,DATEV_INTERN_MANDNR,KI_DISABLED,DATEV_UO_INTERN_MANDNR,GMI_API_KEY,GMI_WORKFLOW
  FROM MANDANTEN where MANDANTENNR =? and KANZLEI=? and FIBU=?;

", nMandNrTo.ToString(), nKanzleiNrTo.ToString(), nFibuTo.ToString());
			cmd.Parameters.AddWithValue("", nMandNrFrom);
			cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
			cmd.Parameters.AddWithValue("", nFibuFrom);
			int nExec = cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Copies MANDANTENRECHTE per KUERZEL. The format arguments follow the column order
		/// MANDANT, FIBU, KANZLEI, which differs from the order of the source filter parameters.
		/// </summary>
		private static void CopyMANDANTENRECHTE(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo, int nKanzleiNrFrom, int nKanzleiNrTo, OdbcCommand cmd)
		{
			cmd.Parameters.Clear();
			cmd.CommandText = String.Format(@"insert into MANDANTENRECHTE (KUERZEL, MANDANT, FIBU, KANZLEI)
  select KUERZEL, {0}, {1}, {2} from MANDANTENRECHTE where MANDANT = ? and KANZLEI = ? and FIBU = ?;", nMandNrTo.ToString(), nFibuTo.ToString(), nKanzleiNrTo.ToString());
			cmd.Parameters.AddWithValue("", nMandNrFrom);
			cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
			cmd.Parameters.AddWithValue("", nFibuFrom);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Copies MAND_WF rows at BETRIEBNR 0, keeping WF_NAME and MAND_WF_GUID. FIBU and KANZLEI
		/// are formatted in column order, as in CopyMANDANTENRECHTE.
		/// </summary>
		private static void CopyMAND_WF_Rechte(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo, int nKanzleiNrFrom, int nKanzleiNrTo, OdbcCommand cmd)
		{
			cmd.Parameters.Clear();
			cmd.CommandText = String.Format(@"insert into MAND_WF (WF_NAME, BETRIEBNR, MANDANTENNR, FIBU, KANZLEI, MAND_WF_GUID)
  select WF_NAME, 0, {0}, {1}, {2}, MAND_WF_GUID from MAND_WF where MANDANTENNR = ? and KANZLEI = ? and FIBU = ? and  BETRIEBNR = 0;", nMandNrTo.ToString(), nFibuTo.ToString(), nKanzleiNrTo.ToString());
			cmd.Parameters.AddWithValue("", nMandNrFrom);
			cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
			cmd.Parameters.AddWithValue("", nFibuFrom);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Copies SYS_KI_TAGS at BETRIEBNR 0. In merge mode the target's tags are deleted first, so
		/// afterwards the target holds the source's tags under rebuilt document ids.
		/// </summary>
		private static void CopyKIData(int nMandNrFrom, int nMandNrTo, int nFibuFrom, int nFibuTo, int nKanzleiNrFrom, int nKanzleiNrTo, DBType dbType, OdbcCommand cmd, Boolean bMergeModus)
		{
			cmd.Parameters.Clear();
			if(bMergeModus)
            {
				cmd.CommandText = @"delete from SYS_KI_TAGS 
      where MANDNR = ? and KANZLEI = ? AND FIBU = ? AND BETRIEBNR = 0";
				cmd.Parameters.AddWithValue("", nMandNrTo);
				cmd.Parameters.AddWithValue("", nKanzleiNrTo);
				cmd.Parameters.AddWithValue("", nFibuTo);
				cmd.ExecuteNonQuery();
			}
			cmd.Parameters.Clear();
			if (dbType == DBType.SQLServer)
			{
				// DOKID is rebuilt as 'MND_' + 8-digit target Mandant + '_RECH_' + NR, e.g. target
				// 12 and NR 345 give MND_00000012_RECH_345. On SQL Server, NR is cast to char(24),
				// which pads it with trailing spaces.
				cmd.CommandText = String.Format(@"  insert into SYS_KI_TAGS (DOKID,PAGE,TAG,X,Y,REL,KT,HI,FU,MANDNR,KANZLEI,FIBU,BETRIEBNR,NR,ART)
      select
      'MND_{0}_RECH_' + cast(NR as char(24))
	  ,PAGE,TAG,X,Y,REL,KT,HI,FU,{1},{2},{3},0,NR,ART
      from SYS_KI_TAGS
      where MANDNR = ? and KANZLEI = ? AND FIBU = ? AND BETRIEBNR = 0", nMandNrTo.ToString("00000000"), nMandNrTo, nKanzleiNrTo, nFibuTo);
			}
			else
			{

				// This branch names ID in the column list and supplies 0 for it.
				cmd.CommandText = String.Format(@"insert into SYS_KI_TAGS (ID,DOKID,PAGE,TAG,X,Y,REL,KT,HI,FU,MANDNR,KANZLEI,FIBU,BETRIEBNR,NR,ART)
	  (select 0
,concat('MND_{0}_RECH_',NR )
,PAGE,TAG,X,Y,REL,KT,HI,FU,{1},{2},{3},0,NR,ART
	  from SYS_KI_TAGS
	  where MANDNR = ? and KANZLEI =? AND FIBU=? AND BETRIEBNR=0);", nMandNrTo.ToString("00000000"), nMandNrTo, nKanzleiNrTo, nFibuTo);

			}

			cmd.Parameters.AddWithValue("", nMandNrFrom);
			cmd.Parameters.AddWithValue("", nKanzleiNrFrom);
			cmd.Parameters.AddWithValue("", nFibuFrom);
			cmd.ExecuteNonQuery();
		}


	}
}
