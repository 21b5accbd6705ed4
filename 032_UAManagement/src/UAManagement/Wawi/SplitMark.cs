/*
 * Stores split marks in SYS_SPLIT_MARK, where SplitMarkInfo carries one row and the static
 * SplitMark methods insert, look up and delete rows over an ODBC connection the caller supplies.
 * The HIGHLIGHT_RECTS array lives in one column as XML text. SerializeHighlightRects writes it on
 * insert, and DeserializeHighlightRects reads it back inside SetSplitMarkInfoPropsFromReader.
 * Lookup goes by page and WK, while deletion goes by heft and WK.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Xml.Serialization;
using UAManagement.Serializer;
using System.Data.Common;
using System.Linq;
using UAManagement.Helpers;
using System.Drawing;

namespace UAManagement.Wawi
{
    public class SplitMarkInfo
    {
        public string UID_HEFT { get; set; }
        public string UID_PAGE { get; set; }
        public string UID_SPLIT { get; set; }
        public string UID_WK { get; set; }
        public DateTime TIME_STAMP { get; set; }
        public int STATE { get; set; }
        public RectangleF[] HIGHLIGHT_RECTS { get; set; }
        /// <summary>
        /// Maps to the ID_SPLIT_MARK column.
        /// </summary>
        public string UID { get; set; }
    }

    public class SplitMark
    {
        /// <summary>
        /// Inserts splitMark as a new row and lets exceptions reach the caller. An empty UID is
        /// replaced by a new GUID in 32-digit hex form and written back into splitMark, so the
        /// caller can read the new key afterwards.
        /// </summary>
        public static void Create(SplitMarkInfo splitMark, OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            if (string.IsNullOrEmpty(splitMark.UID))
            {
                splitMark.UID = Guid.NewGuid().ToString("N");
            }

            OdbcCommand cmd = new OdbcCommand("insert into SYS_SPLIT_MARK(ID_SPLIT_MARK,UID_HEFT,UID_SPLIT,UID_PAGE,UID_WK,TIME_STAMP,STATE,HIGHLIGHT_RECTS) VALUES(?,?,?,?,?,?,?,?)", conn);
            cmd.Parameters.AddWithValue("", splitMark.UID);
            cmd.Parameters.AddWithValue("", splitMark.UID_HEFT);
            // A null UID_SPLIT is stored as an empty string, while the other strings are passed
            // unchanged.
            cmd.Parameters.AddWithValue("", splitMark.UID_SPLIT ?? "");
            cmd.Parameters.AddWithValue("", splitMark.UID_PAGE);
            cmd.Parameters.AddWithValue("", splitMark.UID_WK);
            cmd.Parameters.AddWithValue("", splitMark.TIME_STAMP);
            cmd.Parameters.AddWithValue("", splitMark.STATE);            
            // A null or empty array is stored as an empty string, which reading treats as no
            // rectangles.
            cmd.Parameters.AddWithValue("", SerializeHighlightRects(splitMark.HIGHLIGHT_RECTS));                
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Splitmark aus DB lesen. Es wird der erste Treffer zurückgegeben.
        /// </summary>
        public static SplitMarkInfo GetBy(string sPageID, string sWK, OdbcConnection conn)
        {
            SplitMarkInfo splitInfo = null;
            if (conn.State != ConnectionState.Open) conn.Open();
            // The connection is opened before the try, so an open failure throws. A query or
            // mapping failure returns null, the same as finding no matching row.
            try
            {
                OdbcCommand cmd = new OdbcCommand("select * from SYS_SPLIT_MARK where UID_PAGE=? and UID_WK=?", conn);
                cmd.Parameters.AddWithValue("", sPageID);
                cmd.Parameters.AddWithValue("", sWK);
                using (OdbcDataReader odbcReader = cmd.ExecuteReader())
                {
                    if (odbcReader.Read())
                    {
                        splitInfo = new SplitMarkInfo();
                        SetSplitMarkInfoPropsFromReader(odbcReader, splitInfo);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return splitInfo;
        }

        /// <summary>
        /// Identifiziert über Heft und WK soll Datensatz gelöscht werden
        /// </summary>
        public static void Delete(string sHeftID, string sWK, OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // Deletes every row with this heft and WK, and finding no match is not an error.
            OdbcCommand cmd = new OdbcCommand("delete from SYS_SPLIT_MARK where UID_HEFT=? and UID_WK=?", conn);
            cmd.Parameters.AddWithValue("", sHeftID);
            cmd.Parameters.AddWithValue("", sWK);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads back XML written by SerializeHighlightRects, and malformed text yields null. value
        /// must not be null, because the StringReader is created outside the try.
        /// </summary>
        public static RectangleF[] DeserializeHighlightRects(string value)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(RectangleF[]));
            RectangleF[] result;
            using (System.IO.StringReader reader = new System.IO.StringReader(value))
            {
                try
                {
                    result = (RectangleF[])deserializer.Deserialize(reader);
                }
                catch
                {
                    return null;
                }

                return result;
            }
        }

        /// <summary>
        /// Serialisiert das angegebene Objekt. Ist es leer, wird ein leerer string zurückgegeben, sollte ein Fehler auftreten, null.
        /// </summary>
        public static string SerializeHighlightRects(RectangleF[] value)
        {
            if (value == null || value.Length == 0) return "";
            if (CXmlSerializer.Serialise(value, out string serializedObject))
            {
                return serializedObject;
            }

            return null;
        }

        /// <summary>
        /// Fills splitInfo from the current row. columnNamePraefix is put in front of every column
        /// name, so with the prefix "SM_" the ID is read from "SM_ID_SPLIT_MARK".
        /// </summary>
        public static void SetSplitMarkInfoPropsFromReader(OdbcDataReader odbcReader, SplitMarkInfo splitInfo, string columnNamePraefix = "")
        {
            splitInfo.UID = odbcReader[columnNamePraefix + "ID_SPLIT_MARK"].ToString();
            splitInfo.UID_HEFT = odbcReader[columnNamePraefix + "UID_HEFT"].ToString();
            splitInfo.UID_SPLIT = odbcReader[columnNamePraefix + "UID_SPLIT"].ToString();
            splitInfo.UID_PAGE = odbcReader[columnNamePraefix + "UID_PAGE"].ToString();
            splitInfo.UID_WK = odbcReader[columnNamePraefix + "UID_WK"].ToString();
            splitInfo.TIME_STAMP = CDbFunctions.ConvertDBValueSafe<DateTime>(odbcReader[columnNamePraefix + "TIME_STAMP"], DateTime.MinValue, true);
            splitInfo.STATE = CDbFunctions.ConvertDBValueSafe<int>(odbcReader[columnNamePraefix + "STATE"], 0, true);
            // A NULL column gives an empty string here, and an empty string leaves HIGHLIGHT_RECTS
            // as it was, which is null on a new SplitMarkInfo.
            string serializedHighlightString = odbcReader[columnNamePraefix + "HIGHLIGHT_RECTS"].ToString();
            if (!string.IsNullOrEmpty(serializedHighlightString))
            {
                splitInfo.HIGHLIGHT_RECTS = SplitMark.DeserializeHighlightRects(serializedHighlightString);
            }
        }
    }
}
