/*
 * Keeps an in-memory list of workflow data field definitions in step with the WFDATAFIELDS table
 * over ODBC. LoadFromDB fills the list from the table, and InsertField, UpdateField and
 * RemoveField change the table first and the list only after the command succeeds. Duplicate
 * checks run against the list alone, so it must be loaded before inserts or updates. Most
 * operations come in pairs: one overload opens its own connection from the system context's UD
 * connection string and closes it afterwards, and the other works on a connection the caller
 * supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Runtime.Serialization;
using Dralalio.Context;
using UAManagement.Helpers;

namespace Types
{
    [DataContract]
    public class CWFDataFieldCollection
    {
        /// <summary>
        /// Each value is a distinct power of two, but every method here returns exactly one of
        /// them.
        /// </summary>
        public enum Result
        {
            FIELD_ALREADY_EXISTS    = 0x01,
            ARCFIELD_ALREADY_EXISTS = 0x02,
            TEMPLATE_EXIST          = 0x04,
            REMOVE_ERROR            = 0x10,
            CONNECTION_ERROR        = 0x20,
            DELETE_FIELD_ERROR      = 0x40,
            DELETE_TEMPLATE_ERROR   = 0x80,
            INSERT_FIELD_ERROR      = 0x100,
            OK                      = 0x200,
        }

        CSystemContext _sysContext;
        List<CWFDataField> _lstDataFields;
        public List<CWFDataField> DataFields 
        {
            get { return _lstDataFields; }
        }
        /// <summary>
        /// The list starts empty and the context is kept to build connection strings for the
        /// self-connecting overloads.
        /// </summary>
        public CWFDataFieldCollection(CSystemContext sysContext)
        {
            _lstDataFields = new List<CWFDataField>();
            _sysContext = sysContext;
        }



        /// <summary>
        /// Expects an open connection and clears the list first, so a reload replaces the previous
        /// contents. It rows are read in NAME order. A second connection is opened and handed to
        /// every CWFDataField constructor, then closed once all rows are read.
        /// </summary>
        public Result LoadFromDB(OdbcConnection con)
        {

            _lstDataFields.Clear();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "SELECT * FROM WFDATAFIELDS order by NAME";
            OdbcDataReader reader = cmd.ExecuteReader();

            OdbcConnection conUd = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conUd.Open();

            while (reader.Read())
            {
                string id = reader["SYS_ID"].ToString();
                string name = reader["NAME"].ToString();
                Int32 artHelper = (Int32)reader["ART"];
                string arcField = reader["ARCFIELD"].ToString();
                string fieldT = reader["FIELDTYPE"].ToString();
                int fieldType = 1;
                int.TryParse(fieldT, out fieldType);
                string label = reader["LABEL"].ToString();

                System.Type type = null;
                // ART holds an integer element code, which is turned into a System.Type through
                // enumMaskenElemente.
                type = CWFDataField.GetTypeFromString((enumMaskenElemente)artHelper);

                CWFDataField field = new CWFDataField(id, name, type, arcField, (CWFDataField.FieldTypes)fieldType, label, "", conUd);
                _lstDataFields.Add(field);
            }

            if (!reader.IsClosed)
                reader.Close();

            conUd.Close();
            return Result.OK;
        }
        /// <summary>
        /// Returns CONNECTION_ERROR when opening fails and otherwise OK.
        /// </summary>
        public Result LoadFromDB()
        {
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }

            LoadFromDB(con);

            if (con.State == System.Data.ConnectionState.Open)
                con.Close();
            return Result.OK;
        }
        /// <summary>
        /// Names are compared case-insensitively, so "Betrag" and "BETRAG" count as the same field.
        /// </summary>
        public bool FieldExists(CWFDataField field)
        {

            CWFDataField temp = DataFields.Find(a => (a.Name.ToUpper() == field.Name.ToUpper()));
            if (temp != null)
                return true;

            return false;
        }

        /// <summary>
        /// An empty or null ArcField never conflicts, so many fields may leave it unset. Non-empty
        /// values are compared case-sensitively.
        /// </summary>
        public bool ArcFieldExists(CWFDataField field)
        {
            if (String.IsNullOrEmpty(field.ArcField))
                return false;

            if (_lstDataFields.Where(c => c.ArcField == field.ArcField).Count() > 0)
                return true;

            return false;
        }
        /// <summary>
        /// The match is exact and case-sensitive, unlike FieldExists. With a stored "Betrag",
        /// GetFieldByKey("BETRAG") returns null.
        /// </summary>
        public CWFDataField GetFieldByKey(string sKey)
        {
            CWFDataField field = _lstDataFields.Find(f => f.Name == sKey);
            if(field != null)
                return field;

            return null;
        }

        /// <summary>
        /// Opens its own connection, returns CONNECTION_ERROR if that fails, and closes it after
        /// delegating.
        /// </summary>
        public Result RemoveField(string sKey)
        {
    
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }

            Result res = RemoveField(sKey, con);

            if (con.State == System.Data.ConnectionState.Open)
                con.Close();
            return res;
        }

        /// <summary>
        /// Does not open the connection, so the caller must pass an open one. An unknown key
        /// returns OK without touching the database. The row is deleted by the field's Guid, and
        /// the field leaves the list only if the delete succeeds.
        /// </summary>
        public Result RemoveField(string sKey, OdbcConnection con)
        {
            CWFDataField field = GetFieldByKey(sKey);
            int pos = _lstDataFields.IndexOf(field);
            if (field != null)
            {
                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText = "DELETE FROM WFDATAFIELDS WHERE SYS_ID = ?";
                cmd.Parameters.AddWithValue("", field.Guid);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return Result.DELETE_FIELD_ERROR;
                }

                _lstDataFields.Remove(field);
            }
            return Result.OK;
        }

        /// <summary>
        /// The checks run before any database work, and a name clash is reported ahead of an
        /// ArcField clash. The connection is opened only when it is closed.
        /// </summary>
        public Result InsertField(CWFDataField field, OdbcConnection con)
        {
            if (String.IsNullOrEmpty(field.Name) || field.Typ == null)
                throw new ArgumentException("Feld.Name oder Feld.Typ dürfen nicht null sein.");

            if (FieldExists(field))
                return Result.FIELD_ALREADY_EXISTS;


            if (ArcFieldExists(field))
                return Result.ARCFIELD_ALREADY_EXISTS;
            

            if(con.State == System.Data.ConnectionState.Closed)
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.Parameters.Clear();
            // ODBC binds the ? markers by position, so the parameters below must follow the column
            // order.
            cmd.CommandText = @"INSERT INTO WFDATAFIELDS(SYS_ID,  NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES (?,?,?,?,?,?)";


            cmd.Parameters.AddWithValue("", field.Guid);
            cmd.Parameters.AddWithValue("", field.Name);
            cmd.Parameters.AddWithValue("",  field.FieldArt);
            cmd.Parameters.AddWithValue("", field.ArcField);
            cmd.Parameters.AddWithValue("", (int)field.FieldTypesEnum);
            cmd.Parameters.AddWithValue("", field.FieldLabel);

            // If the insert throws, the exception propagates and the field is not added to the
            // list.
            cmd.ExecuteNonQuery();
            _lstDataFields.Add(field);

            
            return Result.OK;
        }

        public Result InsertField(CWFDataField field)
        {

            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }

            Result res = InsertField(field, con);

            if (con.State == System.Data.ConnectionState.Open)
                con.Close();
            return res; 
        }

        /// <summary>
        /// findArchiv2 is a lazy query, evaluated again at Count and First. The name check only
        /// looks at fields with other Guids. An unknown guid returns OK with no database work.
        /// </summary>
        public Result UpdateField(string guid, CWFDataField field, OdbcConnection con)
        {
            IEnumerable<CWFDataField> findArchiv2 = DataFields.Where(c => (c.Guid == guid));

            if (DataFields.Where(c => c.Guid != guid).Where(c => c.Name == field.Name).Count() == 1)
                return Result.FIELD_ALREADY_EXISTS;

            if (findArchiv2.Count() > 0)
            {
                if (con.State == System.Data.ConnectionState.Closed)
                    try
                    {
                        con.Open();
                    }
                    catch (Exception)
                    {
                        return Result.CONNECTION_ERROR;
                    }

                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText = @"UPDATE WFDATAFIELDS SET NAME = ?, ART = ?, ARCFIELD = ?, FIELDTYPE = ?, LABEL = ? WHERE SYS_ID = ?";
                cmd.Parameters.AddWithValue("", field.Name);
                cmd.Parameters.AddWithValue("", field.FieldArt);
                cmd.Parameters.AddWithValue("", field.ArcField);
                cmd.Parameters.AddWithValue("", (int)field.FieldTypesEnum);
                cmd.Parameters.AddWithValue("", field.FieldLabel);
                cmd.Parameters.AddWithValue("", guid);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // A failed UPDATE is reported with this code.
                    return Result.DELETE_FIELD_ERROR;
                }

                // The existing list entry is changed in place, keeping its Guid, so references to
                // it see the new values.
                CWFDataField temp = findArchiv2.First();
                temp.Name       = field.Name;
                temp.ArcField   = field.ArcField;
                temp.Typ        = field.Typ;
                temp.FieldLabel = field.FieldLabel;
                temp.FieldTypesEnum = field.FieldTypesEnum;
            }

            return Result.OK;
        }

        /// <summary>
        /// Opens its own connection, returns CONNECTION_ERROR if that fails, and closes it after
        /// delegating.
        /// </summary>
        public Result UpdateField(string guid, CWFDataField field)
        {

            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return Result.CONNECTION_ERROR;
            }

            Result res = UpdateField(guid, field, con);

            if (con.State == System.Data.ConnectionState.Open)
                con.Close();
            return res;
        }
    }
}
