/*
 * Holds a workflow data template: its row in WFTEMPLATE (id, name, description, XAML file name)
 * and its ordered data fields, which are linked through WFTEMPLATEFIELDS and serialized as a data
 * contract. Static methods create templates by writing a default XAML file under the workflow
 * Templates folder and inserting a row, or load one by id or by name. Instance methods load the
 * header and fields, insert, remove and swap fields, and save or delete the template. Most
 * operations come in pairs: one overload opens its own ODBC connection from the system context's
 * ConnStrUD and calls the overload that takes a connection. The field methods treat a field's
 * index in _fields as its POS value in WFTEMPLATEFIELDS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Data.Odbc;
using System.Runtime.Serialization;
using common_cs;
using UAManagement;
using UAManagement.Helpers;
using Dralalio.Context;

namespace Types
{
    /// <summary>
    /// Only the [DataMember] properties are serialized. When the data contract serializer builds an
    /// instance it runs no constructor, so _sysContext stays null and _fields is created only by
    /// the DataFields setter.
    /// </summary>
    [DataContract]
    public class CWFDataTemplate
    {
        #region Members
        /// <summary>
        /// Template id. It is stored as SYS_ID in WFTEMPLATE and as TEMPLATE_ID in WFTEMPLATEFIELDS
        /// and WF_PFLICHTFELDER. Initialize replaces an empty value with a new Guid in "N" format
        /// (32 hex digits, no hyphens).
        /// </summary>
        private String _guid;

        private string _sName = String.Empty;
        private string _sDescription = String.Empty;
	    private String _sXAML = string.Empty;

        /// <summary>
        /// Fields in POS order. LoadFieldsFromDB, InsertField, SwapField and RemoveField keep each
        /// entry's list index equal to its stored POS.
        /// </summary>
        private List<CWFDataField> _fields;

        /// <summary>
        /// Set to true only by LoadFieldsFromDB(con) or the FieldsLoaded setter. InsertField loads
        /// the fields first when this is false, and SaveFieldsToDB refuses to run while it is
        /// false.
        /// </summary>
        private bool _bFieldsLoaded;

        /// <summary>
        /// Provides ConnStrUD to every overload that opens its own connection.
        /// Delete(CSystemContext) is the exception and uses its argument instead.
        /// </summary>
        CSystemContext _sysContext;

        /// <summary>
        /// Set only through the constructor or the property. No database method here reads or
        /// writes it.
        /// </summary>
        private bool _bIsUsedByWorkflow;

        #endregion

        
        [DataMember]
        public String Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [DataMember]
        public CWFDataField[] DataFields
        {
            // ToArray returns a new array on each call, so changing the returned array does not
            // touch _fields.
            get { return _fields.ToArray(); }
            // Appends to the existing list instead of replacing it. Setting the property twice
            // therefore doubles the entries. The list is created when null because deserialization
            // runs no constructor.
            set { if (_fields == null) _fields = new List<CWFDataField>(); _fields.AddRange(value); }
        }


        [DataMember]
        public string Name
        {
            get { return _sName; }
            set { _sName = value; }
        }

        [DataMember]
        public string Description
        {
            get { return _sDescription; }
            set { _sDescription = value; }
        }

        [DataMember()]
        public String XAML
        {
            get { return _sXAML; }
            set { _sXAML = value; }
        }

        /// <summary>
        /// Setting this to true without loading lets SaveFieldsToDB go ahead with whatever _fields
        /// already contains.
        /// </summary>
        public bool FieldsLoaded
        {
            get { return _bFieldsLoaded; }
            set { _bFieldsLoaded = value; }
        }
        [DataMember()]
        public bool IsUsedByWorkflow
        {
            get { return _bIsUsedByWorkflow; }
            set { _bIsUsedByWorkflow = value; }
        }

        /// <summary>
        /// Starts with an empty field list. FieldsLoaded stays false until LoadFieldsFromDB runs.
        /// </summary>
        public CWFDataTemplate(CSystemContext sysContext, string guid, string sName, string sDescription, string sXAML, bool bIsUsedByWorkflow)
        {
            _sysContext = sysContext;
            Initialize(guid, sName, sDescription, sXAML, null, bIsUsedByWorkflow);
        }

        /// <summary>
        /// Returns false only when the connection cannot be opened. Exceptions thrown by the query
        /// in LoadFieldsFromDB(con) are not caught here.
        /// </summary>
        public bool LoadFieldsFromDB()
        {
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return false;
            }
            LoadFieldsFromDB(con);
            if (con.State == ConnectionState.Open)
                con.Close();
            return true;
        }

        public bool HasSplitField
        {
            get
            {
                // True when at least one field's FieldArt is GeschlosseneSeriensignatur or
                // GeschlosseneSerien. Each read copies the fields through DataFields.
                if (DataFields.Where(c => (c.FieldArt == enumMaskenElemente.GeschlosseneSeriensignatur ||
                                           c.FieldArt == enumMaskenElemente.GeschlosseneSerien))
                                           .FirstOrDefault() == null)
                return false;
                return true;
            }
        }

        /// <summary>
        /// Lädt alle Datenfelder einer Vorlage aus der Datenbank nach _fields
        /// </summary>
        /// <param name="con"></param>
        public bool LoadFieldsFromDB(OdbcConnection con)
        {
            // Clearing first makes a repeated load replace the list instead of appending a second
            // copy.
            _fields.Clear();

            OdbcCommand cmd = new OdbcCommand("", con);
            // Joins each field definition to this template's link rows. The subquery counts
            // matching WF_PFLICHTFELDER rows for the same field and template and returns them as
            // TotalPflicht. Rows are ordered by POS so that list indexes follow the stored
            // positions, and NAME breaks ties between equal positions.
            cmd.CommandText = @"SELECT WFDATAFIELDS.SYS_ID, WFDATAFIELDS.NAME, WFDATAFIELDS.ART, WFDATAFIELDS.ARCFIELD, WFDATAFIELDS.FIELDTYPE, WFDATAFIELDS.LABEL, WFTEMPLATEFIELDS.POS, WFTEMPLATEFIELDS.TEMPLATE_ID,
 (
   SELECT  COUNT(WF_PFLICHTFELDER.DATAFIELD_ID)
    FROM WF_PFLICHTFELDER where WF_PFLICHTFELDER.DATAFIELD_ID = WFTEMPLATEFIELDS.FIELD_ID and WF_PFLICHTFELDER.TEMPLATE_ID = ?
  ) AS TotalPflicht                                 
FROM WFDATAFIELDS 
                                join WFTEMPLATEFIELDS
                                ON WFTEMPLATEFIELDS.FIELD_ID = WFDATAFIELDS.SYS_ID
                                where WFTEMPLATEFIELDS.TEMPLATE_ID = ?
                                order by WFTEMPLATEFIELDS.POS, WFDATAFIELDS.NAME";
            // ODBC binds "?" placeholders by position and ignores parameter names. The first value
            // feeds the subquery's TEMPLATE_ID and the second feeds the outer WHERE; both are this
            // template's id.
            cmd.Parameters.AddWithValue("", _guid);
            cmd.Parameters.AddWithValue("", _guid);
            OdbcDataReader reader = cmd.ExecuteReader();
            // A second connection is opened so that each field constructor receives a connection
            // other than the one the open reader is still using.
            OdbcConnection con2 = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            con2.Open();
            while (reader.Read())
            {
                string guid = reader["SYS_ID"].ToString();
                string sName = reader["NAME"].ToString();
                // The direct cast needs the ART column to arrive as Int32. A DBNull or a different
                // numeric type throws InvalidCastException.
                int nArt = (int)reader["ART"];
                string sArcField = reader["ARCFIELD"].ToString();
                string sFieldType = reader["FIELDTYPE"].ToString();
                int nFieldType = 1;
                // TryParse always assigns its out value, so an unparsable FIELDTYPE such as "abc"
                // gives 0, not the preset 1. The text "3" gives 3.
                int.TryParse(sFieldType, out nFieldType);
                string sLabel = reader["LABEL"].ToString();
                string sTemplateGuid = reader["TEMPLATE_ID"].ToString();
                
                Type type = null;
                // Maps the stored ART number, read as enumMaskenElemente, to the CLR Type that
                // CWFDataField uses.
                type = CWFDataField.GetTypeFromString((enumMaskenElemente)nArt);

                CWFDataField field = new CWFDataField(guid, sName, type, sArcField, (CWFDataField.FieldTypes)nFieldType, sLabel, sTemplateGuid, con2);
                int nPflichtFeld = 0;
                // A TotalPflicht of 2 sets HasPflichtFeld to true. A value of 0 or an unparsable
                // value leaves nPflichtFeld at 0, so the flag is false.
                int.TryParse(reader["TotalPflicht"].ToString(), out nPflichtFeld);
                field.HasPflichtFeld = nPflichtFeld > 0;
                _fields.Add(field);
            }
            // Closes the reader and the second connection only after the loop has finished. The
            // caller's connection stays open.
            if (!reader.IsClosed)
                reader.Close();
            con2.Close();
            // Marks the fields as loaded even when the template has no fields. Whenever this
            // method returns normally, it returns true.
            _bFieldsLoaded = true;
            return true;
        }

        public bool LoadFromDB()
        {
            // Follows the same open, delegate and close pattern as LoadFieldsFromDB(). The return
            // value reports only whether the connection could be opened.
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception e)
            {
                return false;
            }
            LoadFromDB(con);
            if (con.State == ConnectionState.Open)
                con.Close();
            return true;
        }

        /// <summary>
        /// Lädt alle Basisdaten einer Vorlage nach _sName, _sDescription
        /// </summary>
        /// <param name="con"></param>
        public bool LoadFromDB(OdbcConnection con)
        {
            // Copies NAME, DESCRIPTION and XAML from the row whose SYS_ID matches _guid. When no
            // row matches, the current values are kept. The fields are not loaded here.
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"SELECT * FROM WFTEMPLATE WHERE SYS_ID = ?";
            cmd.Parameters.AddWithValue("", _guid);
            OdbcDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                string name = reader["NAME"].ToString();
                string description = reader["DESCRIPTION"].ToString();
                // XAML holds the template file name that was passed to AddNew, not the file's
                // content.
                string xaml = reader["XAML"].ToString();

                _sName = name;
                _sDescription = description;
                _sXAML = xaml;
            }
            if (!reader.IsClosed)
                reader.Close();
                // Returns true whether or not a row was found.
                return true;
        }

        /// <summary>
        /// Fürgt eine neue Vorlage zur Datenbank hinzu
        /// </summary>
        /// <param name="sName">Name der Vorlage</param>
        /// <param name="sDescription">Beschreibung</param>
        /// <param name="sXAML">XAML - Datei (mit Namen)</param>
        /// <param name="con">Verbindung zur Datenbank</param>
        /// <returns></returns>
        public static CWFDataTemplate AddNew(CSystemContext SystemContext, string sName, string sDescription, string sXAML, OdbcConnection con)
        {
            // Opens the connection only if it is closed and leaves it open for the caller. In
            // order, the method rejects an empty name, returns null if the name already exists,
            // writes the default template file, and inserts the row under a new id. It returns
            // null alike for a failed open, a duplicate name, a rejected path and a file write
            // error.
            if (con.State == ConnectionState.Closed)
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {
                    return null;
                }
            }

            if (String.IsNullOrEmpty(sName))
            {
                throw new ArgumentException("Die Werte \"Name\" und \"XAML\" dürfen nicht null sein.");
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"SELECT * FROM WFTEMPLATE WHERE NAME = ?";
            cmd.Parameters.AddWithValue("", sName);
            OdbcDataReader reader = cmd.ExecuteReader();
            // Any row with the same NAME counts as a duplicate, because names are looked up with
            // an exact parameter match.
            if (reader.Read())
            {
                if (!reader.IsClosed)
                    reader.Close();
                return null;

                // Vorlage existiert schon
            }

            try
            {
                // The file is written while the duplicate check's reader is still open and before
                // the INSERT runs. If the INSERT throws, the written file remains.
                string sTemplateFile = GetTemplateFilePath(sXAML);
                if (sTemplateFile == null)
                    return null;
                // Overwrites any existing file at that path with the content of Resource.Default.
                System.IO.File.WriteAllText(sTemplateFile, Resource.Default);
            }
            catch (Exception e)
            {
                return null;
            }

            // The reader must be closed before cmd is reused for the INSERT on the same
            // connection.
            if (!reader.IsClosed)
                reader.Close();
            
            // Uses the same "N" format as Initialize, for example 32 lowercase hex digits without
            // hyphens.
            String sGuid = System.Guid.NewGuid().ToString("N");
            
            cmd.CommandText = @"INSERT INTO WFTEMPLATE(SYS_ID, NAME, DESCRIPTION, XAML) VALUES (?,?,?,?) ";
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("", sGuid);
            cmd.Parameters.AddWithValue("", sName);
            cmd.Parameters.AddWithValue("", sDescription);
            cmd.Parameters.AddWithValue("", sXAML);

            // Errors from the INSERT are not caught and reach the caller.
            cmd.ExecuteNonQuery();
            

            // The returned object has no fields and IsUsedByWorkflow set to false, because a new
            // template has no WFTEMPLATEFIELDS rows yet.
            return new CWFDataTemplate(SystemContext, sGuid, sName, sDescription, sXAML, false);
        }

        private static string GetTemplateFilePath(string sXAML)
        {
            // Resolves sXAML inside the Templates subfolder of the workflow directory. GetFullPath
            // resolves ".." segments before the prefix test. For example, "a.xaml" becomes
            // <Templates>\a.xaml and is accepted, while "..\a.xaml" resolves outside Templates and
            // returns null.
            string sBaseDir = Path.GetFullPath(Path.Combine(new DBWCFJobServerData(UAManagement.Server.WCFServerType.UADocSrv).WorkflowDir, "Templates"));
            string sPath = Path.GetFullPath(Path.Combine(sBaseDir, sXAML));
            // The trailing separator keeps a sibling folder such as "TemplatesOld" from passing
            // the prefix test. An empty sXAML resolves to the base folder itself and also fails.
            // The comparison ignores case.
            string sPrefix = sBaseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? sBaseDir : sBaseDir + Path.DirectorySeparatorChar;
            if (!sPath.StartsWith(sPrefix, StringComparison.OrdinalIgnoreCase))
                return null;
            return sPath;
        }

        #region UADesignerService functions
        #region AddNew
        /// <summary>
        /// Fürgt eine neue Vorlage zur Datenbank hinzu
        /// </summary>
        /// <param name="sName">Name der Vorlage</param>
        /// <param name="sDescription">Beschreibung</param>
        /// <param name="sXAML">XAML - Datei (mit Namen)</param>
        /// <param name="con">Verbindung zur Datenbank</param>
        /// <returns></returns>
        public static CWFDataTemplate AddNew(CSystemContext SystemContext, string sGuid, string sName, string sDescription, string sXAML, OdbcConnection con)
        {
            // Same steps as the other connection-based AddNew, except that the caller supplies the
            // id. That id is inserted as given, without looking it up in WFTEMPLATE.
            if (con.State == ConnectionState.Closed)
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {
                    return null;
                }
            }

            if (String.IsNullOrEmpty(sName))
            {
                throw new ArgumentException("Die Werte \"Name\" und \"XAML\" dürfen nicht null sein.");
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"SELECT * FROM WFTEMPLATE WHERE NAME = ?";
            cmd.Parameters.AddWithValue("", sName);
            OdbcDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                if (!reader.IsClosed)
                    reader.Close();
                return null;

                // Vorlage existiert schon
            }

            try
            {
                string sTemplateFile = GetTemplateFilePath(sXAML);
                if (sTemplateFile == null)
                    return null;
                System.IO.File.WriteAllText(sTemplateFile, Resource.Default);
            }
            catch (Exception e)
            {
                return null;
            }

            if (!reader.IsClosed)
                reader.Close();

            cmd.CommandText = @"INSERT INTO WFTEMPLATE(SYS_ID, NAME, DESCRIPTION, XAML) VALUES (?,?,?,?) ";
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("", sGuid);
            cmd.Parameters.AddWithValue("", sName);
            cmd.Parameters.AddWithValue("", sDescription);
            cmd.Parameters.AddWithValue("", sXAML);

            cmd.ExecuteNonQuery();


            return new CWFDataTemplate(SystemContext, sGuid, sName, sDescription, sXAML, false);
        }
        #endregion

        #region GetTemplateFromId
        public static CWFDataTemplate AddNew(CSystemContext SystemContext, string sName, string sDescription, string sXAML)
        {
            // Opens a dedicated connection and calls the AddNew overload that takes a connection.
            // An ArgumentException for an empty name propagates before the connection is closed.
            OdbcConnection con = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return null;
            }
            
            CWFDataTemplate t = AddNew(SystemContext, sName, sDescription, sXAML, con);
            if (con.State == ConnectionState.Open)
                con.Close();
            return t;

        }
        #endregion

        /// <summary>
        /// Lädt die Vorlage aus der Datenbank
        /// </summary>
        /// <param name="sGuid"></param>
        /// <returns></returns>
        public static CWFDataTemplate GetTemplateFromId(CSystemContext sysContext, string sGuid)
        {
            // Returns null when the connection cannot be opened. Any other failure is handled by
            // GetTemplateFromId(con), which also returns null.
            OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return null;
            }
            CWFDataTemplate t = GetTemplateFromId(sysContext, sGuid, con);
            if (con.State == ConnectionState.Open)
                con.Close();

            return t;
        }
        #region TemplateExists
        public static BoolResult TemplateExists(CSystemContext sysContext, string sName)
        {
            
            // Result is assigned only when a matching row is found or when an exception occurs. On
            // an exception, Error also carries a connection message.
            BoolResult retValue = new BoolResult();
            OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD);
            
            OdbcDataReader reader = null;
            try
            {
                con.Open();
                OdbcCommand com = new OdbcCommand("", con);
                com.CommandText = "select SYS_ID from WFTEMPLATE where NAME=?";
                com.Parameters.AddWithValue("", sName);
                reader = com.ExecuteReader();

                if (reader.Read())
                {
                    retValue.Result = true;
                }
            }
            catch (Exception e)
            {
                retValue.Result = false;
                retValue.Error = new CManageError("Konnte keine Verbindung zur Datenbank herstellen");
            } finally 
            {
                // The finally block closes the reader and the connection on both the success path
                // and the error path.
                if (reader != null && !reader.IsClosed)
                    reader.Close();
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }
            return retValue;
        }
        #endregion

        /// <summary>
        /// Lädt die Vorlage aus der Datenbank
        /// </summary>
        /// <param name="sGuid"></param>
        /// <returns></returns>
        public static CWFDataTemplate GetTemplateFromId(CSystemContext sysContext, string sGuid, OdbcConnection con)
        {

            // The header is loaded before the fields. An unknown id still returns a template, with
            // empty name, description and XAML and no fields. Only an exception leads to null.
            CWFDataTemplate t = new CWFDataTemplate(sysContext, sGuid);
            try
            {
                t.LoadFromDB(con);

                t.LoadFieldsFromDB(con);
            }
            catch (Exception)
            {
                return null;
            }

            return t;
        }

        public static CWFDataTemplate GetTemplateByName(CSystemContext sysContext, string sName, OdbcConnection con)
        {
            // The constructor assigns a fresh random id. If no row has this name, that id is kept
            // and the template comes back with empty values and no fields instead of null.
            CWFDataTemplate t = new CWFDataTemplate(sysContext);
            try
            {
                OdbcCommand comm = new OdbcCommand("", con);
                comm.CommandText = "select * from WFTEMPLATE where NAME=?";
                comm.Parameters.AddWithValue("", sName);
                using (OdbcDataReader reader = comm.ExecuteReader()) 
                {
                        if (reader.Read())
                        {
                            t.Guid = reader["SYS_ID"].ToString();
                            t.Name = reader["NAME"].ToString();
                            t.Description = reader["DESCRIPTION"].ToString();
                            t.XAML = reader["XAML"].ToString();
                        }
                }
                // Loads the fields through its own new connection instead of con. A false result
                // from a failed open is ignored.
                t.LoadFieldsFromDB();
            } catch(Exception e) 
            {
                return null;
            }
            return t;
        }
        #endregion

        /// <summary>
        /// Creates an empty template with a newly generated id and an empty field list.
        /// </summary>
        public CWFDataTemplate(CSystemContext sysContext)
        {
            _sysContext = sysContext;
            Initialize(String.Empty, String.Empty, String.Empty, String.Empty, null, false);
        }

        /// <summary>
        /// The fields are not loaded here. An empty sGuid is replaced by a new id.
        /// </summary>
        public CWFDataTemplate(CSystemContext sysContext, string sGuid)
        {
            _sysContext = sysContext;
            Initialize(sGuid, String.Empty, String.Empty, String.Empty, null, false);
        }

        /// <summary>
        /// Keeps the caller's list by reference, so later changes through this template appear in
        /// that list too. FieldsLoaded stays false.
        /// </summary>
        public CWFDataTemplate(CSystemContext sysContext, string guid, string sName, string sDescription, string sXAML, List<CWFDataField> fields)
        {
            _sysContext = sysContext;
            _fields = fields;
            Initialize(guid, sName, sDescription, sXAML, _fields, false);
        }

        /// <summary>
        /// Shared by all constructors. It fills in a new id for a null or empty guid and a new list
        /// for null fields.
        /// </summary>
        private void Initialize(string guid, string sName, string sDesription, string sXAML, List<CWFDataField> fields, bool bIsUsedByWorkflow)
        {
            _sName = sName;
            _sDescription = sDesription;

            _guid = guid;
            _bIsUsedByWorkflow = bIsUsedByWorkflow;

            _sXAML = sXAML;

            if (string.IsNullOrEmpty(_guid))
            {
                _guid = System.Guid.NewGuid().ToString("N");
            }
            if (fields == null)
            {
                _fields = new List<CWFDataField>();
                
            }
            else
            {
                  _fields = fields;
            }
        }

        /// <summary>
        /// Vertauscht 2 Felder in der Datenbank
        /// </summary>
        /// <param name="field1"></param>
        /// <param name="field2"></param>
        /// <returns></returns>
        public bool SwapField(CWFDataField field1, CWFDataField field2)
        {
            // Returns the result of the connection-based SwapField, where true means both position
            // updates succeeded. A failed open returns false.
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return false;
            }
            bool bError = SwapField(field1, field2, con);
            if (con.State == ConnectionState.Open)
                con.Close();
            return bError;
        }

        /// <summary>
        /// Vertauscht 2 Felder in der Datenbank
        /// </summary>
        /// <param name="field1"></param>
        /// <param name="field2"></param>
        /// <param name="con">Verbindung zur Datenbank</param>
        /// <returns>true bei Erfolg, false bei Fehler</returns>
        public bool SwapField(CWFDataField field1, CWFDataField field2, OdbcConnection con)
        {
            // Opens the connection if it is closed, without catching an open failure. Both fields
            // are looked up by Name, so the arguments may be different instances from those held
            // in _fields.
            if (con.State == ConnectionState.Closed)
                con.Open();
            CWFDataField f1 = GetFieldByKey(field1.Name);
            CWFDataField f2 = GetFieldByKey(field2.Name);
            if (f1 == null || f2 == null) { return false; }

            // The indexes are looked up by the fields found by name above.
            int nIndex1 = _fields.IndexOf(f1);
            int nIndex2 = _fields.IndexOf(f2);

            // Each field receives the other's index as its new POS, and the list entries are
            // swapped only when both updates report success. For the list [A,B,C], swapping A and
            // C writes POS 2 for A and POS 0 for C and gives [C,B,A]. Passing the same name twice
            // writes the same position and changes nothing.
            if (UpdateFieldPos(f1, con, nIndex2) && UpdateFieldPos(f2, con, nIndex1))
            {
                _fields[nIndex1] = f2;
                _fields[nIndex2] = f1;
            }
            else
            {
                return false;
            }
            return true;
        }

        private bool UpdateFieldPos(CWFDataField field, OdbcConnection con, int nPosField)
        {
            // Updates only the link row of this field in this template. The number of affected
            // rows is not checked, so a missing row still returns true.
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"UPDATE WFTEMPLATEFIELDS SET POS = ? WHERE FIELD_ID = ? AND TEMPLATE_ID = ?";
            cmd.Parameters.AddWithValue("", nPosField);
            cmd.Parameters.AddWithValue("", field.Guid);
            cmd.Parameters.AddWithValue("", _guid);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Fügt ein neues Feld in die Vorlage ein.
        /// </summary>
        /// <param name="field">Neues Datenfeld.</param>
        public Result InsertField(CWFDataField field, OdbcConnection con)
        {
            // Loads the fields first, through a separate connection, so that the duplicate check
            // and the position count see the stored state. Invalid arguments throw, while a
            // duplicate ArcField or a failed open returns a Result code.
            if (!_bFieldsLoaded) { LoadFieldsFromDB(); }

            if (String.IsNullOrEmpty(field.Name) || field.Typ == null)
            {
                throw new ArgumentException("Feld.Name oder Feld.Typ dürfen nicht null sein.");
            }

            if (FieldExists(field))
            {
                return Result.FIELD_ALREADY_EXISTS;
            }

            if (ArcFieldExists(field))
            {
                return Result.ARCFIELD_ALREADY_EXISTS;
            }

            if (con.State == ConnectionState.Closed)
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {
                    return Result.CONNECTION_ERROR;
                }
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.Parameters.Clear();
            // Writes only the link row in WFTemplateFields. The field's WFDATAFIELDS row is not
            // written here.
            cmd.CommandText = @"INSERT INTO WFTemplateFields(TEMPLATE_ID, FIELD_ID, POS) VALUES (?,?,?)";
            cmd.Parameters.AddWithValue("", _guid);
            cmd.Parameters.AddWithValue("", field.Guid);
            // The new position equals the current count, so the field goes to the end. With three
            // fields at POS 0 to 2, the new one gets POS 3, which matches its index after the Add
            // below.
            cmd.Parameters.AddWithValue("", _fields.Count);
            cmd.ExecuteNonQuery();
            _fields.Add(field);
            return Result.OK;
        }

        public Result InsertField(CWFDataField field)
        {
            // Opens a dedicated connection, calls InsertField(field, con) and closes the
            // connection if it is still open.
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }
            Result result = InsertField(field, con);
            if(con.State == ConnectionState.Open)
                con.Close();

            return result;
        }


        public bool FieldExists(CWFDataField field)
        {
            return false;
        }
        public bool ArcFieldExists(CWFDataField field)
        {
            // An empty or null ArcField never conflicts. Any other value conflicts when some field
            // in _fields has an equal ArcField, compared as ordinal strings.
            if (string.IsNullOrEmpty(field.ArcField))
                return false;
            if(_fields.Where(c => c.ArcField == field.ArcField).Count() > 0)
                return true;
            return false;
        }

        public CWFDataField GetFieldByKey(string sKey)
        {
            // Returns the first field whose Name matches exactly, with case counted, or null when
            // no field matches.
            CWFDataField field = _fields.Find(f => f.Name == sKey);
            if (field != null)
            {
                return field;
            }
            return null;
        }

        public Result RemoveField(string sKey, OdbcConnection con)
        {
            // An unknown key gives an index of -1 and skips the whole block, so the method returns
            // OK without touching the database. The connection must already be open.
            CWFDataField field = GetFieldByKey(sKey);
            int nIndex = _fields.IndexOf(field);
            if (field != null)
            {
                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText = @"DELETE FROM WFTEMPLATEFIELDS WHERE FIELD_ID = ? AND TEMPLATE_ID = ?";
                cmd.Parameters.AddWithValue("", field.Guid);
                cmd.Parameters.AddWithValue("", _guid);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return Result.DELETE_FIELD_ERROR;
                }

                _fields.Remove(field);
                // Moves every later field up by one position so that stored positions keep
                // matching list indexes. Removing index 1 from positions 0 to 3 turns rows 2 and 3
                // into 1 and 2. Unlike the two deletes, this update is not wrapped in a try.
                cmd.CommandText = "UPDATE WFTEMPLATEFIELDS SET POS = POS-1 WHERE TEMPLATE_ID = ? AND POS > ?";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("", Guid);
                cmd.Parameters.AddWithValue("", nIndex);
                cmd.ExecuteNonQuery();

                cmd = new OdbcCommand("", con);
                // Also removes this field's WF_PFLICHTFELDER rows for this template, so that a
                // later load counts no TotalPflicht for it.
                cmd.CommandText = @"DELETE FROM WF_PFLICHTFELDER WHERE DATAFIELD_ID = ? AND TEMPLATE_ID = ?";
                cmd.Parameters.AddWithValue("", field.Guid);
                cmd.Parameters.AddWithValue("", _guid);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return Result.DELETE_FIELD_ERROR;
                }
            } 
            return Result.OK;
        }


        public Result RemoveField(string sKey)
        {
            // Opens a dedicated connection for RemoveField(sKey, con) and closes it afterwards. A
            // failed open returns CONNECTION_ERROR.
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }
            Result result = RemoveField(sKey, con);
            if(con.State == ConnectionState.Open)
                con.Close();
            return result;
        }

        public Result Delete(CSystemContext sysContext)
        {
            // Builds the connection from the sysContext argument rather than from _sysContext.
            OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }
            Result result = Delete(con);
            return result;
        }

        public Result Delete(OdbcConnection con)
        {
            
            // Deletes the template row, then its field links, then its WF_PFLICHTFELDER rows. The
            // first step that fails stops the sequence and returns its code, so rows for the later
            // steps remain. The in-memory object is not changed.
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"DELETE FROM WFTEMPLATE WHERE SYS_ID = ?";
            cmd.Parameters.AddWithValue("", _guid);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return Result.DELETE_TEMPLATE_ERROR;
            }

            // Reuses the same command and clears its parameters first so that only this template's
            // id is bound.
            cmd.CommandText = @"DELETE FROM WFTEMPLATEFIELDS WHERE TEMPLATE_ID = ?";
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("", _guid); 
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return Result.DELETE_FIELD_ERROR;
            }


            cmd = new OdbcCommand("", con);
            cmd.CommandText = @"DELETE FROM WF_PFLICHTFELDER WHERE  TEMPLATE_ID = ?";
            cmd.Parameters.AddWithValue("", _guid);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return Result.DELETE_FIELD_ERROR;
            }

            return Result.OK;
        }

        /// <summary>
        /// Speichert den Kopf in die Datenbank. Der Fall, dass alle Vorlagenfelder gelöscht wurden ist zu beachten! (Unsinn für eine Vorlage)
        /// </summary>
        /// <returns></returns>
        public Result SaveToDB()
        {
            // Opens a dedicated connection for SaveToDB(con) and closes it afterwards. Only the
            // header is saved, not the fields.
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }
            Result result = SaveToDB(con);
            if (con.State == ConnectionState.Open)
                con.Close();
            return result;
        }

        public Result SaveToDB(OdbcConnection con)
        {
            // An existing SYS_ID leads to an UPDATE and a missing one leads to an INSERT. The
            // reader is closed in both branches before the command is reused.
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"SELECT * FROM WFTEMPLATE WHERE SYS_ID = ?";
            cmd.Parameters.AddWithValue("", _guid);
            OdbcDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                if (!reader.IsClosed)
                    reader.Close();
                // The UPDATE writes only NAME and DESCRIPTION. XAML is written only when a new row
                // is inserted.
                cmd.CommandText = @"UPDATE WFTEMPLATE SET NAME = ?, DESCRIPTION = ? WHERE SYS_ID = ?";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("", _sName);
                cmd.Parameters.AddWithValue("", _sDescription);
                cmd.Parameters.AddWithValue("", _guid);
            }
            else
            {
                if (!reader.IsClosed)
                    reader.Close();
                cmd.CommandText = @"INSERT INTO WFTEMPLATE(SYS_ID, NAME, DESCRIPTION, XAML) VALUES (?,?,?,?)";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("", _guid);
                cmd.Parameters.AddWithValue("", _sName);
                cmd.Parameters.AddWithValue("", _sDescription);
                cmd.Parameters.AddWithValue("", _sXAML);
            }
            // Errors from the UPDATE or INSERT are not caught. On normal completion the method
            // always returns OK.
            cmd.ExecuteNonQuery();
            return Result.OK;
        }

        /// <summary>
        /// Speichert die gesamte Datenfeldserie. Der Fall, dass keine Datenfelder vorhanden sind, wird beachtet
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public Result SaveFieldsToDB(OdbcConnection con)
        {
            // Returns NO_FIELDS unless the fields are marked as loaded, even when _fields is
            // empty.
            if (!_bFieldsLoaded)
            {
                return Result.NO_FIELDS;
            }

            // Rebuilds _fields by inserting each field again in list order, which renumbers the
            // positions from 0 to n-1. A field whose ArcField matches an earlier field in the list
            // gets ARCFIELD_ALREADY_EXISTS and is left out of _fields. The individual Result
            // values are not collected.
            List<CWFDataField> fields = new List<CWFDataField>(_fields);
            _fields.Clear();
            foreach (CWFDataField field in fields)
            {
                InsertField(field, con);
            }

            return Result.OK;
        }

        /// <summary>
        /// The values are distinct powers of two, but every method shown here returns exactly one
        /// value rather than a combination.
        /// </summary>
        public enum Result
        {
            FIELD_ALREADY_EXISTS = 1,
            ARCFIELD_ALREADY_EXISTS = 2,
            TEMPLATE_EXIST = 4,
            KEY_NOT_EXISTS = 8,
            REMOVE_ERROR = 16,
            CONNECTION_ERROR = 32,
            DELETE_FIELD_ERROR = 64,
            DELETE_TEMPLATE_ERROR = 128,
            INSERT_FIELD_ERROR = 256,
            OK = 512,
            NO_FIELDS = 1024

        }
    }

}
