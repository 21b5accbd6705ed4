/*
 * Defines the base for extra index data attached to a document identified by a UID string.
 * Subclasses implement load, save, save-as, delete and copy against a caller-supplied ODBC
 * connection. The parameterless wrappers here open a fresh connection from the context's ConnStrUD
 * string, delegate to those overloads and dispose the connection when they return. _IsLoaded is
 * left for subclasses to set; the base only reports it.
 */
using System.Data.Odbc;
using UAManagement.Context;

namespace Dralalio.UACommon.ExtendedDocIndex
{
    public abstract class IExtendedDocIndex
    {
        protected bool                 _IsLoaded;
        protected CBaseSystemContext   _BaseSystemContext;
        /// <summary>
        /// Read and written only through the virtual DocUID property, so subclasses reach it via
        /// that property.
        /// </summary>
        private   string               _DocUID;


        public abstract bool Load(OdbcConnection conn);

        public abstract bool Save(OdbcConnection conn);

        public abstract bool SaveAs(OdbcConnection conn, string sDocUID);

        public abstract bool Delete(OdbcConnection conn);

        public abstract bool DB_CopyTo(OdbcConnection conn, string sNewUID);


        public bool IsLoaded
        { 
            get
            {
                return _IsLoaded;
            }
        }

        public virtual string DocUID
        {
            get
            {
                return _DocUID;
            }
            set
            {
                _DocUID = value;
            }
        }

        protected IExtendedDocIndex(CBaseSystemContext baseSystemContext, string docUID)
        {
            _BaseSystemContext = baseSystemContext;
            _DocUID            = docUID;
        }

        /// <summary>
        /// Each wrapper opens its own connection, so two calls run on separate connections and
        /// share no transaction.
        /// </summary>
        public bool Load()
        {
            using ( OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD) )
            {
                conn.Open();
                return Load(conn);
            }
        }

        public bool Save()
        {
            using ( OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD) )
            {
                conn.Open();
                return Save(conn);
            }
        }

        public bool SaveAs(string sDocUID)
        {
            using ( OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD) )
            {
                conn.Open();
                return SaveAs(conn, sDocUID);
            }
        }

        public bool Delete()
        {
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                return Delete(conn);
            }
        }
    }
}
