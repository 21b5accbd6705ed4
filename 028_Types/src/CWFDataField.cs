/*
 * Describes one data field of a workflow template: its name, .NET type, linked archive field,
 * visibility kind, label and field art. Both constructors take an ODBC connection and query the
 * FELDER table while building the object. FieldArt comes from the type and, for strings, the
 * archive field's ART; HasAppendedField comes from its APPENDED_FLAG. CanDelete returns true only
 * when WFTEMPLATEFIELDS has no row with the field's guid, and it caches that answer on the
 * instance. The static GetTypeFromString maps a field art back to a .NET type, roughly reversing
 * GetArtFromTyp.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using System.Runtime.Serialization;
using UAManagement.Helpers;
using UAManagement.Server;

namespace Types
{
    [Serializable()]
    [KnownType(typeof(CWFData))]
    [DataContract()]
    public class CWFDataField
    {
        /// <summary>
        /// The values 1, 2 and 4 are distinct bits, though the enum has no Flags attribute; new
        /// fields default to Versteckt.
        /// </summary>
        public enum FieldTypes
        {
            /// <summary>
            /// Versteckt.
            /// </summary>
            Versteckt = 1,

            /// <summary>
            /// Bearbeiten.
            /// </summary>
            Bearbeiten = 2,

            /// <summary>
            /// Information.
            /// </summary>
            Information = 4
        }

        string _sName = string.Empty;
        string _sArcField = string.Empty;
        /// <summary>
        /// 32 hex digits without hyphens when the first constructor generates it, otherwise
        /// whatever string the caller passes.
        /// </summary>
        string _guid;
        string _templateGuid;
        Type _typ;
        FieldTypes _FieldTypesEnum = FieldTypes.Versteckt;
        string _sFieldLabel = string.Empty;
        /// <summary>
        /// Overwritten by both constructors through GetArtFromTyp.
        /// </summary>
        enumMaskenElemente _nFieldArt = enumMaskenElemente.STRING;
        bool _bHasAppendedField = false;
        /// <summary>
        /// HasPflichtFeld is never set by the constructors and stays false until assigned.
        /// </summary>
        bool _bHasPflichtFeld = false;
        /// <summary>
        /// _bCanDelete caches the database check, and _bIsDBChecked tells whether that check has
        /// run.
        /// </summary>
        bool _bCanDelete = false;
        bool _bIsDBChecked = false;

        /// <summary>
        /// Creates a field with a fresh guid. The connection must already be open, because
        /// GetArtFromTyp and GetAppendedFlag run readers on it. _sArcField is assigned before those
        /// calls because both read it.
        /// </summary>
        public CWFDataField(string sName, Type typ, string sArcField, FieldTypes fieldtype, string sLabel, string sTemplateId, OdbcConnection con)
        {
            _sName = sName;
            _typ = typ;
            _sArcField = sArcField;
            _guid = System.Guid.NewGuid().ToString("N");
            _FieldTypesEnum = fieldtype;
            _sFieldLabel = sLabel;
            _templateGuid = sTemplateId;
            _nFieldArt = GetArtFromTyp(typ, con);
            _bHasAppendedField = GetAppendedFlag(con);
            
        }

        /// <summary>
        /// Same steps as the other constructor, but the guid comes from the caller instead of being
        /// generated.
        /// </summary>
        public CWFDataField(string guid, string sName, Type typ, string sArcField, FieldTypes fieldtype, string sLabel, string sTemplateId, OdbcConnection con)
        {
            _sName = sName;
            _typ = typ;
            _sArcField = sArcField;
            _guid = guid;
            _FieldTypesEnum = fieldtype;
            _sFieldLabel = sLabel;
            _templateGuid = sTemplateId;
            _nFieldArt = GetArtFromTyp(typ, con);
            _bHasAppendedField = GetAppendedFlag(con);
    }

        /// <summary>
        /// True only when FELDER has a row for the archive field whose APPENDED_FLAG reads as "1".
        /// An empty or whitespace archive field skips the query, any query error gives false, and
        /// only the first returned row is read.
        /// </summary>
        private bool GetAppendedFlag(OdbcConnection con)
        {
            bool bFlag = false;
            if (!string.IsNullOrWhiteSpace(_sArcField))
            {
                OdbcCommand cmdAppend = new OdbcCommand("SELECT DISTINCT APPENDED_FLAG, NAME  FROM FELDER WHERE (NAME = ?)", con);
                // ODBC binds positional ? markers, so the parameter name is ignored and only the
                // order of added parameters counts.
                cmdAppend.Parameters.AddWithValue("", _sArcField);
                try
                {
                    using (OdbcDataReader rdrAppend = cmdAppend.ExecuteReader())
                    {
                        if (rdrAppend.Read())
                        {
                            bFlag = rdrAppend["APPENDED_FLAG"].ToString() == "1";
                        }
                        else
                        {
                            bFlag = false;
                        }
                    }
                }
                catch (Exception)
                {
                    bFlag = false;
                }
            }
            return bFlag;
        }

        [DataMember()]
        public string Guid { get { return _guid; } set { _guid = value; } }

        [DataMember()]
        public string TemplateGuid { get { return _templateGuid; } set { _templateGuid = value; } }

        [DataMember()]
        public string Name { get { return _sName; } set { _sName = value; } }

        [DataMember()]
        public string ArcField { get { return _sArcField; } set { _sArcField = value; } }

        [DataMember()]
        public Type Typ { get { return _typ; } set { _typ = value; } }

        [DataMember()]
        public FieldTypes FieldTypesEnum { get { return _FieldTypesEnum; } set { _FieldTypesEnum = value; } }

        [DataMember()]
        public string FieldLabel { get { return _sFieldLabel; } set { _sFieldLabel = value; } }

        [DataMember()]
        public enumMaskenElemente FieldArt { get { return _nFieldArt; } set { _nFieldArt = value; } }

        [DataMember()]
        public bool HasAppendedField { get { return _bHasAppendedField; } set { _bHasAppendedField = value; } }

        [DataMember()]
        public bool HasPflichtFeld { get { return _bHasPflichtFeld; } set { _bHasPflichtFeld = value; } }

        /// <summary>
        /// Kann die CWFDataField gelöscht werden, d.h. gibt es noch einen Eintrag in der DB der auf die _guid verweist.
        /// </summary>
        /// <param name="sysContext"></param>
        /// <returns></returns>
        public bool CanDelete(Dralalio.Context.CSystemContext sysContext)
        {
            // Returns the cached answer after the first check. When the connection cannot be
            // opened it returns false without caching, so a later call tries again.
            if (!_bIsDBChecked)
            {
                OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD);

                try
                {
                    con.Open();    
                }
                catch (Exception)
                {
                    return false;
                }

                _bCanDelete = CanDelete(con);
                if (con.State == System.Data.ConnectionState.Open)
                {
                    con.Close();
                }
            }
            return _bCanDelete;
        }

        /// <summary>
        /// Kann die CWFDataField gelöscht werden, d.h. gibt es noch einen Eintrag in der DB der auf die _guid verweist.
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public bool CanDelete(OdbcConnection con)
        {
            // True when no WFTEMPLATEFIELDS row has FIELD_ID equal to this guid, false when one
            // exists; query exceptions reach the caller. It sets _bIsDBChecked but not
            // _bCanDelete, so after a direct call the context overload returns the stored
            // _bCanDelete. That value is false unless an earlier context call saved a result.
            bool bYouCanDelete = false;

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "SELECT FIELD_ID FROM WFTEMPLATEFIELDS WHERE FIELD_ID = ?";
            cmd.Parameters.AddWithValue("", _guid);

            OdbcDataReader rdr = cmd.ExecuteReader();
            if (rdr.Read())
            {
                bYouCanDelete = false;
            }
            else
            {
                bYouCanDelete = true;
            }
            if (!rdr.IsClosed)
            {
                rdr.Close();
            }
            _bIsDBChecked = true;
            return bYouCanDelete;
        }


        /// <summary>
        /// Maps a field art to a .NET type. STRING, KOMBINATION, SELECT, AUTOSELECT and
        /// PERSONENFELD_KUERZEL give string, and DATE and DATETIME give DateTime. BOOLEAN, GP, PIC,
        /// AUTO_GP and any unlisted value give null.
        /// </summary>
        public static Type GetTypeFromString(enumMaskenElemente nArt)
        {
            Type t = null;
            switch (nArt)
            {
                case enumMaskenElemente.STRING:
                case enumMaskenElemente.KOMBINATION :
                    t = typeof(string);
                    break;
                case enumMaskenElemente.INT:
                    t = typeof(int);
                    break;
                case enumMaskenElemente.BOOLEAN:
                    break;
                case enumMaskenElemente.FLOAT:
                    t = typeof(float);
                    break;
                case enumMaskenElemente.GP:
                    break;
                case enumMaskenElemente.DATE:
                case enumMaskenElemente.DATETIME :
                    t = typeof(DateTime);
                    break;
                case enumMaskenElemente.SPLIT:
                    t = typeof(SplitField);
                    break;
                case enumMaskenElemente.CUSTOM_SPLIT:
                    t = typeof(CustomSplitField);
                    break;
                case enumMaskenElemente.MASK_SELECTOR:
                    t = typeof(MaskSelectorField);
                    break;
                case enumMaskenElemente.SELECT:
                case enumMaskenElemente.AUTOSELECT :
                case enumMaskenElemente.PERSONENFELD_KUERZEL :
                    t = typeof(string);
                    break;
                case enumMaskenElemente.PIC:
                    break;
                case enumMaskenElemente.AUTO_GP:
                    break;
            }
            return t;
        }

        /// <summary>
        /// Maps a type to a field art by its full name; typeof(int) gives INT, and an unlisted type
        /// such as bool falls back to STRING. For a string with an archive field, the ART of the
        /// matching FELDER row replaces STRING. Errors in that query are not caught here and reach
        /// the constructor.
        /// </summary>
        public enumMaskenElemente GetArtFromTyp(Type typ, OdbcConnection con)
        {
            enumMaskenElemente nResult;
            switch (typ.ToString())
            {
                case "System.String":
                    nResult = enumMaskenElemente.STRING;

                    if (!String.IsNullOrEmpty(_sArcField))
                    {
                        OdbcCommand cmd = new OdbcCommand("select ART from FELDER where NAME=?", con);
                        cmd.Parameters.AddWithValue("", _sArcField);
                        using (OdbcDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                nResult = (enumMaskenElemente)rdr["ART"];
                            }
                        }
                    }
                    break;
                case "System.Int32":
                    nResult = enumMaskenElemente.INT;
                    break;
                case "System.DateTime":
                    nResult = enumMaskenElemente.DATETIME;
                    break;
                case "System.Single":
                    nResult = enumMaskenElemente.FLOAT;
                    break;
                case "Types.SplitField":
                    nResult = enumMaskenElemente.SPLIT;
                    break;
                case "Types.CustomSplitField":
                    nResult = enumMaskenElemente.CUSTOM_SPLIT;
                    break;
                case "Types.MaskSelectorField":
                    nResult = enumMaskenElemente.MASK_SELECTOR;
                    break;

                default:
                    nResult = enumMaskenElemente.STRING;
                    break;
            }
            return nResult;
        }

    }
}
