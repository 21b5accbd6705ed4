/*
 * Holds serializable data types for archive management: an input-mask info with a type code and a
 * field array, a tree item and a description list item that only store strings, and checkbox
 * settings. CheckBoxInfo converts between an object and the semicolon-separated string
 * "default;trueText;falseText", and GetFromInfoObject writes the format that GetFromInfoString
 * reads.
 */
using System;

namespace UAManagement.Archiv
{
    [Serializable]
    public class ErfMaskeInfo : CManageInfo
    {
        public int ART { get; set; }
        public FeldInfo[] Felder { get; set; }
    }

    [Serializable]
    public struct TreeItem : IXMLTreeItem_V1
    {
        public string NodeIndex
        {
            get => nodeIndex;
            set => nodeIndex = value;
        }

        public string Entry
        {
            get => entry;
            set => entry = value;
        }
        private string nodeIndex;
        private string entry;
    }
    [Serializable]
    public struct DescriptionListItem
    {
        public string ListValue { get => _LIValue; set => _LIValue = value; }
        public string LIValueDescription { get => _LIValueDescription; set => _LIValueDescription = value; }
        public string LIValueType { get => _LIValueType; set => _LIValueType = value; }

        private string _LIValue, _LIValueDescription, _LIValueType;

    }

    [Serializable]
    public class CheckBoxInfo
    {

        public bool Standard;
        public string VisibleText4True = "Ja";
        public string VisibleText4False = "Nein";

        /// <summary>
        /// Returns the default object (false, "Ja", "Nein") for null or empty input, or when fewer
        /// than three parts are found, and returns null when the first part is not a bool. For
        /// example, "True;;Aus" gives Standard true, true text "Ja" and false text "Aus".
        /// </summary>
        public static CheckBoxInfo GetFromInfoString(string sObject)
        {
            CheckBoxInfo cbi = new CheckBoxInfo();
            if (!string.IsNullOrEmpty(sObject))
            {
                try
                {
                    //Werte trennen!
                    string[] strTemp = sObject.Split(new[] { ';' }, 3, StringSplitOptions.None);
                    if (strTemp.Length == 3)
                    {
                        if (bool.TryParse(strTemp[0], out bool bResut))
                        {
                            cbi.Standard = bResut;
                        }
                        else
                        {
                            return null;
                        }

                        cbi.VisibleText4True = string.IsNullOrEmpty(strTemp[1]) ? "Ja" : strTemp[1];
                        cbi.VisibleText4False = string.IsNullOrEmpty(strTemp[2]) ? "Nein" : strTemp[2];

                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return cbi;
        }

        /// <summary>
        /// Fills empty texts with the defaults on the passed object itself before joining. A null
        /// object yields an empty string, which GetFromInfoString turns back into the defaults.
        /// </summary>
        public static string GetFromInfoObject(CheckBoxInfo cbi)
        {
            if (cbi != null)
            {
                //Sicherstellen, dass beide Texte ausgefüllt sind.
                if (string.IsNullOrEmpty(cbi.VisibleText4True))
                {
                    cbi.VisibleText4True = "Ja";
                }
                if (string.IsNullOrEmpty(cbi.VisibleText4False))
                {
                    cbi.VisibleText4False = "Nein";
                }
                // bool.ToString writes "True" or "False", which bool.TryParse reads back.
                return cbi.Standard.ToString() + ";" + cbi.VisibleText4True + ";" + cbi.VisibleText4False;
            }
            return "";
        }

    }
}
