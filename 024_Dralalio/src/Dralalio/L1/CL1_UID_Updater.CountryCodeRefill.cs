/*
 * Runs schema and reference-data update steps against the database. Each step is a private method
 * on the partial CL1_UID_Updater, is tagged with an UpdateUID GUID, and receives the CL1 instance
 * it works through. Most steps read l1.ConnectionContext.DbType and send an MSSQL or MySQL variant
 * of their SQL through l1.RunCommandUD, together with a description and the shared _sCategory. A
 * return of -1 counts as failure, and the same message is then reported three ways: as a status
 * message through l1, as a CRITICAL log entry through CLogger, and as a thrown Exception. The
 * country-code step takes no DbType branch: it empties SYS_LKZ and reinserts a fixed list of codes
 * and German country names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Windows.Forms;

using UAManagement.Logging;
using Dralalio.Context;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        #region SQL Updater

        #region Nov 2015
        /// <summary>
        /// Moves the BESTELL_DATUM mapping of the ID_CSV2ORDER 'STD_PROFILE' rows in
        /// SYS_CSV2ORDER_FIELDIDX from external field index 3 to 29. The WHERE clause also requires
        /// the current index to be '3', so a row that is already at 29 or mapped elsewhere is left
        /// untouched.
        /// </summary>
        [UpdateUID("07E497C4-4A69-4A97-AF88-FF92830FCE3C")]
        private void AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_FINAL_BELEGDATUM(CL1 l1)
        {
            // Stays 0 when DbType is neither MSSQL nor MYSQL, so on any other database no SQL
            // runs, the -1 check below does not fire and the step ends without error.
            int iRet = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // Both branches send the identical statement. The old index is compared as the
                // quoted string '3', while 29 is written unquoted.
                iRet = l1.RunCommandUD(
                      "UPDATE SYS_CSV2ORDER_FIELDIDX SET EXT_FIELD_IDX=29 WHERE ID_CSV2ORDER='STD_PROFILE' AND EXT_FIELD_IDX='3' AND INT_FIELD_NAME = 'BESTELL_DATUM'"
                    , "Alter Table SYS_CSV2ORDER_FIELDIDX"
                    , _sCategory
                    );
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                iRet = l1.RunCommandUD(
                      "UPDATE SYS_CSV2ORDER_FIELDIDX SET EXT_FIELD_IDX=29 WHERE ID_CSV2ORDER='STD_PROFILE' AND EXT_FIELD_IDX='3' AND INT_FIELD_NAME = 'BESTELL_DATUM'"
                    , "Alter Table SYS_CSV2ORDER_FIELDIDX"
                    , _sCategory
                    );
            }
            // -1 is the only value treated as failure, so any other result, including zero rows
            // affected, lets the step finish normally.
            if (iRet == -1)
            {
                string se = "Fehler beim Updatevorgang: 07E497C4-4A69-4A97-AF88-FF92830FCE3C - SYS_CSV2ORDER_FIELDIDX - Set default value Bestelldatum";
                l1.FireStausMessage(se, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.CRITICAL, se);
                // The status message and the CRITICAL log entry are written before the throw, so
                // the failure is recorded even if a caller catches the exception. The exception
                // text is the same message and includes this step's GUID.
                throw new Exception(se);
            }
        }
        #endregion

        #region Dec 2015
        /// <summary>
        /// Replaces the whole content of SYS_LKZ with the code-to-name pairs built below, for every
        /// database type. Keys are two-letter codes and values are German names. Besides current
        /// states, the list holds historical and special codes such as DD, SU, YU, CE and EU, and
        /// has both BU and MM for Burma/Myanmar.
        /// </summary>
        [UpdateUID("E844EC2D-98F3-4E41-B544-5133B1DC14E3")]
        private void ReFillTable_LKZ(CL1 l1)
		{
            // Dictionary.Add throws ArgumentException on a duplicate key, so adding a code a
            // second time makes this step fail while building the list, before SYS_LKZ is touched.
            Dictionary<string, string> dic = new Dictionary<string,string>();
            dic.Add("AF", "Afghanistan");
            dic.Add("EG", "Ägypten");
            dic.Add("AX", "Åland");
            dic.Add("AL", "Albanien");
            dic.Add("DZ", "Algerien");
            dic.Add("AS", "Amerikanisch-Samoa");
            dic.Add("VI", "Amerikanische Jungferninseln");
            dic.Add("AD", "Andorra");
            dic.Add("AO", "Angola");
            dic.Add("AI", "Anguilla");
            dic.Add("AQ", "Antarktika");
            dic.Add("AG", "Antigua und Barbuda");
            dic.Add("GQ", "Äquatorialguinea");
            dic.Add("AR", "Argentinien");
            dic.Add("AM", "Armenien");
            dic.Add("AW", "Aruba");
            dic.Add("AC", "Ascension");
            dic.Add("AZ", "Aserbaidschan");
            dic.Add("ET", "Äthiopien");
            dic.Add("AU", "Australien");
            dic.Add("BS", "Bahamas");
            dic.Add("BH", "Bahrain");
            dic.Add("BD", "Bangladesch");
            dic.Add("BB", "Barbados");
            dic.Add("BY", "Belarus(Weißrussland)");
            dic.Add("BE", "Belgien");
            dic.Add("BZ", "Belize");
            dic.Add("BJ", "Benin");
            dic.Add("BM", "Bermuda");
            dic.Add("BT", "Bhutan");
            dic.Add("BO", "Bolivien");
            dic.Add("BQ", "Bonaire, Sint Eustatius und Saba(Niederlande)");
            dic.Add("BA", "Bosnien und Herzegowina");
            dic.Add("BW", "Botswana");
            dic.Add("BV", "Bouvetinsel");
            dic.Add("BR", "Brasilien");
            dic.Add("VG", "Britische Jungferninseln");
            dic.Add("IO", "Britisches Territorium im Indischen Ozean");
            dic.Add("BN", "Brunei Darussalam");
            dic.Add("BG", "Bulgarien");
            dic.Add("BF", "Burkina Faso");
            dic.Add("BU", "Burma(jetzt Myanmar)");
            dic.Add("BI", "Burundi");
            dic.Add("EA", "Ceuta, Melilla");
            dic.Add("CL", "Chile");
            dic.Add("CN", "China, Volksrepublik");
            dic.Add("CP", "Clipperton(reserviert für ITU)");
            dic.Add("CK", "Cookinseln");
            dic.Add("CR", "Costa Rica");
            // Names are placed between single quotes in the INSERT text, so a name added here must
            // not contain a straight apostrophe. This entry uses the typographic ’ instead.
            dic.Add("CI", "Côte d’Ivoire(Elfenbeinküste)");
            dic.Add("CW", "Curaçao");
            dic.Add("DK", "Dänemark");
            dic.Add("DD", "Deutsche Demokratische Republik(historisch)");
            dic.Add("DE", "Deutschland");
            dic.Add("DG", "Diego Garcia(reserviert für ITU)");
            dic.Add("DM", "Dominica");
            dic.Add("DO", "Dominikanische Republik");
            dic.Add("DJ", "Dschibuti");
            dic.Add("EC", "Ecuador");
            dic.Add("SV", "El Salvador");
            dic.Add("ER", "Eritrea");
            dic.Add("EE", "Estland");
            dic.Add("CE", "Europäische Gemeinschaft");
            dic.Add("EU", "Europäische Union");
            dic.Add("FK", "Falklandinseln");
            dic.Add("FO", "Färöer");
            dic.Add("FJ", "Fidschi");
            dic.Add("FI", "Finnland");
            dic.Add("FR", "Frankreich");
            dic.Add("FX", "Frankreich, France métropolitaine (europ.Frankreich ohne Übersee - Départements)");
            dic.Add("GF", "Französisch-Guayana");
            dic.Add("PF", "Französisch-Polynesien");
            dic.Add("TF", "Französische Süd-und Antarktisgebiete");
            dic.Add("GA", "Gabun");
            dic.Add("GM", "Gambia");
            dic.Add("GE", "Georgien");
            dic.Add("GH", "Ghana");
            dic.Add("GI", "Gibraltar");
            dic.Add("GD", "Grenada");
            dic.Add("GR", "Griechenland");
            dic.Add("GL", "Grönland");
            dic.Add("GP", "Guadeloupe");
            dic.Add("GU", "Guam");
            dic.Add("GT", "Guatemala");
            dic.Add("GG", "Guernsey(Kanalinsel)");
            dic.Add("GN", "Guinea");
            dic.Add("GW", "Guinea-Bissau");
            dic.Add("GY", "Guyana");
            dic.Add("HT", "Haiti");
            dic.Add("HM", "Heard und McDonaldinseln");
            dic.Add("HN", "Honduras");
            dic.Add("HK", "Hongkong");
            dic.Add("IN", "Indien");
            dic.Add("ID", "Indonesien");
            dic.Add("IM", "Insel Man");
            dic.Add("IQ", "Irak");
            dic.Add("IR", "Iran, Islamische Republik");
            dic.Add("IE", "Irland");
            dic.Add("IS", "Island");
            dic.Add("IL", "Israel");
            dic.Add("IT", "Italien");
            dic.Add("JM", "Jamaika");
            dic.Add("JP", "Japan");
            dic.Add("YE", "Jemen");
            dic.Add("JE", "Jersey(Kanalinsel)");
            dic.Add("JO", "Jordanien");
            dic.Add("YU", "Jugoslawien(historisch)");
            dic.Add("KY", "Kaimaninseln");
            dic.Add("KH", "Kambodscha");
            dic.Add("CM", "Kamerun");
            dic.Add("CA", "Kanada");
            dic.Add("IC", "Kanarische Inseln");
            dic.Add("CV", "Kap Verde");
            dic.Add("KZ", "Kasachstan");
            dic.Add("QA", "Katar");
            dic.Add("KE", "Kenia");
            dic.Add("KG", "Kirgisistan");
            dic.Add("KI", "Kiribati");
            dic.Add("CC", "Kokosinseln");
            dic.Add("CO", "Kolumbien");
            dic.Add("KM", "Komoren");
            dic.Add("CD", "Kongo, Demokratische Republik (ehem.Zaire)");
            dic.Add("CG", "Kongo, Republik(ehem.K.- Brazzaville)");
            dic.Add("KP", "Korea, Demokratische Volksrepublik (Nordkorea)");
            dic.Add("KR", "Korea, Republik(Südkorea)");
            dic.Add("XK", "Kosovo");
            dic.Add("HR", "Kroatien");
            dic.Add("CU", "Kuba");
            dic.Add("KW", "Kuwait");
            dic.Add("LA", "Laos, Demokratische Volksrepublik");
            dic.Add("LS", "Lesotho");
            dic.Add("LV", "Lettland");
            dic.Add("LB", "Libanon");
            dic.Add("LR", "Liberia");
            dic.Add("LY", "Libyen");
            dic.Add("LI", "Liechtenstein");
            dic.Add("LT", "Litauen");
            dic.Add("LU", "Luxemburg");
            dic.Add("MO", "Macau");
            dic.Add("MG", "Madagaskar");
            dic.Add("MW", "Malawi");
            dic.Add("MY", "Malaysia");
            dic.Add("MV", "Malediven");
            dic.Add("ML", "Mali");
            dic.Add("MT", "Malta");
            dic.Add("MA", "Marokko");
            dic.Add("MH", "Marshallinseln");
            dic.Add("MQ", "Martinique");
            dic.Add("MR", "Mauretanien");
            dic.Add("MU", "Mauritius");
            dic.Add("YT", "Mayotte");
            dic.Add("MK", "Mazedonien");
            dic.Add("MX", "Mexiko");
            dic.Add("FM", "Mikronesien");
            dic.Add("MD", "Moldawien(Republik Moldau)");
            dic.Add("MC", "Monaco");
            dic.Add("MN", "Mongolei");
            dic.Add("ME", "Montenegro");
            dic.Add("MS", "Montserrat");
            dic.Add("MZ", "Mosambik");
            dic.Add("MM", "Myanmar(Burma)");
            dic.Add("NA", "Namibia");
            dic.Add("NR", "Nauru");
            dic.Add("NP", "Nepal");
            dic.Add("NC", "Neukaledonien");
            dic.Add("NZ", "Neuseeland");
            dic.Add("NT", "Neutrale Zone (Saudi - Arabien und Irak bis 1993)");
            dic.Add("NI", "Nicaragua");
            dic.Add("NL", "Niederlande");
            dic.Add("AN", "Niederländische Antillen (historisch)");
            dic.Add("NE", "Niger");
            dic.Add("NG", "Nigeria");
            dic.Add("NU", "Niue");
            dic.Add("MP", "Nördliche Marianen");
            dic.Add("NF", "Norfolkinsel");
            dic.Add("NO", "Norwegen");
            dic.Add("OM", "Oman");
            dic.Add("AT", "Österreich");
            dic.Add("TL", "Osttimor(Timor-Leste)");
            dic.Add("PK", "Pakistan");
            dic.Add("PS", "Staat Palästina");
            dic.Add("PW", "Palau");
            dic.Add("PA", "Panama");
            dic.Add("PG", "Papua-Neuguinea");
            dic.Add("PY", "Paraguay");
            dic.Add("PE", "Peru");
            dic.Add("PH", "Philippinen");
            dic.Add("PN", "Pitcairninseln");
            dic.Add("PL", "Polen");
            dic.Add("PT", "Portugal");
            dic.Add("PR", "Puerto Rico");
            dic.Add("RE", "Réunion");
            dic.Add("RW", "Ruanda");
            dic.Add("RO", "Rumänien");
            dic.Add("RU", "Russische Föderation");
            dic.Add("SB", "Salomonen");
            dic.Add("BL", "Saint-Barthélemy");
            dic.Add("MF", "Saint-Martin(franz.Teil)");
            dic.Add("ZM", "Sambia");
            dic.Add("WS", "Samoa");
            dic.Add("SM", "San Marino");
            dic.Add("ST", "São Tomé und Príncipe");
            dic.Add("SA", "Saudi - Arabien");
            dic.Add("SE", "Schweden");
            dic.Add("CH", "Schweiz(Confoederatio Helvetica)");
            dic.Add("SN", "Senegal");
            dic.Add("RS", "Serbien");
            dic.Add("CS", "Serbien und Montenegro(historisch)");
            dic.Add("SC", "Seychellen");
            dic.Add("SL", "Sierra Leone");
            dic.Add("ZW", "Simbabwe");
            dic.Add("SG", "Singapur");
            dic.Add("SX", "Sint Maarten (niederl.Teil)");
            dic.Add("SK", "Slowakei");
            dic.Add("SI", "Slowenien");
            dic.Add("SO", "Somalia");
            dic.Add("ES", "Spanien");
            dic.Add("LK", "Sri Lanka");
            dic.Add("SH", "St.Helena");
            dic.Add("KN", "St.Kitts und Nevis");
            dic.Add("LC", "St.Lucia");
            dic.Add("PM", "Saint-Pierre und Miquelon");
            dic.Add("VC", "St.Vincent und die Grenadinen");
            dic.Add("ZA", "Südafrika");
            dic.Add("SD", "Sudan");
            dic.Add("GS", "Südgeorgien und die Südlichen Sandwichinseln");
            dic.Add("SS", "Südsudan");
            dic.Add("SR", "Suriname");
            dic.Add("SJ", "Svalbard und Jan Mayen");
            dic.Add("SZ", "Swasiland");
            dic.Add("SY", "Syrien, Arabische Republik");
            dic.Add("TJ", "Tadschikistan");
            dic.Add("TW", "Republik China (Taiwan)");
            dic.Add("TZ", "Tansania, Vereinigte Republik");
            dic.Add("TH", "Thailand");
            dic.Add("TG", "Togo");
            dic.Add("TK", "Tokelau");
            dic.Add("TO", "Tonga");
            dic.Add("TT", "Trinidad und Tobago");
            dic.Add("TA", "Tristan da Cunha (verwaltet von St.Helena,reserviert für UPU)");
            dic.Add("TD", "Tschad");
            dic.Add("CZ", "Tschechien");
            dic.Add("TN", "Tunesien");
            dic.Add("TR", "Türkei");
            dic.Add("TM", "Turkmenistan");
            dic.Add("TC", "Turks-und Caicosinseln");
            dic.Add("TV", "Tuvalu");
            dic.Add("SU", "UdSSR(historisch)");
            dic.Add("UG", "Uganda");
            dic.Add("UA", "Ukraine");
            dic.Add("HU", "Ungarn");
            dic.Add("UM", "United States Minor Outlying Islands");
            dic.Add("UY", "Uruguay");
            dic.Add("UZ", "Usbekistan");
            dic.Add("VU", "Vanuatu");
            dic.Add("VA", "Vatikanstadt");
            dic.Add("VE", "Venezuela");
            dic.Add("AE", "Vereinigte Arabische Emirate");
            dic.Add("US", "Vereinigte Staaten von Amerika");
            dic.Add("GB", "Vereinigtes Königreich Großbritannien und Nordirland");
            dic.Add("VN", "Vietnam");
            dic.Add("WF", "Wallis und Futuna");
            dic.Add("CX", "Weihnachtsinsel");
            dic.Add("EH", "Westsahara");
            dic.Add("ZR", "Zaire(jetzt Demokratische Republik Kongo)");
            dic.Add("CF", "Zentralafrikanische Republik");
            dic.Add("CY", "Zypern");
            // Deletes every row first, with no WHERE clause. string.Format without arguments just
            // returns the text unchanged. If the delete returns -1, the step throws and no inserts
            // are attempted.
            if (-1 == l1.RunCommandUD(string.Format("delete from SYS_LKZ"), "Delete Data from Table LKZ", _sCategory))
            {
                string se = "Fehler beim Updatevorgang:  E844EC2D-98F3-4E41-B544-5133B1DC14E3 - Delete Data from Table LKZ";
                l1.FireStausMessage(se, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.CRITICAL, se);
                throw new Exception(se);
            }
            // Sends one INSERT per pair, each as its own RunCommandUD call. If one of them returns
            // -1, the step throws at that point, after the table was emptied and the earlier pairs
            // were already sent.
            foreach (KeyValuePair<string, string> pair in dic)
            {
                // For example, the pair ("DE", "Deutschland") becomes: insert into
                // SYS_LKZ(LKZ,COUNTRY) values ('DE','Deutschland').
                if (-1 == l1.RunCommandUD(string.Format("insert into SYS_LKZ(LKZ,COUNTRY) values ('{0}','{1}')", pair.Key, pair.Value), "Fill Table LKZ", _sCategory))
                {
                    string se = "Fehler beim Updatevorgang:  E844EC2D-98F3-4E41-B544-5133B1DC14E3 - Fill Table LKZ";
                    l1.FireStausMessage(se, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.CRITICAL, se);
                    throw new Exception(se);
                }
            }
        }

        /// <summary>
        /// Adds MND_LKZ as varchar(12) to LIEFERANTEN. SQL Server gets the bare ADD form and MySQL
        /// the ADD COLUMN form. The database rejects the ALTER if the column already exists.
        /// </summary>
        [UpdateUID("861AEA01-926E-44D3-817C-97A1DE1B0591")]
        private void AlterTable_AddColumn_LIEFERANTEN_Add_MND_LKZ(CL1 l1)
        {
            int iRet = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iRet = l1.RunCommandUD(
                      "alter table LIEFERANTEN add MND_LKZ varchar(12);"
                    , "Alter Table LIEFERANTEN add MND_LKZ"
                    , _sCategory
                    );
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // MySQL is given the explicit Column keyword. The trailing semicolon is part of
                // the text sent to RunCommandUD in both branches.
                iRet = l1.RunCommandUD(
                      "alter table LIEFERANTEN add Column MND_LKZ varchar(12);"
                    , "Alter Table LIEFERANTEN add MND_LKZ"
                    , _sCategory
                    );
            }
            // As in every step here, the GUID in the failure message matches the UpdateUID on the
            // method, which links a log entry to the step that wrote it.
            if (iRet == -1)
            {
                string se = "Fehler beim Updatevorgang: 861AEA01-926E-44D3-817C-97A1DE1B0591 - LIEFERANTEN_Add_MND_LKZ";
                l1.FireStausMessage(se, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.CRITICAL, se);
                throw new Exception(se);
            }
        }

        /// <summary>
        /// Sets MND_PLZ in LIEFERANTEN to varchar(64), using ALTER COLUMN on SQL Server and MODIFY
        /// on MySQL, because the two dialects use different syntax for a column type change.
        /// </summary>
        [UpdateUID("15D9F801-4A8F-4343-9A77-3D3464D69D8F")]
        private void AlterTable_LIEFERANTEN_MND_PLZ(CL1 l1)
        {
            int iRet = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iRet = l1.RunCommandUD(
                      "alter table LIEFERANTEN alter column MND_PLZ varchar(64)"
                    , "Alter table LIEFERANTEN alter MND_PLZ"
                    , _sCategory
                    );
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // MySQL MODIFY redefines the whole column, so attributes not repeated here, such
                // as NOT NULL or a DEFAULT, are not kept. The leading space in the string has no
                // effect.
                iRet = l1.RunCommandUD(
                      " ALTER TABLE LIEFERANTEN MODIFY MND_PLZ varchar(64)"
                    , "Alter table LIEFERANTEN alter MND_PLZ"
                    , _sCategory
                    );
            }
            if (iRet == -1)
            {
                string se = "Fehler beim Updatevorgang: 15D9F801-4A8F-4343-9A77-3D3464D69D8F - LIEFERANTEN alter column MND_PLZ";
                l1.FireStausMessage(se, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.CRITICAL, se);
                throw new Exception(se);
            }
        }

        /// <summary>
        /// Follows the same pattern as the LIEFERANTEN column step, adding LKZ as varchar(12) to
        /// MANDANTEN, with ADD COLUMN only on MySQL.
        /// </summary>
        [UpdateUID("DCEF7D0F-BDCC-4C99-97F7-F6481E2478EC")]
        private void AlterTable_AddColumn_MANDANTEN_Add_LKZ(CL1 l1)
        {
            int iRet = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iRet = l1.RunCommandUD(
                      "alter table MANDANTEN add LKZ varchar(12);"
                    , "Alter Table MANDANTEN add LKZ"
                    , _sCategory
                    );
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                iRet = l1.RunCommandUD(
                      "alter table MANDANTEN add Column LKZ varchar(12);"
                    , "Alter Table MANDANTEN add LKZ"
                    , _sCategory
                    );
            }
            if (iRet == -1)
            {
                string se = "Fehler beim Updatevorgang: DCEF7D0F-BDCC-4C99-97F7-F6481E2478EC - MANDANTEN_Add_LKZ";
                l1.FireStausMessage(se, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.CRITICAL, se);
                throw new Exception(se);
            }
        }

        /// <summary>
        /// Sets PLZ in MANDANTEN to varchar(64), matching the MND_PLZ change on LIEFERANTEN. The
        /// MySQL MODIFY branch below likewise drops any column attributes it does not restate.
        /// </summary>
        [UpdateUID("26991E3B-5614-444E-AB96-CD845766E1F1")]
        private void AlterTable_MANDANTEN_PLZ(CL1 l1)
        {
            int iRet = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                iRet = l1.RunCommandUD(
                      "alter table MANDANTEN alter column PLZ varchar(64)"
                    , "Alter table MANDANTEN alter PLZ"
                    , _sCategory
                    );
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                iRet = l1.RunCommandUD(
                      " ALTER TABLE MANDANTEN MODIFY PLZ varchar(64)"
                    , "Alter table MANDANTEN alter PLZ"
                    , _sCategory
                    );
            }
            if (iRet == -1)
            {
                string se = "Fehler beim Updatevorgang: 26991E3B-5614-444E-AB96-CD845766E1F1 - MANDANTEN alter column PLZ";
                l1.FireStausMessage(se, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.CRITICAL, se);
                throw new Exception(se);
            }
        }

        /// <summary>
        /// Creates SYS_FILEPWDS from a stored DDL script chosen per database type, rather than from
        /// SQL written inline in this method.
        /// </summary>
        [UpdateUID("99B6A52F-1A64-40AD-9BD7-0D86943EAA8E")]
        private void CreateTable_SYS_FILEPWDS(CL1 l1)
        {
            int iRet = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The script is passed through CL1.RemoveGoAndUseStatements before it runs. GO is
                // a batch separator read by client tools, not SQL that the server accepts, and the
                // whole script goes to RunCommandUD as one string.
                iRet = l1.RunCommandUD(
                      CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_FILEPWDS_Table)
                    , "Create Table SYS_FILEPWDS"
                    , _sCategory
                    );
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // The MySQL script resource is named without the _Table suffix that the SQL Server
                // one carries. Both pass through the same RemoveGoAndUseStatements call before
                // execution.
                iRet = l1.RunCommandUD(
                      CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_FILEPWDS)
                    , "Create Table SYS_FILEPWDS"
                    , _sCategory
                    );
            }
            if (iRet == -1)
            {
                string se = "Fehler beim Updatevorgang: 99B6A52F-1A64-40AD-9BD7-0D86943EAA8E - Create Table SYS_FILEPWDS";
                l1.FireStausMessage(se, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.CRITICAL, se);
                throw new Exception(se);
            }
        }

        #endregion
        

        #endregion
    }
}
