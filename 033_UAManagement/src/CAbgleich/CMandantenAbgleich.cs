/*
 * Copies Mandant records between an XML file and a database reached over ODBC, in both directions.
 * Open must run before Merge or Export, because both pass the shared _odbcConnection field to the
 * Mandant calls. Merge turns each XML row into an insert, update or delete against the stored
 * record found by MANDANTENNR, KANZLEI and the context's Fibu value. Errors from each row are
 * gathered rather than stopping the loop, then joined into one CManageError, and null means
 * success. Export goes the other way and writes every stored record to XML, with each row marked
 * INSERT_OR_UPDATE.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using UAManagement.Helpers;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Fibu.DsXMLMandant;


using UAManagement.Common;

namespace UAManagement.CAbgleich
{
	public class CMandantenAbgleich
	{
		/// <summary>
		/// Stays null until Open runs; Merge and Export pass it to the Mandant calls exactly as it
		/// is.
		/// </summary>
		OdbcConnection _odbcConnection = null;
		private CBaseSystemContext _baseContext;

		public CMandantenAbgleich()
		{
			// The context built here supplies the ODBC connection string used by Open and the Fibu
			// value that Merge and Export cast to int.
			_baseContext = new CBaseSystemContext(null, null);
		}



		/// <summary>
		/// Creates the connection only once and reuses it after that. It opens the connection only
		/// when its state is Closed. It returns false only for an OdbcException; any other
		/// exception type reaches the caller.
		/// </summary>
		public bool Open()
		{
			try
			{
				if (_odbcConnection == null)
				{
					_odbcConnection = new OdbcConnection(_baseContext.ConContext.BririvanConnectionString);
				}

				if (_odbcConnection.State == ConnectionState.Closed)
				{
					_odbcConnection.Open();
				}
			}
			catch (OdbcException)
			{
				return false;
			}
			return true;
		}




		/// <summary>
		/// Returns true only when it actually closed an open connection. The object is kept, so a
		/// later Open reopens the same instance.
		/// </summary>
		public bool Close()
		{
			if ((_odbcConnection != null) && (_odbcConnection.State == ConnectionState.Open))
			{
				_odbcConnection.Close();
				return true;
			}
			return false;
		}





		/// <summary>
		/// Handles each row on its own: any exception inside the try, whether thrown here or turned
		/// from a Mandant error result, becomes one entry in errors, and the loop moves on to the
		/// next row.
		/// </summary>
		public CManageError Merge(MANDANTENDataTable mandanten)
		{
			List<CManageError> errors = new List<CManageError>();

			foreach (MANDANTENRow row in mandanten)
			{
				try
				{
					// The lookup comes before the mode is parsed, because INSERT_OR_UPDATE needs
					// it to choose a mode and each explicit mode needs it to check whether the
					// record exists.
					MandantInfo prevMandant = Mandant.GetById(row.MANDANTENNR, row.KANZLEI, (int)_baseContext.ConContext.Fibu, _odbcConnection);
					OPERATION mode;

					// Upper-casing makes the match case-insensitive, so "insert" matches INSERT.
					// Surrounding spaces are not removed, so " UPDATE" falls through to the
					// invalid-value error.
					string sMode = row.OPERATION.ToUpper();

					if (sMode == OPERATION.UPDATE.ToString())
					{
						mode = OPERATION.UPDATE;
					}
					else if (sMode == OPERATION.INSERT.ToString())
					{
						mode = OPERATION.INSERT;
					}
					else if (sMode == OPERATION.DELETE.ToString())
					{
						mode = OPERATION.DELETE;
					}
					else if (sMode == OPERATION.INSERT_OR_UPDATE.ToString())
					{
						// For example, a row marked INSERT_OR_UPDATE whose number is not yet
						// stored becomes INSERT; if it is already stored, it becomes UPDATE.
						if (prevMandant == null)
						{
							mode = OPERATION.INSERT;
						}
						else
						{
							mode = OPERATION.UPDATE;
						}
					}
					else
					{
						throw new Exception(string.Format("Der Wert '{0}' für das Attribut 'OPERATION' ist ungültig.\n(Wertemenge: '{1}','{2}','{3}','{4}')", sMode, OPERATION.INSERT, OPERATION.UPDATE, OPERATION.DELETE, OPERATION.INSERT_OR_UPDATE));
					}

					if (mode == OPERATION.DELETE)
					{
						if (prevMandant == null)
						{
							throw new Exception("Fehler beim Löschen der Mandantendaten.\nDer angegebene Mandant wurde nicht gefunden!");
						}
						else
						{
							// A failed delete is turned into an exception so it is reported the
							// same way as the other per-row errors.
							CManageError err = Mandant.Delete(row.MANDANTENNR, row.KANZLEI, (int)_baseContext.ConContext.Fibu, _odbcConnection);
							if (err != null)
							{
								throw new Exception(err.ErrorMsg);
							}
						}
					}
					else
					{
						// The key fields are set for both insert and update, and both are written
						// through Mandant.Update at the end of this branch.
						MandantInfo mand = new MandantInfo();
						mand.MANDANTENNR = row.MANDANTENNR;
						mand.KANZLEI = row.KANZLEI;
						mand.FIBU = (int)_baseContext.ConContext.Fibu;

						if (mode == OPERATION.UPDATE)
						{
							if (prevMandant == null)
							{
								throw new Exception("Fehler beim Aktualisieren der Mandantendaten.\nDer angegebene Mandant wurde nicht gefunden!");
							}

							// On update, a null SKTOLEN keeps the stored value and 1 to 8 is
							// accepted. Anything else, including 0, is rejected, unlike the insert
							// rule.
							if (row.IsSKTOLENNull())
							{
								mand.SKTOLEN = prevMandant.SKTOLEN;
							}
							else if ((row.SKTOLEN >= 1) && (row.SKTOLEN <= 8))
							{
								mand.SKTOLEN = row.SKTOLEN;
							}
							else
							{
								throw new Exception(string.Format("Das Attribut mit der Bezeichnung 'SKTOLEN' darf nur Werte zwischen 1 und 8 aufnehmen!", IDB.StrCRLF));
							}

							// From here to the end of the update branch, a null attribute keeps
							// the stored value, so a partial row changes only the fields it
							// carries.
							if (!row.IsBESCHRNull())
							{
								mand.BESCHR = row.BESCHR;
							}
							else
							{
								mand.BESCHR = prevMandant.BESCHR;
							}
							if (!row.IsWIRT_JAHRNull())
							{
								mand.WIRT_JAHR = row.WIRT_JAHR;
							}
							else
							{
								mand.WIRT_JAHR = prevMandant.WIRT_JAHR;
							}

							if (!row.IsBUCHUNGSMONATNull())
							{
								mand.BUCHUNGSMONAT = row.BUCHUNGSMONAT;
							}
							else
							{
								mand.BUCHUNGSMONAT = prevMandant.BUCHUNGSMONAT;
							}

							if (!row.IsDEBIVONNull())
							{
								mand.DEBIVON = row.DEBIVON;
							}
							else
							{
								mand.DEBIVON = prevMandant.DEBIVON;
							}

							if (!row.IsDEBIBISNull())
							{
								mand.DEBIBIS = row.DEBIBIS;
							}
							else
							{
								mand.DEBIBIS = prevMandant.DEBIBIS;
							}

							if (!row.IsKREDIVONNull())
							{
								mand.KREDIVON = row.KREDIVON;
							}
							else
							{
								mand.KREDIVON = prevMandant.KREDIVON;
							}

							if (!row.IsKREDIBISNull())
							{
								mand.KREDIBIS = row.KREDIBIS;
							}
							else
							{
								mand.KREDIBIS = prevMandant.KREDIBIS;
							}

							if (!row.IsUSTIDNull())
							{
								mand.USTID = row.USTID;
							}
							else
							{
								mand.USTID = prevMandant.USTID;
							}

							if (!row.IsBANKKONTONull())
							{
								mand.BANKKONTO = row.BANKKONTO;
							}
							else
							{
								mand.BANKKONTO = prevMandant.BANKKONTO;
							}

							if (!row.IsBANKKONTO2Null())
							{
								mand.BANKKONTO2 = row.BANKKONTO2;
							}
							else
							{
								mand.BANKKONTO2 = prevMandant.BANKKONTO2;
							}

							if (!row.IsBLZNull())
							{
								mand.BLZ = row.BLZ;
							}
							else
							{
								mand.BLZ = prevMandant.BLZ;
							}

							if (!row.IsBLZ2Null())
							{
								mand.BLZ2 = row.BLZ2;
							}
							else
							{
								mand.BLZ2 = prevMandant.BLZ2;
							}

							if (!row.IsIBANNull())
							{
								mand.IBAN = row.IBAN;
							}
							else
							{
								mand.IBAN = prevMandant.IBAN;
							}

							if (!row.IsIBAN2Null())
							{
								mand.IBAN2 = row.IBAN2;
							}
							else
							{
								mand.IBAN2 = prevMandant.IBAN2;
							}

							if (!row.IsFIRMENBEZNull())
							{
								mand.FIRMENBEZ = row.FIRMENBEZ;
							}
							else
							{
								mand.FIRMENBEZ = prevMandant.FIRMENBEZ;
							}

							if (!row.IsSTRASSENull())
							{
								mand.STRASSE = row.STRASSE;
							}
							else
							{
								mand.STRASSE = prevMandant.STRASSE;
							}

							if (!row.IsPLZNull())
							{
								mand.PLZ = row.PLZ;
							}
							else
							{
								mand.PLZ = prevMandant.PLZ;
							}

							if (!row.IsORTNull())
							{
								mand.ORT = row.ORT;
							}
							else
							{
								mand.ORT = prevMandant.ORT;
							}

							if (!row.IsLANDNull())
							{
								mand.LAND = row.LAND;
							}
							else
							{
								mand.LAND = prevMandant.LAND;
							}

							if (!row.IsTEL1Null())
							{
								mand.TEL1 = row.TEL1;
							}
							else
							{
								mand.TEL1 = prevMandant.TEL1;
							}

							if (!row.IsTEL2Null())
							{
								mand.TEL2 = row.TEL2;
							}
							else
							{
								mand.TEL2 = prevMandant.TEL2;
							}

							if (!row.IsFAXNull())
							{
								mand.FAX = row.FAX;
							}
							else
							{
								mand.FAX = prevMandant.FAX;
							}

							if (!row.IsEMAILNull())
							{
								mand.EMAIL = row.EMAIL;
							}
							else
							{
								mand.EMAIL = prevMandant.EMAIL;
							}

							if (!row.IsWEBNull())
							{
								mand.WEB = row.WEB;
							}
							else
							{
								mand.WEB = prevMandant.WEB;
							}

							if (!row.IsPOSTFACHNull())
							{
								mand.POSTFACH = row.POSTFACH;
							}
							else
							{
								mand.POSTFACH = prevMandant.POSTFACH;
							}
						}
						else if (mode == OPERATION.INSERT)
						{
							// A duplicate INSERT fails before any field is copied.
							if (prevMandant != null)
							{
								throw new Exception("Fehler beim Anlegen des Mandanten. Der angegebene Mandant ist bereits vorhanden!");
							}

							// On insert, null or 0 becomes 4, 1 to 8 is kept, and for example 9 is
							// rejected with the range error.
							if (row.IsSKTOLENNull() || (row.SKTOLEN == 0))
							{
								mand.SKTOLEN = 4;
							}
							else if ((row.SKTOLEN >= 1) && (row.SKTOLEN <= 8))
							{
								mand.SKTOLEN = row.SKTOLEN;
							}
							else
							{
								throw new Exception(string.Format("Das Attribut mit der Bezeichnung 'SKTOLEN' darf nur Werte zwischen 1 und 8 aufnehmen!", IDB.StrCRLF));
							}

							// Unlike the update branch, a missing attribute here leaves the
							// field at its default value.
							if (!row.IsBESCHRNull())
								mand.BESCHR = row.BESCHR;

							if (!row.IsWIRT_JAHRNull())
								mand.WIRT_JAHR = row.WIRT_JAHR;

							if (!row.IsBUCHUNGSMONATNull())
								mand.BUCHUNGSMONAT = row.BUCHUNGSMONAT;

							if (!row.IsDEBIVONNull())
								mand.DEBIVON = row.DEBIVON;

							if (!row.IsDEBIBISNull())
								mand.DEBIBIS = row.DEBIBIS;

							if (!row.IsKREDIVONNull())
								mand.KREDIVON = row.KREDIVON;

							if (!row.IsKREDIBISNull())
								mand.KREDIBIS = row.KREDIBIS;

							if (!row.IsUSTIDNull())
								mand.USTID = row.USTID;

							if (!row.IsBANKKONTONull())
								mand.BANKKONTO = row.BANKKONTO;

							if (!row.IsBANKKONTO2Null())
								mand.BANKKONTO2 = row.BANKKONTO2;

							if (!row.IsBLZNull())
								mand.BLZ = row.BLZ;

							if (!row.IsBLZ2Null())
								mand.BLZ2 = row.BLZ2;

							if (!row.IsIBANNull())
								mand.IBAN = row.IBAN;

							if (!row.IsIBAN2Null())
								mand.IBAN2 = row.IBAN2;

							if (!row.IsFIRMENBEZNull())
								mand.FIRMENBEZ = row.FIRMENBEZ;

							if (!row.IsSTRASSENull())
								mand.STRASSE = row.STRASSE;

							if (!row.IsPLZNull())
								mand.PLZ = row.PLZ;

							if (!row.IsORTNull())
								mand.ORT = row.ORT;

							if (!row.IsLANDNull())
								mand.LAND = row.LAND;

							if (!row.IsTEL1Null())
								mand.TEL1 = row.TEL1;

							if (!row.IsTEL2Null())
								mand.TEL2 = row.TEL2;

							if (!row.IsFAXNull())
								mand.FAX = row.FAX;

							if (!row.IsEMAILNull())
								mand.EMAIL = row.EMAIL;

							if (!row.IsWEBNull())
								mand.WEB = row.WEB;

							if (!row.IsPOSTFACHNull())
								mand.POSTFACH = row.POSTFACH;

						}

						// Errors come back through mand.Error rather than as exceptions, so they
						// are turned into exceptions here to join the per-row report.
						Mandant.Update(ref mand, _odbcConnection);
						if (mand.Error != null)
						{
							throw new Exception(mand.Error.ErrorMsg);
						}
					}
				}
				catch (Exception ex)
				{
					// The message holds the row's MANDANTENNR and the exception text, so a
					// combined report can show which rows failed.
					CManageError err = new CManageError();
					err.ErrorMsg = string.Format("Fehler beim Abgleich der Mandantendaten (Mandantennummer:'{0}').\nFehlerbeschreibung:\n{1}", row.MANDANTENNR, ex.Message);

					errors.Add(err);
				}
			}

			CManageError ret = null;

			// For example, two failing rows give one CManageError whose text is the two messages,
			// each followed by a newline. An empty table or a run with no failures returns null.
			if (errors.Count > 0)
			{
				string s = "";
				foreach (CManageError err in errors)
				{
					s += err.ErrorMsg + Environment.NewLine;
				}

				ret = new CManageError(s);
			}

			return ret;
		}




		/// <summary>
		/// Reads the file into a typed MANDANTENDataTable and hands it to the row-based Merge. If
		/// reading fails, it returns the full exception text and does not touch the database.
		/// </summary>
		public CManageError Merge(string sXMLFilePath)
		{
			CManageError ret = null;

			DataTable mandanten = new MANDANTENDataTable();

			try
			{
				mandanten.ReadXml(sXMLFilePath);
			}
			catch (Exception ex)
			{
				ret = new CManageError(string.Format("Fehler beim Lesen der Datei '{0}'!\n\nFehlerbeschreibung:\n\n{1}", sXMLFilePath, ex.ToString()));
				return ret;
			}

			// The variable is declared as DataTable, so it is cast back to the typed table that
			// the other overload expects.
			return Merge(mandanten as MANDANTENDataTable);

		}





		/// <summary>
		/// Loads all records for the context's Fibu value, turns each one into a MANDANTENRow and
		/// writes the table to the given path.
		/// </summary>
		public CManageError Export(string sXMLFilePath)
		{
			MandantInfos mandanten = Mandant.GetAll((int)_baseContext.ConContext.Fibu, _odbcConnection);

			// Stops before any file is written when the load reports an error or returns no list,
			// and returns the load's Error.
			if ((mandanten.Error != null) || (mandanten.Mandanten == null))
			{
				return mandanten.Error;
			}


			List<CManageError> errors = new List<CManageError>();

			MANDANTENDataTable dataTable = new MANDANTENDataTable();

			foreach (var m3000 in mandanten.Mandanten)
			{
				try
				{


					// A record that carries its own error is raised here, so it lands in the catch
					// below and is left out of the table.
					if (m3000.Error != null)
					{
						throw new Exception(m3000.Error.ErrorMsg);
					}

					MANDANTENRow row = dataTable.NewMANDANTENRow();

					row.MANDANTENNR = m3000.MANDANTENNR;
					row.KANZLEI = m3000.KANZLEI;
					m3000.FIBU = (int)_baseContext.ConContext.Fibu;
					row.BESCHR = m3000.BESCHR;
					row.SKTOLEN = m3000.SKTOLEN;
					row.WIRT_JAHR = m3000.WIRT_JAHR;
					row.BUCHUNGSMONAT = m3000.BUCHUNGSMONAT;
					row.DEBIVON = m3000.DEBIVON;
					row.DEBIBIS = m3000.DEBIBIS;
					row.KREDIVON = m3000.KREDIVON;
					row.KREDIBIS = m3000.KREDIBIS;
					row.USTID = m3000.USTID;
					row.BANKKONTO = m3000.BANKKONTO;
					row.BANKKONTO2 = m3000.BANKKONTO2;
					row.BLZ = m3000.BLZ;
					row.BLZ2 = m3000.BLZ2;
					row.IBAN = m3000.IBAN;
					row.IBAN2 = m3000.IBAN2;
					row.FIRMENBEZ = m3000.FIRMENBEZ;
					row.STRASSE = m3000.STRASSE;
					row.PLZ = m3000.PLZ;
					row.ORT = m3000.ORT;
					row.LAND = m3000.LAND;
					row.TEL1 = m3000.TEL1;
					row.TEL2 = m3000.TEL2;
					row.FAX = m3000.FAX;
					row.EMAIL = m3000.EMAIL;
					row.WEB = m3000.WEB;
					row.POSTFACH = m3000.POSTFACH;
					// Marking rows INSERT_OR_UPDATE lets Merge load the file into a database
					// whether or not each record already exists there.
					row.OPERATION = OPERATION.INSERT_OR_UPDATE.ToString();

					dataTable.Rows.Add(row);
				}
				catch (Exception ex)
				{
					CManageError err = new CManageError();
					err.ErrorMsg = string.Format("Fehler beim Export der Mandantendaten (Mandantennummer:'{0}').\nFehlerbeschreibung:\n{1}", m3000.MANDANTENNR, ex.Message);

					errors.Add(err);
				}
			}

			CManageError ret = null;

			try
			{
				// WriteSchema puts the table schema into the file along with the data. A failure
				// here is the only outcome reported through ret.
				dataTable.WriteXml(sXMLFilePath, XmlWriteMode.WriteSchema);
			}
			catch (Exception ex)
			{
				ret = new CManageError(string.Format("Fehler beim Schreiben der Datei '{0}'!\n\nFehlerbeschreibung:\n\n{1}", sXMLFilePath, ex.ToString()));
			}

			return ret;

		}
	}
}
