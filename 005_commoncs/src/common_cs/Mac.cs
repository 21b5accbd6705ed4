/*
 * Reads and writes .mac search-definition files. read loads the whole file as text and finds the
 * MODUS=value line. It passes the text and a fresh temporary Mac to the static parse helper for
 * that mode, which fills in the temporary object's fields. The KOMPLEX helper also sets the
 * temporary object's mode to NONE when a required part is missing. Only when that mode is not NONE
 * does read copy the parsed fields onto this instance, so a NONE result leaves the current state
 * unchanged. save writes the state back out in the KOMPLEX layout only, and ToString dumps it for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace common_cs
{
    /// <summary>
    /// Diese Klasse erlaubt das Lesen und Schreiben von .mac-Dateien unterschiedlicher
    /// Varianten.
    /// </summary>
    public class Mac : EventArgs
    {
        #region MINOR1-Variablen
        private string m_strMacFullPath;
        /// <summary>
        /// Set by read from the MODUS line or through the property; save uses it to decide whether
        /// anything is written at all.
        /// </summary>
        private MacModus m_enumModus;
        /// <summary>
        /// Stored in the file as a single J or N after ONLYMASK=, and starts as true in both
        /// constructors.
        /// </summary>
        private bool m_bOnlyMask;

        /// <summary>
        /// Filled only from ANZ_ORDNER and ANZ_FELDER while parsing KOMPLEX, where the folder count
        /// decides how many numbered folder lines must be present; save writes the real collection
        /// sizes instead of these.
        /// </summary>
        private int m_iFolderCount;
        private int m_iFieldCount;

        private List<string> m_strlFolder;
        /// <summary>
        /// Keys come from the file, so a file that repeats a field name makes Dictionary.Add throw
        /// ArgumentException out of read.
        /// </summary>
        private Dictionary<string, string> m_dictFieldValue;

        private const string ERROR1 = "Die MAC-Datei zur Abfrage ist fehlerhaft oder existiert nicht.";
        #endregion

        #region MINOR1-Properties
        /// <summary>
        /// Gibt bzw. setzt den vollständigen Pfad der zu erstellenden bzw. bereits vorhandenen 
        /// .mac-Datei
        /// </summary>
        public string MacFullPath
        {
            get { return m_strMacFullPath; }
            set { m_strMacFullPath = value; }
        }

        /// <summary>
        /// Der Modus der .mac-Datei, also Simple, Multi, Komplex
        /// </summary>
        public MacModus EnumModus
        {
            get { return m_enumModus; }
            set { m_enumModus = value; }
        }

        /// <summary>
        /// Gibt an, ob in den gefundenen Vorgängen gesucht werden soll, oder
        /// ob die gefundenen Vorgänge bereits in das Ergebnis einfließen.
        /// </summary>
        public bool OnlyMask
        {
            get { return m_bOnlyMask; }
            set { m_bOnlyMask = value; }
        }

        /// <summary>
        /// Liste der zu durchsuchenden Ordner bei KOMPLEX 
        /// </summary>
        public List<string> SearchedFolders
        {
            // The setter replaces the list reference itself; save writes nothing for KOMPLEX
            // unless this list holds at least one entry.
            get { return m_strlFolder; }
            set { m_strlFolder = value; }
        }

        /// <summary>
        /// Dictionary bestehend aus FeldName und Feldinhalt
        /// </summary>
        public Dictionary<string, string> DictionaryFieldValue
        {
            get { return m_dictFieldValue; }
            set { m_dictFieldValue = value; }
        }
        #endregion

        /// <summary>
        /// Used only by read to build the temporary object that the parse helpers fill; it has no
        /// path of its own.
        /// </summary>
        private Mac()
        {
            m_strMacFullPath = "";
            m_bOnlyMask = true;

            m_iFolderCount = 0;
            m_iFieldCount = 0;

            m_strlFolder = new List<string>();
            m_dictFieldValue = new Dictionary<string, string>();
        }

        /// <summary>
        /// erzeugt an Hand der angegebenen .mac-Datei das Mac-Objekt.
        /// </summary>
        /// <param name="strMacFullPath">vollständiger Pfad zur .mac-Datei</param>
        public Mac(string strMacFullPath)
        {
            // Only stores the path; the file is not touched until read or save is called.
            m_strMacFullPath = strMacFullPath;
            m_bOnlyMask = true;

            m_iFolderCount = 0;
            m_iFieldCount = 0;

            m_strlFolder = new List<string>();
            m_dictFieldValue = new Dictionary<string, string>();
        }

        /// <summary>
        /// Liest die angegebene .mac-Datei ein. 
        /// vorher muss dem Mac-Object der vll. .mac-Datei übergeben werden
        /// </summary>
        /// <returns>true - falls ok</returns>
        public bool read()
        {
            // wirf Exception, falls die .mac-Datei nicht lesbar ist:
            // System.IO.IOException, System.Security.SecurityException
            Mac neuMac = new Mac();

            // The whole file is decoded with the system's default code page, and any I/O or
            // security exception goes straight to the caller.
            string strMAC = File.ReadAllText(m_strMacFullPath, Encoding.Default);

            // The value must be uppercase letters followed by one or two whitespace characters,
            // e.g. "MODUS=KOMPLEX\r\n"; a MODUS line that ends the file without a line break is
            // not found.
            Regex findModusRegex = new Regex(@"MODUS[ ]*=[ ]*(?<modus>[A-Z]+)\s{1,2}");
            Match match = findModusRegex.Match(strMAC);

            if (findModusRegex.IsMatch(strMAC))
            {
                switch (match.Groups["modus"].Value.ToUpper())
                {
                    case "KOMPLEX":
                        neuMac.m_enumModus = MacModus.KOMPLEX;
                        Mac.parseKOMPLEX(strMAC, neuMac);
                        break;
                    case "MULTI":
                        neuMac.m_enumModus = MacModus.MULTI;
                        Mac.parseMULTI(strMAC, neuMac);
                        break;
                    case "SIMPLE":
                        neuMac.m_enumModus = MacModus.SIMPLE;
                        Mac.parseSIMPLE(strMAC, neuMac);
                        break;
                    case "UIDTHISMOD":
                        neuMac.m_enumModus = MacModus.UIDTHISMOD;
                        Mac.parseUIDTHISMOD(strMAC, neuMac);
                        break;
                    // VOLLTEXTMOD and any unknown value both end as NONE, so read returns false
                    // for them.
                    case "VOLLTEXTMOD":
                    default:
                        neuMac.m_enumModus = MacModus.NONE;
                        break;
                }
            }
            else
                neuMac.m_enumModus = MacModus.NONE;

            // At this point NONE means either no usable MODUS line or a KOMPLEX file missing a
            // required part.
            if (neuMac.m_enumModus != MacModus.NONE)
            {
                m_bOnlyMask = neuMac.m_bOnlyMask;
                // The collections are taken over by reference from the temporary object, so lists
                // or dictionaries a caller obtained earlier through the properties are no longer
                // the ones this object uses.
                m_dictFieldValue = neuMac.m_dictFieldValue;
                m_enumModus = neuMac.m_enumModus;
                m_iFieldCount = neuMac.m_iFieldCount;
                m_iFolderCount = neuMac.m_iFolderCount;
                m_strlFolder = neuMac.m_strlFolder;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the first run of non-whitespace after VOLLTEXTVALUE= under the key "Volltext"; a
        /// value containing spaces keeps only its first word.
        /// </summary>
        private static void parseVOLLTEXTMOD(string strMAC, Mac neuMac)
        {
            Regex findVOLLTEXTRegex = new Regex(@"VOLLTEXTVALUE[ ]*=[ ]*(?<VOLLTEXTVALUE>\S+)\s{1,2}");

            if (findVOLLTEXTRegex.IsMatch(strMAC))
            {
                Match match = findVOLLTEXTRegex.Match(strMAC);
                neuMac.m_dictFieldValue.Add("Volltext", match.Groups["VOLLTEXTVALUE"].Value.Trim());
            }


        }

        /// <summary>
        /// Stores the first run of non-whitespace after UIDTHIS= under the key "UID_THIS"; if the
        /// line is absent the dictionary stays empty.
        /// </summary>
        private static void parseUIDTHISMOD(string strMAC, Mac neuMac)
        {
            Regex findUIDTHIS = new Regex(@"UIDTHIS[ ]*=[ ]*(?<UIDTHIS>\S+)\s{1,2}");

            if (findUIDTHIS.IsMatch(strMAC))
            {
                Match match = findUIDTHIS.Match(strMAC);
                neuMac.m_dictFieldValue.Add("UID_THIS", match.Groups["UIDTHIS"].Value.Trim());
            }
        }

        /// <summary>
        /// Expects ONLYMASK, ANZ_ORDNER and ANZ_FELDER entries, numbered folder lines and a [SUCHE]
        /// section of name=value lines, checked in that order; the first missing part sets the mode
        /// to NONE and stops.
        /// </summary>
        private static void parseKOMPLEX(string strMAC, Mac neuMac)
        {
            Regex findOnlyMask = new Regex(@"ONLYMASK[ ]*=[ ]*(?<OnlyMask>[^\s]+)\s{1,2}");

            if (findOnlyMask.IsMatch(strMAC))
            {
                // Only the first character of the value counts, case-insensitively, so "Ja" or "j"
                // gives true and "Nein" gives false, while any other letter aborts the parse.
                switch (findOnlyMask.Match(strMAC).Groups["OnlyMask"].Value.ToUpper()[0])
                {
                    case 'J':
                        neuMac.m_bOnlyMask = true;
                        break;
                    case 'N':
                        neuMac.m_bOnlyMask = false;
                        break;
                    default:
                        // Assigning a new Mac only replaces the local parameter; the mode is reset
                        // first so that read discards whatever was parsed so far.
                        neuMac.m_enumModus = MacModus.NONE;
                        neuMac = new Mac();
                        return;
                }
            }
            else
            {
                neuMac.m_enumModus = MacModus.NONE;
                neuMac = new Mac();
                return;
            }

            // Both counts must be present; \d+ admits no sign, and Convert.ToInt32 throws
            // OverflowException for a number too large for an int.
            Regex findAnzFolderRegex = new Regex(@"ANZ_ORDNER[ ]*=[ ]*(?<countFolders>\d+)\s{1,2}");
            Regex findAnzFieldsRegex = new Regex(@"ANZ_FELDER[ ]*=[ ]*(?<countFields>\d+)\s{1,2}");

            if (findAnzFolderRegex.IsMatch(strMAC) && findAnzFieldsRegex.IsMatch(strMAC))
            {
                Match match = findAnzFolderRegex.Match(strMAC);
                neuMac.m_iFolderCount = Convert.ToInt32(match.Groups["countFolders"].Value);

                match = findAnzFieldsRegex.Match(strMAC);
                neuMac.m_iFieldCount = Convert.ToInt32(match.Groups["countFields"].Value);
            }
            else
            {
                neuMac.m_enumModus = MacModus.NONE;
                neuMac = new Mac();
                return;
            }

            // For ANZ_ORDNER=3 the keys 00000, 00001 and 00002 are looked up; a missing key aborts
            // the parse, and folder names may contain only letters, digits, underscores and
            // colons.
            for (int i = 0; i < neuMac.m_iFolderCount; i++)
            {
                Regex findFolderRegex = new Regex(i.ToString("00000") +
                    @"[ ]*=[ ]*(?<folder>[a-zA-Z0-9_:]+)\s{1,2}");

                if (findFolderRegex.IsMatch(strMAC))
                {
                    Match match = findFolderRegex.Match(strMAC);
                    neuMac.m_strlFolder.Add(match.Groups["folder"].Value);
                }
                else
                {
                    neuMac.m_enumModus = MacModus.NONE;
                    neuMac = new Mac();
                    return;
                }
            }

            // The text is cut at the literal marker [SUCHE]; with empty pieces removed, exactly
            // two pieces mean the marker occurs once with text on both sides.
            string[] arrSplitFiels = strMAC.Split(new string[] { "[SUCHE]" },
                StringSplitOptions.RemoveEmptyEntries);

            if (arrSplitFiels.Length == 2)
            {
                string strSearchFields = arrSplitFiels[1].Trim();
                // The name is everything before the first '=', and the value runs to the end of
                // the line; '.' also takes the \r of a CRLF line, which Trim then strips.
                // ANZ_FELDER is not compared with the number of lines found.
                Regex findSearchFields = new Regex(@"^(?<fieldName>[^=]+)[ ]*=[ ]*(?<fieldValue>.*)$",
                    RegexOptions.Multiline);

                if (findSearchFields.IsMatch(strSearchFields))
                {
                    MatchCollection matchCollection = findSearchFields.Matches(strSearchFields);
                    foreach (Match match in matchCollection)
                    {
                        neuMac.m_dictFieldValue.Add(match.Groups["fieldName"].Value.Trim(),
                            match.Groups["fieldValue"].Value.Trim());
                    }
                }
                else
                {
                    neuMac.m_enumModus = MacModus.NONE;
                    neuMac = new Mac();
                    return;
                }
            }
            else
            {
                neuMac.m_enumModus = MacModus.NONE;
                neuMac = new Mac();
                return;
            }
        }

        /// <summary>
        /// Reads N_FELDER=n and then up to n pairs of NAMEnn and SUCHEnn lines numbered from 01.
        /// </summary>
        private static void parseMULTI(string strMAC, Mac neuMac)
        {
            Regex findAnzFieldsRegex = new Regex(@"N_FELDER[ ]*=[ ]*(?<countFields>\d+)\s{1,2}");

            if (findAnzFieldsRegex.IsMatch(strMAC))
            {
                int iAnzFelder = Convert.ToInt32(findAnzFieldsRegex.Match(strMAC).Groups["countFields"].Value);

                // With N_FELDER=2 the loop looks for NAME01/SUCHE01 and then NAME02/SUCHE02; a
                // missing NAMEnn line is skipped without ending the loop.
                for (int i = 1; i <= iAnzFelder; i++)
                {
                    string strNAME = "NAME";
                    string strSUCHE = "SUCHE";

                    strNAME += i.ToString("00");
                    strSUCHE += i.ToString("00");

                    // The name must span at least two non-whitespace characters, with at most one
                    // run of spaces between them, so "NAME01=Kunde Nr" yields "Kunde Nr" while a
                    // one-character or three-word name does not match.
                    Regex findNAMEnSUCHERegex = new Regex(@"^" + strNAME +
                        @"[ ]*=[ ]*(?<serchKey>[^\s]+[ ]*[^\s]+)\s*$", RegexOptions.Multiline);

                    // The value may contain spaces and runs to the end of its line.
                    Regex findSUCHEnSUCHERegex = new Regex(@"^" + strSUCHE +
                        @"[ ]*=[ ]*(?<searchValue>[ \S]*)\s{0,1}$", RegexOptions.Multiline);

                    if (findNAMEnSUCHERegex.IsMatch(strMAC))
                    {
                        Match matchNAMEnSUCHE = findNAMEnSUCHERegex.Match(strMAC);
                        // When no SUCHEnn line exists this match fails, and the name is stored
                        // with no captured text as its value.
                        Match matchSUCHEnSUCHE = findSUCHEnSUCHERegex.Match(strMAC);

                        neuMac.m_dictFieldValue.Add(matchNAMEnSUCHE.Groups["serchKey"].Value.Trim(),
                            matchSUCHEnSUCHE.Groups["searchValue"].Value.Trim());
                    }
                }
            }
            else
            {
                neuMac = new Mac();
            }

        }

        /// <summary>
        /// Takes the first NAME= line as the key and the first SUCHE= line as its value; both may
        /// contain spaces.
        /// </summary>
        private static void parseSIMPLE(string strMAC, Mac neuMac)
        {
            Regex findNAMEinSUCHE = new Regex(@"^NAME[ ]*=[ ]*(?<serchKey>([^\s]|[ ])+)\s*$",
                RegexOptions.Multiline);

            Regex findSUCHEinSUCHE = new Regex(@"^SUCHE[ ]*=[ ]*(?<searchValue>([^\s]|[ ])*)\s{0,1}$",
                RegexOptions.Multiline);

            if (findNAMEinSUCHE.IsMatch(strMAC))
            {
                Match matchNAMEinSUCHE = findNAMEinSUCHE.Match(strMAC);
                Match matchSUCHEinSUCHE = findSUCHEinSUCHE.Match(strMAC);

                neuMac.m_dictFieldValue.Add(matchNAMEinSUCHE.Groups["serchKey"].Value.Trim(),
                    matchSUCHEinSUCHE.Groups["searchValue"].Value.Trim());
            }
            else
            {
                neuMac = new Mac();
            }
        }

        /// <summary>
        /// schreibt Member der Klasse in eine String
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            StringBuilder strOut = new StringBuilder();

            strOut.AppendLine("Datei:\n\t" + m_strMacFullPath);
            strOut.AppendLine("Modus:\n\t" + m_enumModus.ToString());
            strOut.AppendLine("OnlyMask:\n\t" + m_bOnlyMask.ToString());
            strOut.AppendLine("Folders:");

            foreach (string str in m_strlFolder)
            {
                strOut.AppendLine("\t" + str);
            }

            strOut.AppendLine("Fields and Values:");

            foreach (KeyValuePair<string, string> kvp in m_dictFieldValue)
            {
                strOut.AppendLine("\t" + kvp.Key + " : " + kvp.Value);
            }

            // Appends the base ToString, which for EventArgs yields the type name.
            return (strOut.ToString() + "\n\n" + base.ToString());
        }

        /// <summary>
        /// Schreibt die Member der Klasse in eine .mac-Datei.
        /// Bisher nur für KOMPLEX
        /// </summary>
        /// <returns>true - falls OK</returns>
        public bool save()
        {
            // Stays true for every mode that save does not write, so those return true even though
            // no file is produced.
            bool bRet = true;

            StringBuilder strOut = new StringBuilder();

            switch (EnumModus)
            {
                case MacModus.KOMPLEX:
                    // A KOMPLEX object without folders is not written and makes save return false.
                    if (m_strlFolder.Count != 0)
                    {
                        strOut.AppendLine("[INFO]");
                        char charOnlyMask = ' ';

                        if (m_bOnlyMask)
                            charOnlyMask = 'J';
                        else
                            charOnlyMask = 'N';

                        strOut.AppendLine("ONLYMASK=" + charOnlyMask.ToString());
                        strOut.AppendLine("MODUS=" + "KOMPLEX");
                        // The counts come from the actual collection sizes, which keeps them
                        // consistent with the lines written below when the file is read back.
                        strOut.AppendLine("ANZ_ORDNER=" + m_strlFolder.Count.ToString());
                        strOut.AppendLine("ANZ_FELDER=" + m_dictFieldValue.Count.ToString());

                        strOut.AppendLine("[ORDNER]");
                        int i = 0;
                        foreach (string str in m_strlFolder)
                        {
                            // Numbering starts at 00000 in list order, matching the keys
                            // parseKOMPLEX searches for.
                            strOut.AppendLine(i.ToString("00000") + "=" + str);
                            i++;
                        }

                        // With an empty dictionary this section stays empty, and read then rejects
                        // the file because the part after [SUCHE] holds no name=value line.
                        strOut.AppendLine("[SUCHE]");

                        foreach (KeyValuePair<string, string> kvp in m_dictFieldValue)
                        {
                            strOut.AppendLine(kvp.Key + "=" + kvp.Value);
                        }

                        try
                        {
                            // Any existing file at the path is overwritten; every exception,
                            // including an empty or invalid path, turns into a false return.
                            File.WriteAllText(m_strMacFullPath, strOut.ToString(),
                                Encoding.Default);
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                    else
                        bRet = false;
                    break;

                case MacModus.NONE:
                case MacModus.SIMPLE:
                case MacModus.MULTI:
                default:
                    break;
            }

            return bRet;
        }
    }
}
