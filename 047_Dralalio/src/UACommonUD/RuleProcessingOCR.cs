/*
 * Pulls field values from an OCR page by rules. A rule's anchor text is searched for inside its
 * area of the page's OCR text file. Either that anchor hit alone counts as the match, or the text
 * in a rectangle placed relative to the anchor is read and converted according to the field type.
 * MatchRuleTypeToPage runs the mask's rules of one kind through MatchRuleToPage, which locates the
 * text and hands it to ExtractValue. ExtractValue sends the text on to the amount, numeric, date
 * or pattern helpers, where '#', '?' and the T/M/J date letters become regular expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Text;
using common_cs;
using UAManagement;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// The RuleProcessingOCR class can be used to get matches for regualar expressions in OCR texts.
    /// </summary>
	public class RuleProcessingOCR
	{
        /// <summary>
        /// Only read by ExtractDateValue, which passes it on when a date has to be parsed without a
        /// pattern.
        /// </summary>
        protected string _sDralalioSyncDir;

        public RuleProcessingOCR(string sDralalioSyncDir)
        {
            _sDralalioSyncDir = sDralalioSyncDir;
        }

		/// <summary>
		/// Sucht die passenden Regeln der eingegebenen Art
		/// </summary>
		/// <param name="ruleID">EnumRule</param>
		/// <param name="mask">Die Maske, deren Regeln verwendet werden</param>
		/// <param name="bFirstMatch">Nach dem ersten Treffer abbrechen</param>
		/// <param name="pi">Das Info-Objekt der zu durchsuchenden Seite</param>
		/// <returns>Liste der Treffer oder null, falls die Maske keine Regeln dieser Art hat</returns>
		public List<RuleMatchResult> MatchRuleTypeToPage(int ruleID, Mask mask, bool bFirstMatch, OCRPageRuleInfo pi)
		{
            // Stays null when the mask has no rules of this kind. It becomes an empty list when
            // there are rules but none of them matches.
            List<RuleMatchResult> m_arrRes = null;

 			List<RuleData> rules = mask.GetRules(ruleID);
			if(rules != null)
			{
                m_arrRes = new List<RuleMatchResult>();
                
				foreach (RuleData rule in rules)
				{
                    RuleMatchResult res = MatchRuleToPage(rule, pi);
                    if(res != null)
					{
                        m_arrRes.Add(res);

                        // With bFirstMatch set, the loop stops after the first rule that actually
                        // matched; rules that did not match do not end the loop.
                        if (bFirstMatch)
                            break;
					}
				}
			}
			return m_arrRes;
		}

        public RuleMatchResult MatchRuleToPage(RuleData rule, OCRPageRuleInfo page)
		{
            RuleMatchResult res = new RuleMatchResult();
            // The protected overload sets res to null through the ref parameter when nothing
            // matched, so the null check below is reached on every miss.
            MatchRuleToPage(rule, page, ref res);
            if (res != null)
                res.RuleID = rule.Id;

            return res;
        }

        /// <summary>
		/// Gibt true bei gelungenem Match zurück, sowie den gefundenen Wert über den entsprechenden Parameter. Falsch, falls kein match, sowohl im text (als auch in der position)
		/// </summary>
		/// <param name="rule">Eine Regel.</param>
		/// <param name="page">Das Seiteninfo-Objekt</param>
		/// <param name="matchRes">Das Ergebnis, null falls kein match</param>
		/// <returns>true bei gelungenem match, sonst false</returns>
		protected virtual bool MatchRuleToPage(RuleData rule, OCRPageRuleInfo page, ref RuleMatchResult matchRes)
		{
			bool bMatch = false;		

			// Rules where IsCompleteRule() does not return 1 never match and end up as null.
			if (rule.IsCompleteRule() == 1) //vollstndig
			{
				//anker in textbereich finden
				float x, y, w, h;

                // A return value of 1 means the anchor pattern was found inside the anchor area;
                // its bounds come back in x, y, w and h.
                if (CHelpers.GetRectangleFromText(rule.Anker.TextMuster, page.OcrTextFilePath, rule.Anker.Bereich.X, rule.Anker.Bereich.Y,
                    rule.Anker.Bereich.Width, rule.Anker.Bereich.Height, out x, out y, out w, out h, 0) == 1)
				{
                    matchRes.Region = new RectangleF(x, y, w, h);

                    // For this kind of field the located anchor is itself the result: Region is
                    // set and Text stays unset.
                    if (RuleData.IsMatchRule(rule.FeldArt))
                    {
                        bMatch = true;
                    }
                    else
                    {
                        //Position des vektors, hier nur X und Y interessant weil der Regionsbereich deshalb bereits ermittelt wurde
                        RectangleF r = new RectangleF(x + rule.Vector.X, y + rule.Vector.Y,
                            rule.Muster.Bereich.Width, rule.Muster.Bereich.Height);

                        // Any non-empty text counts as a match, even if ExtractValue later turns
                        // it into an empty string.
                        string strTextMatch = GetTextFromRectangle(page.OcrTextFilePath, r);

                        bMatch = !string.IsNullOrEmpty(strTextMatch);

                        if (bMatch)
                            matchRes.Text = ExtractValue(rule.FeldArt, strTextMatch, rule.Muster.TextMuster);
                    }
                }
            }

            // A miss is reported to the caller by replacing the caller's RuleMatchResult with
            // null, not only by returning false.
            if(!bMatch)
                matchRes = null;

            return matchRes != null;

		}

        private string GetTextFromRectangle(string sFullTextFile, RectangleF rect)
        {
            // The capacity and the size passed to the helper are both 254. Surrounding whitespace
            // is trimmed from whatever text comes back.
            StringBuilder text = new StringBuilder(254);

            CHelpers.GetTextFromRectangleEx(sFullTextFile, null, 1, rect.X, rect.Y,
                rect.Width, rect.Height, text, 254);

            string strText = text.ToString().Trim();
            
            return strText;
        }

        /// <summary>
        /// Extrahiert Typgerechte Werte.
        /// </summary>
        protected string ExtractValue(int iFieldType, string sValue, string sPattern)
        {
            string sExtract = string.Empty;
            if (!string.IsNullOrEmpty(sValue))
            {
                // Any exception raised during extraction is swallowed, and an empty string is
                // returned instead.
                try
                {
                    bool bDone = false;
                    switch(iFieldType)
                    {
                        case 3:
                        case 5:
                        case 24:
                        case 30:
                        case 31:
                            bDone = true;
                            // The amount path ignores sPattern entirely.
                            sExtract = ExtractBetragFields(sValue);
                            break;

                        case 8:
                        case 11:
                        case 12:
                        case 21:
                        case 23:
                        case 25:
                        case 34:
                            bDone = true;
                            sExtract = ExtractDateValue(sValue, sPattern);
                            break;
                    }

                    if(!bDone)
                    {
                        // Field types not handled by the first switch are mapped to an archive
                        // mask type, and that type selects the extraction.
                        UAManagement.Helpers.enumMaskenElemente arcType = RuleData.GetArcMaskType(iFieldType);
                        
                        switch (arcType)
                        { 
                            case UAManagement.Helpers.enumMaskenElemente.Num_Eur: 
                            case UAManagement.Helpers.enumMaskenElemente.Num_Währung:
                                {

                                    sValue = ExtractTextFromUAPattern(sValue, sPattern);
                                    // The pattern narrows the text first. The numeric check then
                                    // runs on the narrowed text, which is returned unchanged if it
                                    // is valid.
                                    sExtract = ExtractNumericFields(sValue);
                                }
                                break;
                            case UAManagement.Helpers.enumMaskenElemente.AlphaNum:
                                {
                                    sValue = ExtractTextFromUAPattern(sValue, sPattern);
                                    sExtract = sValue;
                                }
                                break;
                            case UAManagement.Helpers.enumMaskenElemente.KF_Datum:
                                sExtract = ExtractDateValue(sValue, sPattern);
                                break;
                            default:
                                {
                                    sValue = ExtractTextFromUAPattern(sValue, sPattern);
                                    // The lazy match stops at the first \r, \n or end of text, so
                                    // only the first line is kept. The line-break character it
                                    // stopped at is included in the value.
                                    sExtract = Regex.Match(sValue, @".*?(\r|\n|$)").Value;
                                }
                                break;
                        }
                    }

                }
                catch (Exception)
                {
                    sExtract = string.Empty;
                }
            }
            return sExtract;
        }

        public static string ExtractBetragFields(string sValue)
        {
            string sExtract = sValue;
            // Example: "1.234,56 -" becomes "1.234,56-". PreSign fails, Wert is "1.234,56" and
            // PostSign is "-", so the result is "-" followed by NormUmsatz("1.234,56").
            sExtract = sExtract.Replace(" ", "");

            // Only the first run of digits, commas and dots is taken. A minus sign directly before
            // or after that run marks the value as negative.
            Match vorzeichen = Regex.Match(sExtract, @"(?<PreSign>\-){0,1}(?<Wert>[0-9,.]{1,})(?<PostSign>\-){0,1}");

            if (vorzeichen.Success)
            {
                sExtract = "";
                if (vorzeichen.Groups["PreSign"].Success || vorzeichen.Groups["PostSign"].Success)
                    sExtract += "-";

                sExtract += CHelpers.NormUmsatz(vorzeichen.Groups["Wert"].Value);
                return sExtract;
            }
            else
                return string.Empty;
        }

        public static string ExtractNumericFields(string sValue)
        {
            string sExtract = sValue;
            // Example: "1.234,56" is stripped to "123456". That parses, so the original "1.234,56"
            // is returned. Text that will not parse, including digits beyond the long range, gives
            // an empty string.
            sExtract = sExtract.Replace(".", "");
            sExtract = sExtract.Replace(",", "");
            sExtract = sExtract.Replace(" ", "");
            
            long nTest;
            if (!long.TryParse(sExtract, out nTest))
                return string.Empty;
            else
                return sValue;
        }

        protected string ExtractDateValue(string sValue, string sUADatePattern)
        {
            string sExtract = string.Empty;
            // Without a pattern, the date is found and parsed by the helper using the sync
            // directory.
            if (string.IsNullOrEmpty(sUADatePattern))
            {
                DateTime dummy;
                if(CHelpers.TryExtractDate(sValue, out dummy, _sDralalioSyncDir))
                    sExtract = CHelpers.NormDate(dummy);
            }
            else
            {
                 //Rule verwenden
                string sPattern = sUADatePattern;

                // Longer tokens are replaced before shorter ones, so that "TT" becomes one
                // two-digit group and not two one-or-two-digit groups. The same holds for MM and
                // JJJJ.
                sPattern = sPattern.Replace("TT", "[0-9]{2,2}");
                sPattern = sPattern.Replace("T", "[0-9]{1,2}");

                sPattern = sPattern.Replace("MM", "[0-9]{2,2}");
                sPattern = sPattern.Replace("M", "[0-9]{1,2}");

                sPattern = sPattern.Replace("JJJJ", "[0-9]{4,4}");
                sPattern = sPattern.Replace("JJ", "[0-9]{2,2}");

                // Example: "TT.MM.JJJJ" becomes "[0-9]{2,2}.[0-9]{2,2}.[0-9]{4,4}", where '.'
                // matches any character. On "Datum 05.03.2021" this extracts "05.03.2021".
                string temp = ExtractTextFromUAPattern(sValue, sPattern);

                // "TT.MM.JJJJ" becomes the .NET format "dd.MM.yyyy". M is left as it is because
                // .NET already uses M for the month. A null provider means the current culture is
                // used.
                string format = sUADatePattern.Replace("T", "d");
                format = format.Replace("J", "y");

                DateTime d;
                if (DateTime.TryParseExact(temp, format, null, System.Globalization.DateTimeStyles.None, out d))
                    sExtract = CHelpers.NormDate(d);
            }
            return sExtract;
        }

        public static string ExtractTextFromUAPattern(string sText, string sUAPattern)
        {
            if (string.IsNullOrEmpty(sUAPattern)) //keine pattern rule nehmen wie sie kommt 
                return sText;
            else
            {
                string sRes = string.Empty;

                // '#' stands for one digit and '?' for any single character. Every other character
                // keeps its regular-expression meaning. Example: "##/####" on "Nr 12/3456" gives
                // "12/3456".
                sUAPattern = sUAPattern.Replace("#", "[0-9]");
                sUAPattern = sUAPattern.Replace("?", ".");

                Match matchValue = Regex.Match(sText, sUAPattern);
                if (matchValue.Success)
                {
                    sRes = matchValue.Value;
                }

                // When the pattern does not match, the result is an empty string, not the input.
                return sRes;
            }
        }

        public static bool MatchTextToUAPattern(string sText, string sUAPattern)
        {
            // A pattern with '#' or '?', or one with no regular-expression metacharacters, is
            // treated as fixed-width, so the text must have the same length. Example: "###" fails
            // at once on "12".
            if ((sUAPattern.Contains("?") ||
                 sUAPattern.Contains("#") || Regex.Escape(sUAPattern) == sUAPattern) &&
                 sUAPattern.Length != sText.Length)
                return false;

            string sExtract = ExtractTextFromUAPattern(sText, sUAPattern);
            // The text matches when the pattern finds a non-empty match anywhere in it. An empty
            // pattern returns the text itself, so the result is true for any non-empty text.
            return !string.IsNullOrEmpty(sExtract);
        }
        
    }
}
