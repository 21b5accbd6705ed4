/*
 * Serves stamp images, adding stamps stored as SVG in the SYS_STAMPS table (read over ODBC) to
 * those of the base provider. Such stamps are addressed by resource strings that start with
 * STAMP_PROVIDER_ROUTING_ID and hold fields joined by "_|_": routing id, signal, title, and
 * optionally the SVG content itself. GetUserStamps lists the base stamps plus one such string per
 * table row. GetStampImage sends these strings to GetStampVectorImageSource, which uses the
 * embedded SVG or loads it by title and fills its placeholders from document index data. Any
 * failure there yields an error SVG naming the stamp and the error.
 */
using Draw;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Xml;
using Dralalio.Context;
using UAManagement.Context;
using UAManagement.Helpers;
using UAManagement.Interfaces;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// This class is used for communication with the annotation editor. 
    /// Therewith the annotation editor is programming independent. If you use a new/own back end system
    /// the annotation editor interface is guaranteed. You have only to derive and implement a customized ExtCustomStempProvider.
    /// </summary>
    public class ExtCustomStempProvider : UAManagement.Interfaces.StandardStampProvider
    {
        /// <summary>
        /// Supplies the ODBC connection string and database type for both table queries.
        /// </summary>
        private CBaseSystemContext _sysCtx;
        /// <summary>
        /// Optional callback returning index values for a resource string; when present, they fill
        /// the placeholders of an SVG loaded from the database.
        /// </summary>
        private LoadDocIndexDelegate _LoadDocIndex;

        public ExtCustomStempProvider(string sStampPath, CBaseSystemContext sysCtx, LoadDocIndexDelegate LoadDocIndex) : base(sStampPath)
        {
            _sysCtx = sysCtx;
            _LoadDocIndex = LoadDocIndex;
        }

        /// <summary>
        /// Routed strings render their vector source. Because GetStampVectorImageSource sets src to
        /// the error SVG on failure, a broken stamp still shows an error image rather than null.
        /// </summary>
        public override Image GetStampImage(string ressourcContent)
        {
            if (IsStampVectorImageSource(ressourcContent))
            {
                IVectorSrcImage src;
                GetStampVectorImageSource(ressourcContent, out src);

                if (src == null)
                    return null;

                return src.RenderImage(null);

            }
            else
            {
                return base.GetStampImage(ressourcContent);
            }
        }

        /// <summary>
        /// Null or empty input short-circuits to "0,00". Other input is rewritten with a decimal
        /// comma and given ",00" when it has no comma, before the shared helper formats it.
        /// </summary>
        public static string NormUmsatz(string expr)
        {
            //0-> 0,00
            //0,123 -> 0,12
            //0,126 -> 0,13
            //100,12 -> 100,12
            //-100,12 -> -100,12
            //100 ->100,00
            //-100-> -100,00
            if (string.IsNullOrEmpty(expr))
                return "0,00";

            // The sign is captured before the helper call and put in front of its result.
            string signPrefix = "";
            if (!string.IsNullOrEmpty(expr) && expr[0] == '-')
                signPrefix = "-";

            // Treats a point as the decimal separator, so "100.5" reaches the helper as "100,5"
            // and "100" as "100,00".
            expr = expr.Replace('.', ',');
            if (!expr.Contains(','))
                expr += ",00";

            expr = signPrefix + common_cs.CHelpers.NormUmsatz(expr);
            return expr;
        }


        /// <summary>
        /// Prefix that marks a resource string as a database SVG stamp; IsStampVectorImageSource
        /// checks only for this prefix.
        /// </summary>
        public const string STAMP_PROVIDER_ROUTING_ID="[UA_DB_SVG]";
        /// <summary>
        /// Template used for any failure in GetStampVectorImageSource; the STEMP_NAME and FEHLER
        /// index placeholders are filled with the stamp title and an error code.
        /// </summary>
        static public string ERROR_SVG =
"\r\n<svg version=\"1.1\" xmlns=\"http://www.w3.org/2000/svg\" xmlns:tordalio=\"http://tordalio.com\" width=\"500\" height=\"400\" tordalio:signal=\"0\">\r\n" +
"<desc>Stempel</desc>\r\n" +
"<text style = \"fill:Red; font-family:Microsoft Sans Serif; font-size:24pt\" x=\"244\" y=\"159\" width=\"151.0885\" height=\"40.21874\" tordalio:index=\"STEMP_NAME\">[ STEMP_NAME ]</text>\r\n" +
"<text style = \"fill:Red; font-family:Microsoft Sans Serif; font-size:24pt\" x=\"17\" y=\"158\" width=\"256\" height=\"44\" >Stempelname:</text>\r\n" +
"<text style = \"fill:Red; font-family:Microsoft Sans Serif; font-weight:bold; font-size:48pt\" x=\"94\" y=\"97\" width=\"308.9583\" height=\"80.43748\" >FEHLER!</text>\r\n" +
"<text style = \"fill:Red; font-family:Microsoft Sans Serif; font-size:21.75pt\" x=\"19\" y=\"214\" width=\"132.2868\" height=\"43.98926\" >Details:</text>\r\n" +
"<text style = \"fill:Red; font-family:Microsoft Sans Serif; font-size:24pt\" x=\"19\" y=\"257\" width=\"110.5885\" height=\"40.21874\" tordalio:index=\"FEHLER\">[ FEHLER ]</text>\r\n" +
"<rect style = \"fill:none; stroke:Red; stroke-width:15\" x=\"4\" y=\"2\" width=\"495\" height=\"395\" />\r\n" +
"</svg>\r\n\r\n";

        /// <summary>
        /// Returns true with the parsed stamp, or false with src set to the rendered error
        /// template; exceptions do not leave this method.
        /// </summary>
        public override bool GetStampVectorImageSource(string ressourcContent, out IVectorSrcImage src)
        {
            string sampleRoutingName = "";
            string db_SVG_content = "";

            try
            {
                //[PROVIDER_ROUTER_ID]_|_[SIGNAL]_|_[STEMP_NAME]_|_[SVG_CONTENT]_|_[ADDITIONAL_INFO]

                //Prüfe ob im Ressurcen Schlüssel dieses Stempels vom Typ SVG-STEMP ist
                if (IsStampVectorImageSource(ressourcContent) == false)
                    throw new Exception("FORMAT NOT SUPPORTED");


                // The parsed signal is not used here; only the title and the optional fourth field
                // matter.
                if (!ParseDbSvgRessourceString(ressourcContent, out string sampleRoutingName_tmp, out int stampSignal, out string db_SVG_content_tmp))
                    throw new Exception("PARAM ERROR");

                // Copied before the database step so the error image can still show the title if a
                // later step throws; if parsing fails, the title stays empty.
                sampleRoutingName=sampleRoutingName_tmp;

                //Prüfe, ob SVG ist
                if (string.IsNullOrEmpty(db_SVG_content_tmp) || !db_SVG_content_tmp.StartsWith("<svg"))
                {
                    db_SVG_content = "";

                    using (OdbcConnection odbcCon = new OdbcConnection(_sysCtx.ConContext.ConnStrUD))
                    {
                        odbcCon.Open();
                        using (OdbcCommand sqlCommand = new OdbcCommand("select SVG from SYS_STAMPS where TITLE=?", odbcCon))
                        {
                            // ODBC binds parameters by position to the "?" marker, so the empty
                            // name does not matter.
                            sqlCommand.Parameters.AddWithValue("", sampleRoutingName);
                            db_SVG_content = sqlCommand.ExecuteScalar()?.ToString();
                        }
                    }

                    //Attachdaten - Einarbeiten
                    if (_LoadDocIndex != null)
                    {
                        // Placeholders are filled only for SVG loaded from the database, not for
                        // SVG embedded in the resource string.
                        Dictionary<string, string> attachedData = _LoadDocIndex(ressourcContent);
                        if(attachedData != null)
                        {
                            // Dates and amounts are normalized before insertion so they show in
                            // German format.
                            attachedData = FormatDatumValues(attachedData);
                            db_SVG_content = SvgHelper.BuildSvgWithFilledPlaceholders(db_SVG_content, attachedData);
                        }
                    }
                }
                else
                {
                    db_SVG_content = db_SVG_content_tmp;
                }

               

                // A null result is turned into an exception so the error template path handles it.
                src = SVGGdiPlusGraphic.BuildFromSVGContent(db_SVG_content);

                //only if parsing fail
                if (src == null)
                    throw new Exception("SVG-FORMAT-ERROR");

                return true;
            }
            catch (Exception e)
            {
                var dict = new Dictionary<string, string>();
                dict.Add("STEMP_NAME", sampleRoutingName);

                string errorCode = "";
                // XML parse errors report line and position; every other exception reports only
                // its type name, for example "OdbcException".
                if (e is XmlException)
                {
                    errorCode = "Svg-Parse-Error: ";
                    errorCode += "LN: " + (e as XmlException).LineNumber.ToString();
                    errorCode += " LP: " + (e as XmlException).LinePosition.ToString();
                }
                else
                {
                    errorCode = e.GetType().Name;
                }

                dict.Add("FEHLER", errorCode);

                
                db_SVG_content = SvgHelper.BuildSvgWithFilledPlaceholders(ERROR_SVG, dict);
                src = SVGGdiPlusGraphic.BuildFromSVGContent(db_SVG_content);

                return false;
            }
        }

        /// <summary>
        /// Returns a new dictionary and leaves the input unchanged. Keys are matched
        /// case-insensitively through ToUpper but keep their original spelling in the result.
        /// </summary>
        private Dictionary<string, string> FormatDatumValues(Dictionary<string, string> indexValues)
        {
            Dictionary<string, string> formatedValues = new Dictionary<string, string>();

            // Null or empty input yields an empty dictionary, never null.
            if (indexValues == null || indexValues.Count == 0)
                return formatedValues;

            foreach (var keyValP in indexValues)
            {
                switch (keyValP.Key.ToUpper())
                {
                    case "DATUM":
                    case "FÄLLIGKEIT":
                    case "EINGANGSDATUM":
                    case "LIEFDATUM":
                    case "EING.DATUM":
                    case "SK-FRIST":
                    case "BELEGDATUM":
                    case "SYS_DATUM_01":
                    case "SYS_DATUM_02":
                    case "SYS_DATUM_03":
                    case "SYS_DATUM_04":
                    case "SYS_DATUM_05":
                        {
                            // Date fields go through the shared German date helper.
                            formatedValues.Add(keyValP.Key, common_cs.CHelpers.TryParseAndNormDateToGerman(keyValP.Value));
                        }
                        break;
                    case "UMSATZ":
                    case "BRUTTO":
                    case "BETRAG":
                    case "NETTO":
                        {
                            // Amount fields get the comma-decimal form from NormUmsatz.
                            formatedValues.Add(keyValP.Key, NormUmsatz(keyValP.Value));
                        }
                        break;

                    default:
                        formatedValues.Add(keyValP.Key, keyValP.Value);
                        break;
                }
            }

            return formatedValues;
        }

        public override bool IsStampVectorImageSource(string ressourcContent)
        {
            return ressourcContent.StartsWith(STAMP_PROVIDER_ROUTING_ID);
        }

        /// <summary>
        /// Base stamps come first, and only when the base call reports no error. Database stamps
        /// follow in title order.
        /// </summary>
        public override UAManagement.StringArrayResult GetUserStamps()
        {
            var r = new List<string>();

            var sb = base.GetUserStamps();
            if (sb?.Error == null)
            {
                if(sb?.Result?.Length > 0)
                    r.AddRange(sb.Result);
            }

            string sqlStr = "";

            using (OdbcConnection odbcCon = new OdbcConnection(_sysCtx.ConContext.ConnStrUD))
            {
                odbcCon.Open();

                // The signal column is named SIGNAL for MsOleDB and STEMP_SIGNAL for every other
                // database type.
                string signalAttr = _sysCtx.ConContext.DbType == DBType.MsOleDB ? "SIGNAL" : "STEMP_SIGNAL";
                sqlStr = "SELECT TITLE, " + signalAttr + " FROM SYS_STAMPS order by TITLE asc";

                using (OdbcCommand command = new OdbcCommand(sqlStr, odbcCon))
                {
                    using (var rd = command.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            string title = rd["TITLE"].ToString();
                            int signal = CDbFunctions.ConvertDBValueSafe<int>(rd[signalAttr], 0, false);
                            // The listed strings carry no SVG content, so rendering one later
                            // triggers the lookup by title in GetStampVectorImageSource.
                            var str = BuildDbSvgRessourceString(title, signal);
                            r.Add(str);
                        }
                    }
                }
            }

            return new UAManagement.StringArrayResult(r.ToArray());
        }

        /// <summary>
        /// Example: title "Approved" with signal 3 gives "[UA_DB_SVG]_|_3_|_Approved". A null or
        /// empty additionInfo adds no fourth field.
        /// </summary>
        public static string BuildDbSvgRessourceString(string title, int signal, string additionInfo = null)
        {
            //[UA_DB_SVG]_|_[SIGNAL]_|_[STEMP_NAME]

            var contents = STAMP_PROVIDER_ROUTING_ID + "_|_" + signal + "_|_" + title;

            if (!string.IsNullOrEmpty(additionInfo))
                contents += "_|_" + additionInfo;

            return contents;
        }

        /// <summary>
        /// Returns the input unchanged if it does not parse or already carries this exact content;
        /// otherwise rebuilds it with svgContent as the fourth field.
        /// </summary>
        public static string AddSvgContentToRessourceString(string ressourceString, string svgContent)
        {
            string title;
            int signal;
            string oldSvgContent;

            if(ParseDbSvgRessourceString(ressourceString, out title, out signal, out oldSvgContent))
            {
                if(oldSvgContent != svgContent)
                    return BuildDbSvgRessourceString(title, signal, svgContent);
            }

            return ressourceString;
        }

        /// <summary>
        /// Outputs are reset first, so callers get null, 0 and null whenever it returns false.
        /// </summary>
        public static bool ParseDbSvgRessourceString(string ressourceString, out string title, out int signal, out string additionInfo)
        {
            additionInfo = null;
            title = null;
            signal = 0;

            var r = ressourceString.Split(new string[] { "_|_" }, StringSplitOptions.None);

            // The routing id can be any field, not only the first; title and signal are read from
            // the fields after it, and at least two must follow.
            int idx = Array.FindIndex(r, s => s == STAMP_PROVIDER_ROUTING_ID);
            if (idx >= 0 && idx + 2 < r.Length)
            {
                // A non-numeric signal leaves 0 and does not make parsing fail.
                int.TryParse(r[idx + 1], out int signalsd);
                string Title = r[idx + 2];
                string sen = null;
                // Only the field right after the title is kept as additionInfo; any further fields
                // are ignored.
                if (idx + 3 < r.Length)
                {
                    sen = r[idx + 3];
                    additionInfo = sen;
                }

                signal = signalsd;
                title = Title;

                return true;
            }

            return false;
        }
    }
}
