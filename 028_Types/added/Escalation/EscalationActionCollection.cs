// Added for the build: the list of escalation rules (table WFESCALATIONS) that an Escalationlevel
// holds as AssignedCollection and that the approval service loads whole or by id. Written from
// its callers (Escalationlevel, ApproveService WFD_Escalation* methods, the designer).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Odbc;

namespace Types.Escalation
{
    public class EscalationActionCollection : ObservableCollection<EscalationAction>
    {
        public EscalationActionCollection()
        {
        }

        public EscalationActionCollection(IEnumerable<EscalationAction> actions)
            : base(actions)
        {
        }

        /// <summary>All stored rules, each built by its type, in the order of their description.</summary>
        public static ObservableCollection<EscalationAction> Load(OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();

            List<KeyValuePair<string, EscalationTypes>> rows = new List<KeyValuePair<string, EscalationTypes>>();
            using (OdbcCommand cmd = new OdbcCommand("select ID, ESCALATIONTYP from WFESCALATIONS order by DESCRIPTION", con))
            using (OdbcDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                    rows.Add(new KeyValuePair<string, EscalationTypes>(dr["ID"].ToString(), (EscalationTypes)System.Convert.ToInt32(dr["ESCALATIONTYP"])));
            }

            // The reader is closed before the rules load themselves on the same connection.
            EscalationActionCollection result = new EscalationActionCollection();
            foreach (KeyValuePair<string, EscalationTypes> row in rows)
            {
                if (row.Value == EscalationTypes.NONE)
                    continue;
                EscalationAction action = EscalationAction.CreateFromDB(row.Key, row.Value, con);
                if (action != null)
                    result.Add(action);
            }
            return result;
        }

        /// <summary>The rule with this id built by its stored type, or null when there is none.</summary>
        public static EscalationAction GetById(string sEscalationId, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();

            object type;
            using (OdbcCommand cmd = new OdbcCommand("select ESCALATIONTYP from WFESCALATIONS where ID=?", con))
            {
                cmd.Parameters.AddWithValue("", sEscalationId);
                type = cmd.ExecuteScalar();
            }
            if (type == null || type == System.DBNull.Value)
                return null;

            EscalationTypes escType = (EscalationTypes)System.Convert.ToInt32(type);
            if (escType == EscalationTypes.NONE)
                return null;
            return EscalationAction.CreateFromDB(sEscalationId, escType, con);
        }
    }
}
