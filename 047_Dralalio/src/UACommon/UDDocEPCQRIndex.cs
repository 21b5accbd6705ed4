/*
 * Caches a single EPCQR index record (fields Z01 to Z11) for one document and moves it between the
 * live table and the archive through UDDocEPCQR. Load and TransferFromArchive fill the cache by
 * calling Get with the archive flag false or true. Save and SaveAs replace the stored row by
 * deleting it and then inserting from the cache. TransferToArchive inserts the cache into the
 * archive. While the cache is null, Save, SaveAs and TransferToArchive return true without
 * touching the database.
 */
using UAManagement.Fibu;
using System.Data.Odbc;
using System.Data.OleDb;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement;
using UAManagement.Context;

namespace Dralalio.UACommon
{
    public class UDDocEPCQRIndex :  IExtendedDocIndex, IInfoData<UDDocEPCQRInfo>, IArchiveTransfer
    {
        /// <summary>
        /// Cached record; null until Load, TransferFromArchive or SetInfoData fills it, and reset
        /// to null after a successful Delete.
        /// </summary>
        UDDocEPCQRInfo _Data = null;
        /// <summary>
        /// Changed only by the two archive transfer methods; Load does not reset it.
        /// </summary>
        protected bool _IsArchived = false;
        public UDDocEPCQRIndex(CBaseSystemContext baseSystemContext, string docUID)
            : base(baseSystemContext, docUID)
        {
            _BaseSystemContext = baseSystemContext;
            this.DocUID = docUID;
        }

        public override string DocUID
        {
            get
            {
                return base.DocUID;
            }
            set
            {
                base.DocUID = value;
            }
        }
        /// <summary>
        /// Copies the stored live-table row (archive flag false) from this DocUID to sNewUID,
        /// turning the BoolResult into a bool.
        /// </summary>
        public override bool DB_CopyTo(OdbcConnection con, string sNewUID)
        {
            return BoolResult.ToBool(UDDocEPCQR.DB_CopyTo(false, this.DocUID, sNewUID, con));
        }


        /// <summary>
        /// Deletes the live row over its own connection, built from ConnStrUD, instead of the conn
        /// argument. The cache is cleared only when the delete succeeded, so after a failure the
        /// in-memory data remains.
        /// </summary>
        public override bool Delete(OdbcConnection conn)
        {
            using (OdbcConnection Con = new OdbcConnection(this._BaseSystemContext.ConContext.ConnStrUD))
            {
                bool bRet = BoolResult.ToBool(UDDocEPCQR.Delete(false, this.DocUID, Con));
                if (bRet)
                {
                    _Data = null;
                }
                return bRet;
            }            
        }

        public UDDocEPCQRInfo GetInfoData()
        {
            return _Data;
        }

        /// <summary>
        /// Success depends only on Get reporting no error; the cache is overwritten with whatever
        /// Get returns.
        /// </summary>
        public override bool Load(OdbcConnection conn)
        {
            using (OdbcConnection Con = new OdbcConnection(this._BaseSystemContext.ConContext.ConnStrUD))
            {                
                CManageError error;
                _Data = UDDocEPCQR.Get(false, this.DocUID, Con, out error);
                return error == null;
            }
        }

        /// <summary>
        /// Delete followed by insert acts as a replace. The delete result is ignored, so only the
        /// insert decides the return value.
        /// </summary>
        public override bool Save(OdbcConnection con)
        {
            if (_Data != null)
            {
                UDDocEPCQR.Delete(false, this.DocUID, con);
                UDDocEPCQRInfo Info;
                return BoolResult.ToBool(UDDocEPCQR.Insert(false, this.DocUID, out Info, con,
                            _Data.Z01, _Data.Z02, _Data.Z03, _Data.Z04, _Data.Z05, _Data.Z06, _Data.Z07, _Data.Z08, _Data.Z09, _Data.Z10, _Data.Z11
                            ));
            }
            else return true;
        }
        /// <summary>
        /// Writes the cached record under sNewDocUID, replacing any row stored there; this object's
        /// DocUID stays unchanged.
        /// </summary>
        public override bool SaveAs(OdbcConnection con, string sNewDocUID)
        {
            if (_Data != null)
            {
                UDDocEPCQR.Delete(false, sNewDocUID, con);
                UDDocEPCQRInfo Info;
                return BoolResult.ToBool(UDDocEPCQR.Insert(false, sNewDocUID, out Info, con,
                            _Data.Z01, _Data.Z02, _Data.Z03, _Data.Z04, _Data.Z05, _Data.Z06, _Data.Z07, _Data.Z08, _Data.Z09, _Data.Z10, _Data.Z11
                            ));
            }
            else return true;
        }

        public void SetInfoData(UDDocEPCQRInfo infoData)
        {
            _Data = infoData;
        }
        #region IArchiveTransfer-Member

        public bool IsArchived
        {
            get
            {
                return _IsArchived;
            }
        }

        /// <summary>
        /// Reads from the archive (flag true). IsArchived becomes true only when there is no error
        /// and a record came back.
        /// </summary>
        public bool TransferFromArchive(string archiveDocUID)
        {
            if (string.IsNullOrEmpty(archiveDocUID)) return false;

            using (OdbcConnection Con = new OdbcConnection(this._BaseSystemContext.ConContext.ConnStrUD))
            {
                Con.Open();
                CManageError error;

                _Data = UDDocEPCQR.Get(true, archiveDocUID, Con, out error);

                _IsLoaded = error == null;
                _IsArchived = error == null && _Data != null;
                return error == null;
            }
        }
        /// <summary>
        /// With an empty cache this returns true and writes nothing. Otherwise IsArchived reflects
        /// the insert result.
        /// </summary>
        public bool TransferToArchive(string archiveDocUID)
        {
            if (string.IsNullOrEmpty(archiveDocUID)) return false;

            if (_Data == null)
            {
                return true;
            }


            using (OdbcConnection Con = new OdbcConnection(this._BaseSystemContext.ConContext.ConnStrUD))
            {
                Con.Open();

                BoolResult bQrRes;
                UDDocEPCQRInfo drqr;
                bQrRes = UDDocEPCQR.Insert(true, archiveDocUID, out drqr, Con, _Data.Z01, _Data.Z02, _Data.Z03, _Data.Z04, _Data.Z05, _Data.Z06, _Data.Z07, _Data.Z08, _Data.Z09, _Data.Z10, _Data.Z11);

                _IsArchived = BoolResult.ToBool(bQrRes);


                return BoolResult.ToBool(bQrRes);
            }
        }

        #endregion
    }
}
