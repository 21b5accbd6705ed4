/*
 * Holds two counts, AnzahlHeftungen and AnzahlPages; because their setters are internal, code
 * outside this assembly can read them but cannot assign them.
 */
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Security.Cryptography;
using Dralalio.Context;
using UAManagement.Helpers;
namespace UAManagement.Fibu
{
#region DocumentTypen

    /// <summary>
    /// DocumentTypen zum übertragen in die Managementschicht
    /// </summary>
    public class MandantDocumentInfo
    {
        public int AnzahlHeftungen { get; internal set; }
        public int AnzahlPages { get; internal set; }
    }

#endregion
}
