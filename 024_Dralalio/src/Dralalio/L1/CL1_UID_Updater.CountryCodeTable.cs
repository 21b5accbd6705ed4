/*
 * Schema and data update steps for CL1_UID_Updater, each a private method tagged with an UpdateUID
 * GUID that takes a CL1 and sends SQL through its RunCommandUD. The steps create the SYS_LKZ table
 * from a script chosen by database type, fill it with code and German country name pairs, add an
 * LKZ column to LIEFERANTEN, widen its PLZ column, and insert one row into SYS_CSV2ORDER_FIELDIDX.
 * Every step treats a RunCommandUD result of -1 as failure: it sends a status message, writes a
 * Fail log entry and throws, all with the same text. The fill step inserts into SYS_LKZ, so the
 * table from CreateTable_LKZ must already exist when it runs.
 */
using UAManagement.Context;
using UAManagement.Logging;
using System;
using System.Collections.Generic;
using Dralalio.Context;
namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {

        /// <summary>
        /// Inserts one SYS_LKZ row per dictionary entry, with the code in LKZ and the name in
        /// COUNTRY, each as a separate command. A failing insert stops the loop with an exception,
        /// and this method does not remove rows already inserted. Running the step again would try
        /// to insert every pair a second time.
        /// </summary>
        [UpdateUID("746F7E53-2A45-411F-8551-660D07D2A7DB")]
        private void FillTable_LKZ(CL1 l1)
        {
            // The collection initializer calls Add for each pair, so a repeated key would throw
            // ArgumentException here, before any SQL runs. Repeated values are allowed, and
            // several codes map to the same name, for example GBZ and GIB, KP and PRK, RDU and
            // ROU. Both keys then produce their own rows.
            var map = new Dictionary<string, string>
            {
                {"A", "Österreich"},
                {"AFG", "Afghanistan"},
                {"AJ", "Amerikanische Jungferninseln" },
                {"AL", "Albanien"},
                {"AND", "Andorra"},
                {"ANG", "Angola"},
                {"AQU", "Äquatorialguinea" },
                {"ARM", "Armenien"},
                {"AS", "Amerik. Samoa"},
                {"AT", "Antarktis Territorium" },
                {"AUS", "Australien, inkl Nordfolk Kokos-Weihnachtsinseln" },
                {"AX", "Aland" },
                {"AXA", "Anguilla" },
                {"AZ", "Aserbaidschan" },
                {"B", "Belgien" },
                {"BD", "Bangladesh" },
                {"BDA", "Bermuda" },
                {"BDS", "Barbados" },
                {"BF", "Burkina Faso" },
                {"BG", "Bulgarien" },
                {"BH", "Belize" },
                {"BIH", "Bosnien - Herzegowina" },
                {"BJ", "Benin" },
                {"BOL", "Bolivien" },
                {"BR", "Brasilien" },
                {"BRN", "Bahrain" },
                {"BRU", "Brunei Darussalam" },
                {"BTN", "Bhutan" },
                {"BS", "Burma" },
                {"BUR", "Bahamas" },
                {"BY", "Belarus(Weißrußland)" },
                {"C", "Kuba" },
                {"CAY", "Cayman" },
                {"CC", "Angehörige zugelassener konsularischer Vertretungen" },
                {"CD", "Angehörige zugelassener diplomatischer Vertretungen"},
                {"CAM", "Kamerun"},
                {"CDN", "Kanada"},
                {"CGO", "Montenegro" },
                {"CG", "Demokratische Republik Kongo" },
                {"CH", "Schweiz"},
                {"CI", "Elfenbeinküste" },
                {"CL", "Sri Lanka" },
                {"CN", "Volksrep.China" },
                {"CNB", "Sabah u.Labuan"},
                {"CO", "Kolumbien" },
                {"COI", "Cook - Inseln" },
                {"COM", "Komoren" },
                {"CR", "Costa Rica" },
                {"CU", "Curacao" },
                {"CUE", "Canton und Enderbury" },
                {"CY", "Zypern" },
                {"CV", "Kap Verde" },
                {"CZ", "Tschechische Rep." },
                {"D", "Deutschland" },
                {"DJI", "Dschibuti" },
                {"DK", "Dänemark" },
                {"DOM", "Dominik.Republik" },
                {"DY", "Benin" },
                {"DZ", "Algerien" },
                {"E", "Spanien" },
                {"EAK", "Kenia" },
                {"EAT", "Tansania" },
                {"EAU", "Uganda" },
                {"EAZ", "Zanzibar" },
                {"EC", "Ecuador" },
                {"EGU", "Aequatorial Guinea" },
                {"ERI", "Eritrea" },
                {"ES", "El Salvador" },
                {"EST", "Estland" },
                {"ET", "Ägypten" },
                { "ETH", "Äthiopien" },
                { "F", "Frankreich" },
                { "FAL", "Falklandinseln" },
                { "FG", "Franz.Guayana" },
                { "FIN", "Finnland" },
                { "FJI", "Fidschi" },
                { "FL", "Liechtenstein" },
                { "FR", "Färöer" },
                { "FP", "Franz.Polynesien" },
                { "FSM", "Mikronesien" },
                { "GAB", "Gabun" },
                { "GB", "Großbritanien" },
                { "GBA", "Insel Alderney" },
                { "GBG", "Insel Guernsey" },
                { "GBJ", "Insel Jersey" },
                { "GBM", "Insel Man" },
                { "GBZ", "Gibraltar" },
                { "GCA", "Guatemala" },
                { "GE", "Georgien" },
                { "GH", "Ghana" },
                { "GIB", "Gibraltar" },
                { "GNB", "Guinea" },
                { "GR", "Griechenland" },
                { "GUA", "Guadeoupe" },
                { "GUI", "Guinea - Bissau" },
                { "GUM", "Guam" },
                { "GUY", "Guyana" },
                { "H", "Ungarn" },
                { "HEL", "St.Helena einschl. Ascension" },
                { "HK", "Hongkong" },
                { "HN", "Honduras" },
                { "HR", "Kroatien" },
                { "I", "Italien" },
                { "IL", "Israel" },
                { "IND", "Indien" },
                { "IR", "Iran" },
                { "IRL", "Irland" },
                { "IRQ", "Irak" },
                { "IS", "Island" },
                { "J", "Japan" },
                { "JA", "Jamaika" },
                { "JOR", "Jordanien" },
                { "K", "Kambodscha" },
                { "KAI", "Kaimaninseln" },
                { "KAN", "Kanalinseln" },
                { "KIB", "Kiribati" },
                { "KN", "Grönland(Kalaallit Nunaat)" },
                { "KP", "Nordkorea" },
                { "KS", "Kirgisistan" },
                { "KSA", "Königreich Saudi Arabien" },
                { "KWT", "Kuwait" },
                { "KZ", "Kasachstan" },
                { "L", "Luxemburg" },
                { "LAO", "Laos" },
                { "LAR", "Libyen" },
                { "LB", "Liberia" },
                { "LS", "Lesotho" },
                { "LT", "Litauen" },
                { "LV", "Lettland" },
                { "M", "Malta" },
                { "MA", "Marokko" },
                { "MAC", "Macao" },
                { "MAL", "Malaysia" },
                { "MAN", "Irak" },
                { "MH", "Marshallinseln" },
                { "MAT", "Martinique" },
                { "MAY", "Mayotte" },
                { "MC", "Monaco" },
                { "MD", "Moldawien" },
                { "MDV", "Malediven" },
                { "MGL", "Mongolei" },
                { "MEX", "Mexiko" },
                { "MIK", "Mikronesien" },
                { "MK", "Mazedonien" },
                { "MNE", "Montenegro" },
                { "MOC", "Mozambique" },
                { "MOT", "Montserrat" },
                { "MS", "Mauritius" },
                { "MW", "Malawi" },
                { "MYA", "Myanmar" },
                { "N", "Norwegen" },
                { "NA", "Niederländische Antillen" },
                { "NAM", "Namibia" },
                { "NAU", "Nauru" },
                { "NEP", "Nepal" },
                { "NIC", "Nicaragua" },
                { "NIU1", "Niue" },
                { "NKA", "Neukaledonien" },
                { "NL", "Niederlande" },
                { "NMA", "Nördliche Marianen" },
                { "NZ", "Neuseeland" },
                { "OM", "Oman" },
                { "P", "Portugal" },
                { "PA", "Panama" },
                { "PAL", "Palau" },
                { "PE", "Peru" },
                { "PIE", "ST.Pierre u.Miquelon" },
                { "PIN", "Pazifische Inseln" },
                { "PIT", "Pitcaim Inseln" },
                { "PK", "Pakistan" },
                { "PL", "Polen" },
                { "PRI", "Puerto Rico" },
                { "PNG", "Papua Neuguinea" },
                { "PR", "Puerto Rico" },
                { "PRK", "Nordkorea" },
                { "PY", "Paraguay" },
                { "Q", "Katar" },
                { "RA", "Argentinien" },
                { "RB", "Botswana" },
                { "RC", "Taiwan(China)" },
                { "RCA", "Zentralafrika" },
                { "RCB", "Kongo" },
                { "RCH", "Chile" },
                { "RDU", "Uruguay" },
                { "RH", "Haiti" },
                { "REU", "Reunion" },
                { "RG", "Guinea" },
                { "RI", "Indonesien" },
                { "RIM", "Mauretanien" },
                { "RKS", "Republik Kosovo" },
                { "RL", "Libanon" },
                { "RM", "Madagaskar" },
                { "RMM", "Mali" },
                { "RN", "Niger" },
                { "RO", "Rumänien" },
                { "ROK", "Rep.Korea(Süd)" },
                { "ROU", "Uruguay" },
                { "RP", "Philippinen" },
                { "RSM", "San Marino" },
                { "RT", "Togo" },
                { "RU", "Burundi" },
                { "RUS", "Rußland u.a." },
                { "RWA", "Ruanda" },
                { "S", "Schweden" },
                { "SA", "Saudiarabien" },
                { "SAL", "Salomonen" },
                { "SCN", "St.Kitta und Nevis" },
                { "SCV", "Vatikan" },
                { "SD", "Swasiland" },
                { "SGP", "Singapur" },
                { "SK", "Slowakische Rep." },
                { "SLO", "Slowenien" },
                { "SME", "Surinam" },
                { "SN", "Senegal" },
                { "SP", "Somalia" },
                { "SRB", "Serbien" },
                { "STP", "Sao Tome und Principe" },
                { "SU", "Sowjetunion(ehemalige)" },
                { "SUD", "Sudan" },
                { "SWA", "Namibia" },
                { "SY", "Seychellen" },
                { "SYR", "Syrien" },
                { "T", "Thailand" },
                { "TD", "Tschad" },
                { "TG", "Tonga" },
                { "TJ", "Tadschikistan" },
                { "TM", "Turkmenistan" },
                { "TN", "Tunesien" },
                { "TOK", "Tokelau Inseln" },
                { "TR", "Türkei" },
                { "TT", "Trinidad, Tobago" },
                { "TUC", "Turks - und Caicosinseln" },
                { "TUV", "Tuvalu" },
                { "UA", "Ukraine" },
                { "UAE", "Verein.Arab.Emirate" },
                { "USA", "Verein.Staaten" },
                { "UZ", "Usbekistan" },
                { "V", "Vatikanstadt" },
                { "VAN", "Vanatua" },
                { "VG", "Brit.Jungferninseln" },
                { "VN", "Vietnam" },
                { "WAG", "Gambia" },
                { "WAL", "Sierra Leone" },
                { "WAN", "Nigeria" },
                { "WD", "Dominika" },
                { "WG", "Grenada" },
                { "WL", "St.Lucia" },
                { "WS", "Westsamoa" },
                { "WV", "St.Vincent" },
                { "YAR", "Yemen" },
                { "YV", "Venezuela" },
                { "Z", "Sambia" },
                { "ZA", "Südafrika" },
                { "ZRE", "Zaire" },
                { "ZW", "Simbabwe" }

            };
            // A Dictionary does not guarantee enumeration order, so rows may be inserted in any
            // order. This is harmless here because each insert stands alone.
            foreach (var item in map)
            {
                // Key and value are placed between single quotes without escaping, so no code or
                // name in the map may contain a single quote, or the statement becomes invalid.
                // The same INSERT text serves both MSSQL and MySQL.
                if (l1.RunCommandUD($"insert into SYS_LKZ(LKZ,COUNTRY) values ('{item.Key}','{item.Value}')",
                        "Fill Table LKZ", _sCategory, 600) == -1)
                {
                    // The message contains the same GUID as the attribute above, so a failure in
                    // the log can be matched to this step. The same text goes to the status
                    // message, the log and the exception.
                    var outp = "Fehler beim Updatevorgang:  746F7E53-2A45-411F-8551-660D07D2A7DB - Fill Table LKZ";
                    // The status message is sent before the log entry and the throw, so listeners
                    // see the failure even if the caller catches the exception.
                    l1.FireStausMessage(outp, _sCategory, false);
                    CLogger.WriteLogEntry(LogEntryType.Fail, outp);
                    // Throwing ends the loop at the first failed row, so any later entries in the
                    // dictionary are not inserted.
                    throw new Exception(outp);
                }
            }
        }

        /// <summary>
        /// Creates SYS_LKZ from a stored script that matches the connection's database type. Each
        /// script is passed through CL1.RemoveGoAndUseStatements before RunCommandUD executes it.
        /// </summary>
        [UpdateUID("AB772F0C-61B2-43E2-989D-AFE8E9BA5452")]
        private void CreateTable_LKZ(CL1 l1)
        {
            // Starts at 0 so that a database type other than MSSQL or MYSQL runs no command,
            // passes the -1 check and returns without an error.
            int qResult = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The MSSQL script comes from global::L1.MSSQL, which is qualified this way so it
                // cannot be confused with anything else named L1.
                qResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_LKZ), "Create Table LKZ",  _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {

                // Same call as the MSSQL branch but with the script from global::L1.MYSQL, so each
                // dialect keeps its own DDL.
                qResult = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_LKZ), "Create Table LKZ",  _sCategory, 600);

            }

            // Only -1 counts as failure. Any other return value, including 0 from an unknown
            // database type, is treated as success.
            if (qResult == -1)
            {
                var outp = "Fehler beim Updatevorgang: AB772F0C-61B2-43E2-989D-AFE8E9BA5452 - Create Table LKZ";
                l1.FireStausMessage(outp, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Fail, outp);
                throw new Exception(outp);
            }
        }

        /// <summary>
        /// Adds a nullable varchar(12) column LKZ to LIEFERANTEN, whose values can hold the codes
        /// stored in SYS_LKZ. No check is made for an existing column, so running this step again
        /// depends on RunCommandUD returning -1 for the database's error.
        /// </summary>
        [UpdateUID("BC97578E-9365-4766-99C7-A0A4A42D26B5")]
        private void AlterTable_AddColumn_LIEFERANTEN_Add_LKZ(CL1 l1)
        {
            // Keeps 0 for database types other than MSSQL and MYSQL, which skips the command and
            // the error path.
            var qResult = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // T-SQL's ALTER TABLE ... ADD takes the column definition directly, without the
                // COLUMN keyword.
                qResult = l1.RunCommandUD("alter table LIEFERANTEN add LKZ varchar(12);", "Alter Table LIEFERANTEN add LKZ", _sCategory,
                    600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                    // The MySQL form uses ADD COLUMN. Apart from that keyword, the description,
                    // category and last argument match the MSSQL call.
                    qResult = l1.RunCommandUD(
                        "alter table LIEFERANTEN add Column LKZ varchar(12);",
                       "Alter Table LIEFERANTEN add LKZ", _sCategory,
                        600);
                }

            // Same failure handling as the other steps, with a message that names this step's
            // GUID.
            if (qResult == -1)
            {
                var outp = "Fehler beim Updatevorgang: BC97578E-9365-4766-99C7-A0A4A42D26B5 - LIEFERANTEN_Add_LKZ";
                l1.FireStausMessage(outp, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Fail, outp);
                throw new Exception(outp);
            }
        }

        /// <summary>
        /// Widens LIEFERANTEN.PLZ to varchar(64). Each dialect needs its own syntax, but both give
        /// the same target type.
        /// </summary>
        [UpdateUID("7B1ABEB7-5D9A-45DF-8EAB-2AC492ED7470")]
        private void AlterTable_LIEFERANTEN_PLZ(CL1 l1)
        {
            // 0 means "nothing ran" and passes the check below.
            var qResult = 0;

            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // MSSQL changes the type with ALTER COLUMN, which restates only the type and
                // nullability.
                qResult = l1.RunCommandUD("alter table LIEFERANTEN alter column PLZ varchar(64)", "Alter table LIEFERANTEN alter PLZ",
                    _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // MySQL's MODIFY replaces the whole column definition, so the column keeps only
                // what is written here: the varchar(64) type. The leading space in the string has
                // no effect on the statement.
                qResult = l1.RunCommandUD(
                    " ALTER TABLE LIEFERANTEN MODIFY PLZ varchar(64)",
                    "Alter table LIEFERANTEN alter PLZ", _sCategory, 600);
            }

            // A -1 from either dialect branch ends in the same status message, log entry and
            // exception.
            if (qResult == -1)
            {
                var outp = "Fehler beim Updatevorgang: 7B1ABEB7-5D9A-45DF-8EAB-2AC492ED7470 - LIEFERANTEN alter column PLZ";
                l1.FireStausMessage(outp, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Fail, outp);
                throw new Exception(outp);
            }
        }

        /// <summary>
        /// Adds one row to SYS_CSV2ORDER_FIELDIDX that links field KONTENVORSCHLAG (type 40,
        /// external index 25, external name Kontenvorschlag) to the STD_PROFILE entry. Despite the
        /// AlterTable prefix, it runs only an INSERT.
        /// </summary>
        [UpdateUID("22491197-C2E6-4004-A410-627436936463")]
        private void AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_FINAL_KONTENVORSCHLAG(CL1 l1)
        {

            // 0 means no command ran for database types other than MSSQL and MYSQL, and the method
            // then returns without error.
            int qResult = 0;
            if (l1.ConnectionContext.DbType == DBType.MSSQL)
            {
                // The ID is a new Guid in "N" format, which is 32 hex digits without hyphens.
                // Because of this, each run creates a distinct key, and a second run adds another
                // row unless a constraint rejects it. The \t before 'Kontenvorschlag' is just
                // whitespace between values.
                qResult = l1.RunCommandUD("INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 40, 'KONTENVORSCHLAG', 25,\t'Kontenvorschlag')", "Alter Table SYS_CSV2ORDER_FIELDIDX",
                                                                _sCategory, 600);
            }
            else if (l1.ConnectionContext.DbType == DBType.MYSQL)
            {
                // The MySQL branch sends exactly the same INSERT text, but with its own freshly
                // generated Guid.
                qResult = l1.RunCommandUD( "INSERT INTO SYS_CSV2ORDER_FIELDIDX (ID, ID_CSV2ORDER, INT_FIELDTYPE, INT_FIELD_NAME, EXT_FIELD_IDX, EXT_FIELD_NAME) VALUES ( '" + Guid.NewGuid().ToString("N") + "', 'STD_PROFILE', 40, 'KONTENVORSCHLAG', 25,\t'Kontenvorschlag')", "Alter Table SYS_CSV2ORDER_FIELDIDX",
                                                                               _sCategory, 600);


            }


            // Same -1 check and reporting as the other steps, with this step's GUID in the
            // message.
            if (qResult == -1)
            {
                var outp = "Fehler beim Updatevorgang: 22491197-C2E6-4004-A410-627436936463 - SYS_CSV2ORDER_FIELDIDX - Set default KONTENVORSCHLAG";
                l1.FireStausMessage(outp, _sCategory, false);
                CLogger.WriteLogEntry(LogEntryType.Fail, outp);
                throw new Exception(outp);
            }

            
        }


    }//end_of_class
}//end_of_ns
