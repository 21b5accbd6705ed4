/*
 * Serializable data carrier for one ORDNER row: the three name parts, the numeric and text
 * columns, and optional fields. Ordner keeps the inherited Id as ANAME:RNAME:ONAME and Name as the
 * BESCHR description.
 */
using System;

namespace UAManagement.Archiv
{
    [Serializable]
    public class OrdnerInfo : CManageInfo, IXMLOrdnerInfo_V1
    {
        public string ONAME { get; set; }
        public string RNAME { get; set; }
        public string ANAME { get; set; }
        public int ANZFELDER { get; set; }
        public int FARBE { get; set; }
        public int ANZDOK { get; set; }
        public int GESP { get; set; }
        public string BITMAP { get; set; }
        public char REPL { get; set; }
        public string BENACHR { get; set; }
        public int AUTO_OCR { get; set; }

        public FeldInfo[] Felder { get; set; }
    }
}
