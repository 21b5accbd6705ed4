/*
 * Stores and reads the mandatory-field list for each workflow template in WF_PFLICHTFELDER over an
 * ODBC connection. WFPflichtfeldInfos carries the rows as WFPflichtFeldInfo entries.
 * GetByTemplate_ID fills these entries, and the array overload of Create writes them back. Each
 * method of CWF_Pflichtfelder opens the passed connection itself when it is not already open, and
 * leaves it open afterwards. Failures are returned as values rather than thrown: Delete and Create
 * give a BoolResult with Result false and an error, Exists gives false, and GetByTemplate_ID sets
 * Error on the returned info object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;

namespace UAManagement.WorkflowManagment
{
    /// <summary>
    /// Repräsentiert den Datensatz in der Tabelle "WF_PFLICHTFELDER". Hier kann die Verwaltung eine Pflichtfelderliste hinterlegen, anhand der festegelegt
    /// wird welche Felder in einem Workflow Pflichtfelder sind. Der Datensatz beinhaltet immer eine ID eines
    /// DataFields und der ID eines WF_Templates von denen man gerne die Pflichtfelder wissen will.
    /// </summary>

    #region Datenklasse Pflichtfelder

    [System.Runtime.Serialization.DataContract]
    public class WFPflichtfeldInfos : CManageInfo
    {
        /// <summary>
        /// Null until a read assigns it. GetByTemplate_ID sets it to an empty array when the
        /// template has no rows, and leaves it null when the query fails before the list is
        /// assigned.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public WFPflichtFeldInfo[] Felder { get; set; }

        public class WFPflichtFeldInfo
        {
            public string ID { get; set; }

            public string Template_ID { get; set; }

            public string DataField_ID { get; set; }

            public string FeldName { get; set; }

            /// <summary>
            /// Only GetByTemplate_ID fills this, from the ART column of the joined data field.
            /// Neither Create overload writes it to the table.
            /// </summary>
            public int Art { get; set; }
        }
    }

    #endregion

    public class CWF_Pflichtfelder
    {
        /// <summary>
        /// Removes every mandatory-field row of the given template. Deleting zero rows still counts
        /// as success, so a template without entries returns Result true.
        /// </summary>
        public static BoolResult Delete(string sTemplateId, OdbcConnection con)
        {
            BoolResult boolResult = new BoolResult(true, null);

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                OdbcCommand odCommand = new OdbcCommand("", con);
                odCommand.CommandText = "delete from WF_PFLICHTFELDER where TEMPLATE_ID=? ";
                // ODBC binds the ? placeholders by position, so the order of the AddWithValue
                // calls must match the order of the placeholders; the empty parameter names are
                // ignored.
                odCommand.Parameters.AddWithValue("", sTemplateId);
                odCommand.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                boolResult.Error = new CManageError("Fehler beim Löschen der Plichtfeld-Daten." + exc.ToString());
                boolResult.Result = false;
            }

            return boolResult;
        }

        /// <summary>
        /// Reports whether a row with exactly this template, data field and field name exists.
        /// ExecuteScalar yields null when the query returns no row. Any exception, including a
        /// failed open, also yields false, so false does not tell a missing row apart from a
        /// database error.
        /// </summary>
        public static bool Exists(string sTemplateId, string sDataFieldId, string sFeldName, OdbcConnection con)
        {
            BoolResult boolResult = new BoolResult(true, null);

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                OdbcCommand odCommand = new OdbcCommand("", con);
                odCommand.CommandText = "select * from WF_PFLICHTFELDER where  TEMPLATE_ID=? and DATAFIELD_ID=? and  FELDNAME=?";
                odCommand.Parameters.AddWithValue("", sTemplateId);
                odCommand.Parameters.AddWithValue("", sDataFieldId);
                odCommand.Parameters.AddWithValue("", sFeldName);
                if (odCommand.ExecuteScalar() == null)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts a single row with the ID the caller supplies. No check for an existing row is
        /// made here; Exists can be called first to look for one.
        /// </summary>
        public static BoolResult Create(string sGuid, string sTemplateId, string sDataFieldId, string sFeldName, OdbcConnection con)
        {
            BoolResult boolResult = new BoolResult(true, null);

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                OdbcCommand odCommand = new OdbcCommand("", con);
                odCommand.CommandText = "insert into WF_PFLICHTFELDER(ID,TEMPLATE_ID,DATAFIELD_ID, FELDNAME) values(?,?,?,?)";
                odCommand.Parameters.AddWithValue("", sGuid);
                odCommand.Parameters.AddWithValue("", sTemplateId);
                odCommand.Parameters.AddWithValue("", sDataFieldId);
                odCommand.Parameters.AddWithValue("", sFeldName);

                // An insert that reports zero affected rows is treated as a failure, and its error
                // carries no exception text.
                if (odCommand.ExecuteNonQuery() == 0)
                {
                    boolResult.Error = new CManageError("Fehler beim Hinzufügen der Plichtfeld-Daten.");
                    boolResult.Result = false;
                    return boolResult;
                }
            }
            catch (Exception exc)
            {
                boolResult.Error = new CManageError("Fehler beim Hinzufügen der Plichtfeld-Daten." + exc.ToString());
                boolResult.Result = false;
            }

            return boolResult;
        }

        /// <summary>
        /// Inserts one row per entry, in array order, using each entry's own ID and template. It
        /// stops at the first insert that affects no row or throws, and rows inserted before that
        /// point are not removed here. An empty array inserts nothing and returns success.
        /// </summary>
        public static BoolResult Create(WFPflichtfeldInfos.WFPflichtFeldInfo[] infos, OdbcConnection con)
        {
            BoolResult boolResult = new BoolResult(true, null);

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                foreach (WFPflichtfeldInfos.WFPflichtFeldInfo oPFInfo in infos)
                {
                    OdbcCommand odCommand = new OdbcCommand("", con);
                    odCommand.CommandText = "insert into WF_PFLICHTFELDER(ID,TEMPLATE_ID,DATAFIELD_ID, FELDNAME) values(?,?,?,?)";
                    odCommand.Parameters.AddWithValue("", oPFInfo.ID);
                    odCommand.Parameters.AddWithValue("", oPFInfo.Template_ID);
                    odCommand.Parameters.AddWithValue("", oPFInfo.DataField_ID);
                    odCommand.Parameters.AddWithValue("", oPFInfo.FeldName);

                    if (odCommand.ExecuteNonQuery() == 0)
                    {
                        boolResult.Error = new CManageError("Fehler beim Hinzufügen der Plichtfeld-Daten.");
                        boolResult.Result = false;
                        return boolResult;
                    }
                }
            }
            catch (Exception exc)
            {
                boolResult.Error = new CManageError("Fehler beim Hinzufügen der Plichtfeld-Daten." + exc.ToString());
                boolResult.Result = false;
            }

            return boolResult;
        }

        /// <summary>
        /// Loads all mandatory fields of a template together with the ART value of the matching
        /// data field.
        /// </summary>
        public static WFPflichtfeldInfos GetByTemplate_ID(string sTemplateId, OdbcConnection con)
        {
            WFPflichtfeldInfos infos = new WFPflichtfeldInfos();

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                // The left join keeps mandatory-field rows whose DATAFIELD_ID has no matching
                // SYS_ID in WFDATAFIELDS; for those rows ART comes back as NULL.
                using (OdbcCommand odCommand = new OdbcCommand(@"select ID,TEMPLATE_ID,DATAFIELD_ID,FELDNAME, f.ART from WF_PFLICHTFELDER pf left join WFDATAFIELDS f on (f.SYS_ID = pf.DATAFIELD_ID)
                    where TEMPLATE_ID =?", con))
                {
                    List<WFPflichtfeldInfos.WFPflichtFeldInfo> liste = new List<WFPflichtfeldInfos.WFPflichtFeldInfo>();
                    odCommand.Parameters.AddWithValue("", sTemplateId);

                    using (OdbcDataReader odReader = odCommand.ExecuteReader())
                    {
                        while (odReader.Read())
                        {
                            var item = new WFPflichtfeldInfos.WFPflichtFeldInfo
                            {
                                ID = odReader["ID"].ToString(),
                                Template_ID = odReader["TEMPLATE_ID"].ToString(),
                                DataField_ID = odReader["DATAFIELD_ID"].ToString(),
                                FeldName = odReader["FELDNAME"].ToString()
                            };

                            int art;
                            // A NULL or non-numeric ART gives a string that TryParse rejects, so
                            // Art falls back to 4. For example, a row without a joined data field
                            // yields Art 4, while a stored ART of 2 yields 2.
                            item.Art = Int32.TryParse(odReader["ART"].ToString(), out art) ? art : 4;

                            liste.Add(item);
                        }
                    }

                    infos.Felder = liste.ToArray();
                }
            }
            catch (Exception exc)
            {
                // The exception is kept inside the error. Felder keeps whatever was assigned
                // before the failure, which is null if the read did not finish.
                infos.Error = new CManageError("Das CWF_PflichtfeldInfos-Objekt konnte nicht erstellt werden.", exc);
            }

            return infos;
        }
    }
}
