/*
 * Maps batches of UDKostenStelleInfo objects onto the static calls of
 * UAManagement.Fibu.CKostenStelle, scoping every call by the three numbers given to the
 * constructor plus the Fibu value read from a CSystemContext. Each public operation opens its own
 * ODBC connection from ConnStrUD, uses it for the whole batch and disposes it via using. Library
 * failures are returned as a BoolResult or result object carrying a CManageError, and batch
 * methods stop at the first failing entry. GetAll and KonvertToWrpInfo turn library records into
 * the wrapper type, while Update reads each stored record, compares it and writes back only the
 * ones that changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement;

namespace Dralalio.UACommonUD
{
    public class CUDKostenStelle
    {
        /// <summary>
        /// The numeric values match the ART integers the library uses: casts to int pass them on,
        /// and KonvertToWrpInfo maps 1 and 2 back.
        /// </summary>
        public enum KStArt : int
        {
            KOST1 = 1,
            KOST2 = 2,
        }

        #region Variablen

        /// <summary>
        /// Created once per instance in the constructor; every operation reads its connection
        /// string from it.
        /// </summary>
        private CSystemContext _sysContext = null;
        private Int32 _nMandNr = -1;
        private Int32 _nKanzlei = 0;
        private Int32 _nFibu = 0;
        private Int32 _nBetriebNr = 0;


        #endregion

        #region Konstruktoren und Destruktor

        public CUDKostenStelle(Int32 nMandNr, Int32 nKanzlei, Int32 nBetriebNr)
        {
            _sysContext = new CSystemContext();

            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            // Fibu is read once here, so the instance keeps this value for all later calls.
            _nFibu = (int)_sysContext.Data.Fibu;
            _nBetriebNr = nBetriebNr;
        }

        #endregion

        #region öffentliche Methoden

        public BoolResult Create(UDKostenStelleInfo[] kostenStellen)
        {
            BoolResult res = new BoolResult();

            // One connection serves the whole batch and is disposed when the using block ends,
            // including on the early return.
            using (OdbcConnection odbcConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();

                foreach (UDKostenStelleInfo kostenStelle in kostenStellen)
                {
                    var createRes = UAManagement.Fibu.CKostenStelle.Create(_nMandNr, _nKanzlei, _nFibu, _nBetriebNr, kostenStelle.Kostenstelle, kostenStelle.Beschreibung, (int)kostenStelle.Art, odbcConn, null, kostenStelle.Schlagwoerter);
                    // Stops at the first failing entry: entries before it have already been passed
                    // to Create, and later ones are not attempted.
                    if (createRes.Error != null)
                    {
                        res.Result = false;
                        res.Error = createRes.Error;
                        return res;
                    }
                }
            }

            // On success the BoolResult is returned as constructed, without assigning Result.
            return res;
        }

        public BoolResult Delete(UDKostenStelleInfo[] kostenStellen)
        {
            BoolResult res = new BoolResult();
            
            using (OdbcConnection odbcConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();

                foreach (UDKostenStelleInfo kostenStelle in kostenStellen)
                {
                    var deleteErr = UAManagement.Fibu.CKostenStelle.Delete(
                        _nMandNr,
                        _nKanzlei,
                        _nFibu,
                        _nBetriebNr,
                        kostenStelle.Kostenstelle,
                        (int)kostenStelle.Art,
                        odbcConn,
                        true);

                    // Delete returns the error itself, with null meaning success, so the first
                    // non-null error ends the loop after earlier deletions were already issued.
                    if (deleteErr != null)
                    {
                        res.Result = false;
                        res.Error = deleteErr;
                        return res;
                    }
                }
            }

            res.Result = true;
            return res;

        }

        public UDKostenStelleInfosResult GetAll()
        {
            UDKostenStelleInfosResult res = new UDKostenStelleInfosResult();
            List<UDKostenStelleInfo> kostenStellen = null;

            using (OdbcConnection odbcConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();

                var allFibuKstRes = UAManagement.Fibu.CKostenStelle.GetByMandant(_nMandNr, _nKanzlei, _nFibu, _nBetriebNr, odbcConn);
                // On a library error KostenStellen stays null, and the message gets a cancellation
                // prefix and a line break before the library text.
                if (allFibuKstRes.Error != null)
                {
                    res.Error = new CManageError(string.Format("Der Vorgang wurde abgebrochen.{0}{1} ", Environment.NewLine, allFibuKstRes.Error.ErrorMsg));
                }
                else
                {
                    // A null library result yields neither entries nor an error; an empty one
                    // yields an empty array.
                    if (allFibuKstRes.Result != null)
                    {
                        kostenStellen = new List<UDKostenStelleInfo>();
                        foreach (var kostenStelle in allFibuKstRes.Result)
                        {
                            UDKostenStelleInfo kst = KonvertToWrpInfo(kostenStelle);
                            kostenStellen.Add(kst);
                        }
                    }
                }
            }

            if (kostenStellen != null)
                res.KostenStellen = kostenStellen.ToArray();

            return res;
        }

        /// <summary>
        /// Konvertiert eine Kostenstelle von UAManagement.Fibu.KostenStelleInfo zu UDKostenStelleInfo
        /// </summary>
        /// <param name="kostenStelle"></param>
        /// <returns></returns>
        public static UDKostenStelleInfo KonvertToWrpInfo(UAManagement.Fibu.KostenStelleInfo kostenStelle)
        {
            var wrpKST = new UDKostenStelleInfo()
            {
                Kostenstelle = kostenStelle.KOSTENSTELLE,
                Beschreibung = kostenStelle.BEZEICHNUNG
            };

            // An ART value other than 1 or 2 leaves Art at default(KStArt), which is 0 and is not
            // a named member.
            switch (kostenStelle.ART)
            {
                case 1:
                    wrpKST.Art = KStArt.KOST1;
                    break;
                case 2:
                    wrpKST.Art = KStArt.KOST2;
                    break;
            }

            // Only the keyword strings are copied; a null keyword array stays null on the wrapper.
            if (kostenStelle.SCHLAGWOERTER != null)
            {
                wrpKST.Schlagwoerter = new string[kostenStelle.SCHLAGWOERTER.Length];
                for (int i = 0; i < kostenStelle.SCHLAGWOERTER.Length; i++)
                {
                    wrpKST.Schlagwoerter[i] = kostenStelle.SCHLAGWOERTER[i].SCHLAGWORT;
                }
            }

            return wrpKST;
        }

        public BoolResult Update(UDKostenStelleInfo[] kostenStellen)
        {
            BoolResult res = new BoolResult();

            using (OdbcConnection odbcConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();

                // Changed records are collected first and written in a second loop, so a missing
                // or failing lookup aborts before any Update call is made.
                var kostTmpList = new List<UAManagement.Fibu.KostenStelleInfo>();

                foreach (UDKostenStelleInfo kostenStelle in kostenStellen)
                {
                    var kstFibuRes = UAManagement.Fibu.CKostenStelle.GetByPKey(_nMandNr, _nKanzlei, _nFibu, _nBetriebNr, kostenStelle.Kostenstelle, (int)kostenStelle.Art, odbcConn, true);
                    // The error text treats a null lookup result as a key and Art pair that does
                    // not exist; it is checked before Error so that kstFibuRes is never
                    // dereferenced when null.
                    if (kstFibuRes == null)
                    {
                        res.Result = false;
                        res.Error = new CManageError(string.Format("Der Updatevorgang wurde abgebrochen.{0}Die Kostenstelle '{1}' existiert nicht.", Environment.NewLine, kostenStelle.Kostenstelle));
                        return res;
                    }

                    if (kstFibuRes.Error != null)
                    {
                        res.Result = false;
                        res.Error = new CManageError(string.Format("Der Updatevorgang wurde abgebrochen.{0}{1} ", Environment.NewLine, kstFibuRes.Error.ErrorMsg));
                        return res;
                    }

                    bool bDescrEqual = kostenStelle.Beschreibung == kstFibuRes.BEZEICHNUNG;

                    // Die Schlagworte vergleichen
                    bool bSchlagworteEqual = false;
                    // A null input array counts as unchanged. Otherwise both arrays must have the
                    // same length, and each input word must occur in the stored list, so order is
                    // ignored: ["x","y"] against stored ["y","x"] is equal. A stored null array
                    // matches only an empty input array.
                    if (kostenStelle.Schlagwoerter == null)
                        bSchlagworteEqual = true;
                    else if (kstFibuRes.SCHLAGWOERTER != null && kstFibuRes.SCHLAGWOERTER.Length == kostenStelle.Schlagwoerter.Length)
                    {
                        bSchlagworteEqual = true;
                        foreach (string sw in kostenStelle.Schlagwoerter)
                        {
                            var swRes = kstFibuRes.SCHLAGWOERTER.FirstOrDefault(f => f.SCHLAGWORT == sw);
                            if (swRes == null)
                            {
                                bSchlagworteEqual = false;
                                break;
                            }
                        }
                    }
                    else if (kstFibuRes.SCHLAGWOERTER == null && kostenStelle.Schlagwoerter.Length == 0)
                        bSchlagworteEqual = true;


                    // Records whose description and keywords both match are skipped and never sent
                    // to Update.
                    if(!bDescrEqual || !bSchlagworteEqual)
                    {
                        if(!bDescrEqual)
                            kstFibuRes.BEZEICHNUNG = kostenStelle.Beschreibung;

                        if (!bSchlagworteEqual)
                        {
                            // Reached only with a non-null input array, since a null one was
                            // treated as equal above; each new entry is tied to the stored record
                            // by setting ID_GRUPPE to its ID.
                            List<UAManagement.Fibu.CSys_SchlagwortInfo> schlagworte = new List<UAManagement.Fibu.CSys_SchlagwortInfo>();
                            for (int i = 0; i < kostenStelle.Schlagwoerter.Length; i++)
                            {
                                var newSW = new UAManagement.Fibu.CSys_SchlagwortInfo()
                                {
                                    ID_GRUPPE = kstFibuRes.ID,
                                    SCHLAGWORT = kostenStelle.Schlagwoerter[i]
                                };

                                schlagworte.Add(newSW);
                            }
                            kstFibuRes.SCHLAGWOERTER = schlagworte.ToArray();
                        }
                        else
                        {
                            // When only the description differs, the record is sent with
                            // SCHLAGWOERTER set to null.
                            kstFibuRes.SCHLAGWOERTER = null;
                        }

                        kostTmpList.Add(kstFibuRes);
                    }
                }

                // Writes run in collection order on the same connection; the first failure ends
                // the loop after earlier records were already updated.
                for (int i = 0; i < kostTmpList.Count; i++)
                {
                    var kostIRes = UAManagement.Fibu.CKostenStelle.Update(kostTmpList[i], odbcConn);
                    if (kostIRes.Error != null)
                    {
                        res.Result = false;
                        res.Error = new CManageError(string.Format("Der Updatevorgang wurde abgebrochen.{0}{1} ", Environment.NewLine, kostIRes.Error.ErrorMsg));
                        return res;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Holt die Beschreibung einer Kostenstelle aus der Fibu-DB.
        /// </summary>
        /// <param name="sKostenstelle"></param>
        public StringResult GetDescription(string sKostenstelle, KStArt art)
        {
            using (var odbcConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();
                // The library result is returned as is; the using block disposes the connection
                // after the call returns.
                return UAManagement.Fibu.CKostenStelle.GetDescription(_nMandNr, _nKanzlei, _nFibu, _nBetriebNr, sKostenstelle, (int)art, odbcConn);
            }
        }

        public BoolResult ExportXML(string sFilePath, KStArt art)
        {
            BoolResult res = new BoolResult();

            using (var odbcConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();
                // A null error means success; otherwise it is copied into the BoolResult and
                // Result is set to false.
                CManageError err = UAManagement.Fibu.CKostenStelle.ExportXML2(sFilePath, _nMandNr, _nKanzlei, _nFibu, _nBetriebNr, (int)art, odbcConn);
                if (err != null)
                {
                    res.Result = false;
                    res.Error = err;
                    return res;
                }
            }

            res.Result = true;
            return res;
        }

        public BoolResult ImportXML(string sFilePath, KStArt art)
        {
            BoolResult res = new BoolResult();

            using (var odbcConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();
                // Same pattern as ExportXML, with ImportXml2 and Art passed as its int value.
                CManageError err = UAManagement.Fibu.CKostenStelle.ImportXml2(sFilePath, _nMandNr, _nKanzlei, _nFibu, _nBetriebNr, (int)art, odbcConn);
                if (err != null)
                {
                    res.Result = false;
                    res.Error = err;
                    return res;
                }
            }

            res.Result = true;
            return res;
        }
        #endregion

    }
}
