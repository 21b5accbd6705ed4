/*
 * Manages project rows in PROJEKTE together with a project number kept as text in the SYSPARA_ row
 * named PROJEKTNUMMER. AddProjekt writes the new project's number into that row and then inserts
 * the project. GetLastProject reads the stored number back and proposes the value after it. None
 * of the methods open the connection, so callers must pass one that is already open; GetProjects,
 * unlike the others, lets exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;


namespace UAManagement.Fibu
{
    public class UDProjekt
    {
        public static BoolResult AddProjekt(ProjektInfo project, OdbcConnection con)
        {
            BoolResult retVal = new BoolResult(true, "");
            try
            {
                bool exists;

                //Exists
                using (OdbcCommand command = new OdbcCommand("SELECT COUNT(*) FROM SYSPARA_ WHERE NAME='PROJEKTNUMMER'", con))
                {
                    // A count above zero selects the UPDATE below, and zero selects an INSERT that
                    // creates the PROJEKTNUMMER row. Either way the stored value becomes
                    // project.NUMMER, even if it is lower than before.
                    exists = Convert.ToInt32(command.ExecuteScalar()) > 0;
                }

                using (OdbcCommand command = new OdbcCommand(
                    exists ? "UPDATE SYSPARA_ SET CHAR_WERT = ? WHERE NAME = 'PROJEKTNUMMER'" : "INSERT INTO SYSPARA_ (NAME, CHAR_WERT) VALUES('PROJEKTNUMMER', ?)",con))
                {
                    command.Parameters.AddWithValue("", project.NUMMER);
                    command.ExecuteNonQuery();
                }
                // The stored number is written before this insert, so if the insert throws, the
                // method reports failure while the changed SYSPARA_ value stays in place.
                using (OdbcCommand command = new OdbcCommand("INSERT INTO PROJEKTE (PROJECT_ID,NUMMER,BEZEICHNUNG,STATUS,CHECK1,CHECK2,BESCHREIBUNG ) VALUES (?,?,?,?,?,?,?)", con))
                {
                    // The id is a new GUID in N format, 32 hex digits without hyphens,
                    // upper-cased. STATUS, CHECK1 and CHECK2 all start at 0.
                    command.Parameters.AddWithValue("", Guid.NewGuid().ToString("N").ToUpper());
                    command.Parameters.AddWithValue("", project.NUMMER);
                    command.Parameters.AddWithValue("", project.BEZEICHNUNG);
                    command.Parameters.AddWithValue("", (int)0);
                    command.Parameters.AddWithValue("", (int)0);
                    command.Parameters.AddWithValue("", (int)0);
                    command.Parameters.AddWithValue("", project.BESCHREIBUNG);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                retVal.Result = false;
                retVal.Error = new CManageError("Es ist ein Fehler beim Hinzufügen des Projekts aufgetreten.");
            }

            return retVal;
        }
        public static BoolResult EditProject(ProjektInfo project, OdbcConnection con)
        {
            BoolResult retVal = new BoolResult(true, "");
            try
            {
                // Matches on NUMMER, so every row with that number gets the new texts. A number
                // with no row changes nothing and still returns true.
                OdbcCommand command = new OdbcCommand("UPDATE PROJEKTE SET BEZEICHNUNG = ?, BESCHREIBUNG = ?  WHERE NUMMER = ?", con);
                command.Parameters.AddWithValue("", project.BEZEICHNUNG);
                command.Parameters.AddWithValue("", project.BESCHREIBUNG);
                command.Parameters.AddWithValue("", project.NUMMER);
                command.ExecuteNonQuery();


            }
            catch (Exception exp)
            {
                retVal.Result = false;
                retVal.Error = new CManageError("Fehler beim Aktualisieren des Projekts: " + exp.ToString());
            }

            return retVal;
        }

        public static IntResult GetLastProject(OdbcConnection con)
        {
            // 1000 is the result when no PROJEKTNUMMER row exists, its text is not an integer, or
            // the query fails. A stored "1042" yields 1043.
            IntResult retVal = new IntResult(1000, "");
            try
            {
                OdbcCommand command = new OdbcCommand("select CHAR_WERT from SYSPARA_ WHERE NAME='PROJEKTNUMMER'", con);
                using (OdbcDataReader myReader = command.ExecuteReader())
                {
                    int number;
                    if (myReader.Read() && int.TryParse(myReader["CHAR_WERT"].ToString(), out number))
                    {
                        retVal.Result = number + 1;
                    }
                }

            }
            catch (Exception)
            {
                retVal.Error = new CManageError("Fehler beim Abfragen der letzten Projektnummer.");
            }


            return retVal;
        }

        public static ProjektInfo[] GetProjects(OdbcConnection con)
        {

            List<ProjektInfo> retVal = new List<ProjektInfo>();
            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "Select PROJECT_ID,NUMMER,BEZEICHNUNG,STATUS,CHECK1,CHECK2,BESCHREIBUNG from PROJEKTE order by NUMMER";
            using (OdbcDataReader myReader = command.ExecuteReader())
            {
                // The int casts need CHECK1, CHECK2 and STATUS to arrive as Int32 values, and a
                // NULL there throws InvalidCastException. NULL text columns become empty strings
                // through ToString.
                while (myReader.Read())
                {                 
                    retVal.Add(new ProjektInfo()
                    {
                        BESCHREIBUNG = myReader["BESCHREIBUNG"].ToString(),
                        BEZEICHNUNG = myReader["BEZEICHNUNG"].ToString(),
                        CHECK1 = (int)myReader["CHECK1"],
                        CHECK2 = (int)myReader["CHECK2"],
                        NUMMER = myReader["NUMMER"].ToString(),
                        PROJECT_ID = myReader["PROJECT_ID"].ToString(),
                        STATUS = (int)myReader["STATUS"],
                    });
                }
            }

            return retVal.ToArray();
        }
    }
}
