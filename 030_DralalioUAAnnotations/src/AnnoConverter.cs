/*
 * Loads annotation objects from an XML annotation file into a list of UAAnnObject instances, and
 * can first call a native routine that takes a source and a target file name and then load the
 * target. Load reads the first Page/Block element and turns each child element into one object,
 * using its type name and the optional ANNENUM and NewVersion attributes. It then fills colours,
 * font, text, author, points and images from that element's children. Stamp images are matched by
 * the MD5 of their base64 text against a table of known hashes, and a second table, keyed by the
 * stamp type's integer value, maps the type to an EMF file. The stamp folder is read from an INI
 * file in the Windows directory, with RES\stamp under the application base as the fallback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using UAManagement.Interfaces;
using System.Drawing;


namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Holds the loaded objects in LeadObjsList. Each Load empties that list and refills it from
    /// one file, so objects from earlier loads are not kept.
    /// </summary>
    public class AnnoConverter
    {
        /// <summary>
        /// Backing field for LeadObjsList. The constructor assigns a new empty list, and Load
        /// clears and refills it.
        /// </summary>
        private List<UAAnnObject> leadObjs;
        /// <summary>
        /// Maps an MD5 hash, written as 16 upper-case hex pairs joined by hyphens exactly as
        /// BitConverter.ToString prints it, to the name of an ANNENUM member. Only getStampType
        /// reads it.
        /// </summary>
        private Dictionary<string, string> _ditStampMuster;
        /// <summary>
        /// Maps the integer value of an ANNENUM stamp type to an EMF file name inside the stamp
        /// folder. getEMFPath2Stemp only looks up values 3 through 28, which are exactly the keys
        /// added.
        /// </summary>
        private Dictionary<int, string> _dictStampPath;

        /// <summary>
        /// Native routine that takes a window handle, a source file name and a target file name.
        /// ConvertAndLoad hands the target name straight to Load, so this call must have written
        /// the XML there before Load opens it. No caller here checks the returned long.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        public static extern long KonvAnn2XML(IntPtr hWnd, string szFilenameVon, string szFilenameBis);

        /// <summary>
        /// used for conversion without Handle of Form
        /// </summary>
        /// <param name="szFilenameVon"></param>
        /// <param name="szFilenameBis"></param>
        /// <returns></returns>
        public static long KonvAnn2XML(string szFilenameVon, string szFilenameBis)
        {
            // Reading Handle on a new Control creates a hidden native window, which supplies a
            // handle when no form is at hand. The using block destroys that window once the call
            // returns.
            using (System.Windows.Forms.Control c = new System.Windows.Forms.Control())
            {
                // This resolves to the extern overload, whose first parameter is an IntPtr, so the
                // wrapper does not call itself.
                return KonvAnn2XML(c.Handle, szFilenameVon, szFilenameBis);
            }
        }

        /// <summary>
        /// Win32 INI reader used by getEMFPath2Stemp. It writes the value into retVal, or the def
        /// string when the section or key is absent.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section,
               string key, string def,
               StringBuilder retVal,
               int size,
               string filePath);

        /// <summary>
        /// Fills the stamp hash table and the stamp file table and starts with an empty object
        /// list, so LeadObjsList is not null right after construction.
        /// </summary>
        public AnnoConverter()
        {
            createComparisonDict();
            createEMFPathDict();
            LeadObjsList = new List<UAAnnObject>();
        }

        private void createEMFPathDict()
        {
            // Keys run without gaps from 3 to 28. For example, a stamp type whose integer value is
            // 8 maps to "entwurf.emf".
            _dictStampPath = new Dictionary<int, string>();

            _dictStampPath.Add(3, "genehmigt.emf"); //STAMP_APPROVED
            _dictStampPath.Add(4, "zugeordnet.emf"); //STAMP_ASSIGNED
            _dictStampPath.Add(5, "geprueft.emf"); //STAMP_CHECKED
            _dictStampPath.Add(6, "anwaltsgeheimnis.emf"); //STAMP_CLATPRV
            _dictStampPath.Add(7, "kopie.emf"); //STAMP_COPY
            _dictStampPath.Add(8, "entwurf.emf"); //STAMP_DRAFT
            _dictStampPath.Add(9, "verlaengert.emf"); //STAMP_EXTENDED
            _dictStampPath.Add(10, "fax.emf"); //STAMP_FAX
            _dictStampPath.Add(11, "gefaxt.emf"); //STAMP_FAXED
            _dictStampPath.Add(12, "wichtig.emf"); //STAMP_IMPORTANT
            _dictStampPath.Add(13, "rechnung.emf"); //STAMP_INVOICE
            _dictStampPath.Add(14, "notiz.emf"); //STAMP_NOTICE
            _dictStampPath.Add(15, "amtlich.emf"); //STAMP_OFFICIAL
            _dictStampPath.Add(16, "archiviert.emf"); //STAMP_ONFILE
            _dictStampPath.Add(17, "bezahlt.emf"); //STAMP_PAID
            _dictStampPath.Add(18, "uebermittelt.emf"); //STAMP_PASSED
            _dictStampPath.Add(19, "ausstehend.emf"); //STAMP_PENDING
            _dictStampPath.Add(20, "verarbeitet.emf"); //STAMP_PROCESSED
            _dictStampPath.Add(21, "erhalten.emf"); //STAMP_RECEIVED
            _dictStampPath.Add(22, "abgelehnt.emf"); //STAMP_REJECTED
            _dictStampPath.Add(23, "freigabe.emf"); //STAMP_RELEASE
            _dictStampPath.Add(24, "geschickt.emf"); //STAMP_SENT
            _dictStampPath.Add(25, "geliefert.emf"); //STAMP_SHIPPED
            _dictStampPath.Add(26, "einspruch.emf"); //STAMP_TOPSECRET
            _dictStampPath.Add(27, "dringend.emf"); //STAMP_URGENT
            _dictStampPath.Add(28, "ungueltig.emf"); //STAMP_VOID
        }

        /// <summary>
        /// creates a dictionary with md5 hashes from xml content
        /// </summary>
        private void createComparisonDict()
        {
            // Each value is the name of an ANNENUM member and is turned into the enum later by
            // Enum.Parse; the names ending in _DE are parsed the same way.
            _ditStampMuster = new Dictionary<string, string>();

            _ditStampMuster.Add("A7-15-A2-6A-CE-01-0B-66-5E-05-08-5C-9B-EB-38-C8","STAMP_APPROVED" );
            _ditStampMuster.Add("39-9C-4F-E4-11-03-D8-7C-98-BB-80-71-0D-77-5F-6B", "STAMP_APPROVED_DE");
            _ditStampMuster.Add("D0-83-D6-DD-60-B9-6D-D4-96-1C-03-FB-3E-76-F9-99","STAMP_ASSIGNED" );
            _ditStampMuster.Add("02-78-A7-C7-A2-38-A2-71-59-FF-10-06-04-1F-2C-53", "STAMP_ASSIGNED_DE");
            _ditStampMuster.Add("96-91-1C-FC-33-AD-5E-93-91-70-93-28-FF-CE-44-C7","STAMP_CHECKED" );
            _ditStampMuster.Add("DB-76-38-9A-54-6B-15-E6-89-FC-3F-A8-5E-80-84-EF", "STAMP_CHECKED_DE");
            _ditStampMuster.Add("5D-9B-B7-F3-F3-24-C7-5B-2D-DB-A0-A1-85-C5-C6-38","STAMP_CLATPRV" );
            _ditStampMuster.Add("B4-8B-1A-E1-34-63-2A-13-06-EC-CD-6A-C6-39-63-80", "STAMP_CLATPRV_DE");
            _ditStampMuster.Add("09-03-12-98-E1-43-C3-F7-D4-BB-48-93-01-FB-F1-F4","STAMP_COPY" );
            _ditStampMuster.Add("BD-23-D0-94-44-A9-0C-4A-D7-4A-53-1C-31-95-3D-09", "STAMP_COPY_DE");
            _ditStampMuster.Add("65-6D-EA-63-AB-46-C5-FF-9F-F4-9A-F5-F8-15-66-0C","STAMP_DRAFT" );
            _ditStampMuster.Add("AA-17-FE-05-33-04-F0-06-CE-01-21-B2-67-A0-73-DB", "STAMP_DRAFT_DE");
            _ditStampMuster.Add("C9-C3-1F-5F-A0-B0-98-1E-2E-AB-87-FC-82-8F-CF-5E","STAMP_EXTENDED" );
            _ditStampMuster.Add("41-AD-E9-E5-DE-38-3E-AE-EF-06-06-5F-AB-98-2C-95", "STAMP_EXTENDED_DE");
            _ditStampMuster.Add("1F-DB-D8-94-82-DD-D1-F7-E9-36-ED-1B-BE-9E-00-E4","STAMP_FAX" );
            _ditStampMuster.Add("72-80-9D-6E-C1-9F-73-1E-8F-D2-92-5C-A5-B8-33-A5", "STAMP_FAX_DE");
            _ditStampMuster.Add("78-64-85-ED-10-A0-6F-CC-65-DD-D9-66-E5-97-CE-F3","STAMP_FAXED" );
            _ditStampMuster.Add("7D-A4-7D-BE-5C-41-8B-32-EC-63-1E-89-7E-2E-45-3E", "STAMP_FAXED_DE");
            _ditStampMuster.Add("9E-DA-D0-3A-38-B3-2A-9D-A8-8E-42-5D-25-9E-2C-FD","STAMP_IMPORTANT" );
            _ditStampMuster.Add("94-FB-67-94-F7-85-C5-97-70-BC-07-8B-8B-73-2B-2A", "STAMP_IMPORTANT_DE");
            _ditStampMuster.Add("F7-16-5A-08-00-CC-03-4D-45-7F-FA-7F-E5-E9-9D-C6","STAMP_INVOICE" );
            _ditStampMuster.Add("86-EA-DB-97-14-97-F4-90-65-0A-CE-8B-8E-33-41-04", "STAMP_INVOICE_DE");
            _ditStampMuster.Add("93-CC-8C-CE-E4-B4-9C-FE-4E-43-B5-B7-20-8C-9A-18","STAMP_NOTICE" );
            _ditStampMuster.Add("95-F5-34-02-F8-3D-43-BE-39-12-0F-88-5C-A1-22-FD", "STAMP_NOTICE_DE");
            _ditStampMuster.Add("43-78-D3-37-B0-9D-A9-BF-67-68-FD-F1-C1-C9-98-3D","STAMP_OFFICIAL" );
            _ditStampMuster.Add("6C-68-C7-27-9F-11-A4-21-2F-AE-00-60-F7-D7-15-92", "STAMP_OFFICIAL_DE");
            _ditStampMuster.Add("02-11-EC-F2-43-3F-53-5A-5E-84-E2-95-05-39-D1-35","STAMP_ONFILE" );
            _ditStampMuster.Add("0F-F9-97-54-2C-76-DA-21-E9-26-37-25-7F-B4-12-DE", "STAMP_ONFILE_DE");
            _ditStampMuster.Add("9D-DB-5A-C5-06-14-C2-38-EA-6A-FB-AC-A9-95-27-7B","STAMP_PAID" );
            _ditStampMuster.Add("F7-BB-98-72-B4-4A-C0-CD-FF-97-DB-FD-56-E5-93-B7", "STAMP_PAID_DE");
            _ditStampMuster.Add("D3-FA-9F-6C-CB-A8-AC-87-10-B5-98-C1-24-4E-EE-15","STAMP_PASSED" );
            _ditStampMuster.Add("3D-41-AE-D6-52-A3-3E-E4-44-C7-87-B3-0A-42-4F-48", "STAMP_PASSED_DE");
            _ditStampMuster.Add("04-89-06-DE-A6-4C-1F-B4-9D-5B-F3-1F-85-45-65-82","STAMP_PENDING" );
            _ditStampMuster.Add("41-C9-81-08-2F-BF-D4-2F-5D-AB-D5-6D-E7-BA-81-B4", "STAMP_PENDING_DE");
            _ditStampMuster.Add("E9-63-A2-A6-64-8A-E0-AA-EC-1C-F4-55-8E-E4-CD-82","STAMP_PROCESSED" );
            _ditStampMuster.Add("DE-95-A8-D0-44-AA-9E-E1-7F-CA-57-3E-9B-98-68-E8", "STAMP_PROCESSED_DE");
            _ditStampMuster.Add("50-63-06-0B-45-74-FC-0C-90-56-9F-42-63-F2-1C-05","STAMP_RECEIVED" );
            _ditStampMuster.Add("C8-6A-1D-FF-0E-E3-D1-0A-22-81-BD-78-51-8A-4B-81", "STAMP_RECEIVED_DE");
            _ditStampMuster.Add("63-06-58-81-AF-42-6C-ED-F8-5F-32-C4-A3-BE-2E-E8","STAMP_REJECTED" );
            _ditStampMuster.Add("89-D4-DB-40-BD-27-45-62-22-5D-67-D5-EA-44-4F-3B", "STAMP_REJECTED_DE");
            _ditStampMuster.Add("22-86-29-B7-8B-3D-68-04-5A-B4-75-69-2C-B5-06-CD","STAMP_RELEASE" );
            _ditStampMuster.Add("AC-E2-A4-48-ED-EE-F8-9F-77-D4-A2-9F-D7-62-36-D5", "STAMP_RELEASE_DE");
            _ditStampMuster.Add("95-D3-59-14-F5-0F-0D-B8-7A-7F-4F-1D-D4-0C-A6-86","STAMP_SENT" );
            _ditStampMuster.Add("E2-6E-E4-67-2B-E1-DF-37-9C-03-D2-A7-95-67-4E-14", "STAMP_SENT_DE");
            _ditStampMuster.Add("20-C6-EE-14-5E-8A-2E-BB-72-50-E2-FE-2B-31-E7-CD","STAMP_SHIPPED" );
            _ditStampMuster.Add("75-0C-27-C4-40-0F-DA-FD-0B-42-F5-80-F2-F3-01-A1", "STAMP_SHIPPED_DE");
            _ditStampMuster.Add("80-D4-D1-8A-B5-2B-F7-4E-9E-7A-51-E9-DE-B2-A8-A8","STAMP_TOPSECRET" );
            _ditStampMuster.Add("4C-F1-7D-65-F7-B5-AB-7A-CD-1C-0F-80-50-16-79-8F", "STAMP_TOPSECRET_DE");
            _ditStampMuster.Add("6F-53-B3-E0-79-0D-C2-E3-66-23-9A-69-C0-2B-17-49","STAMP_URGENT" );
            _ditStampMuster.Add("06-D0-79-6B-8F-64-4B-AA-D8-16-1F-D9-09-06-06-DF", "STAMP_URGENT_DE");
            _ditStampMuster.Add("E0-E2-52-E9-EC-28-EE-9D-B2-60-C9-91-FC-82-CB-8D","STAMP_VOID" );
            _ditStampMuster.Add("23-04-90-1C-35-93-BF-77-82-5D-CD-68-CA-B2-C9-DA", "STAMP_VOID_DE");
        }

        /// <summary>
        /// Load calls Clear on whatever list is assigned here. A list handed in by a caller is
        /// therefore emptied and refilled in place, and assigning null makes the next Load throw.
        /// </summary>
        public List<UAAnnObject> LeadObjsList
        {
            get { return leadObjs; }
            set { leadObjs = value; }
        }

        public void DeleteSelectedFromViewer()
        { }

        public void Save(String strPath, SAVEFORMAT format)
        {
            switch (format)
            {
                case SAVEFORMAT.BIN: break;
                case SAVEFORMAT.XML: break;
                case SAVEFORMAT.WANG: break;
            }
        }

        /// <summary>
        /// The native result is ignored. If no file was written to anno2file, Load fails when it
        /// tries to open that file.
        /// </summary>
        public void ConvertAndLoad(System.IntPtr handle, String strAnnoFile, String anno2file)
        {
            KonvAnn2XML(handle, strAnnoFile, anno2file);
            Load(anno2file);
        }

        /// <summary>
        /// Parses the whole file with XmlDocument and rebuilds LeadObjsList from the first Block
        /// element. A missing file or malformed XML throws out of this method, and a malformed
        /// numeric or flag value in most child elements does too.
        /// </summary>
        public void Load(String strFilename)
        {
            ReadXMlWithXmlReader(strFilename);
            XmlDocument doc = new XmlDocument();
            // With no resolver set, external DTDs or entities referenced by the file are not
            // fetched.
            doc.XmlResolver = null;
            // Encoding.Default decodes the file with the system's default code page. The
            // StreamReader decodes before the XML parser sees the text, so an encoding declaration
            // inside the file does not change the decoding.
            using (StreamReader sr = new StreamReader(strFilename, Encoding.Default))
            {
                doc.Load(sr);
            }

           // The flag is declared outside the loop and is only reset inside the attribute handling
           // of the known types. An element without attributes, or one of unknown type, therefore
           // keeps the value left by the previous element.
           bool isNewVersionObject = false;
           // Starts as null so that the first pass adds nothing. Each object is added when the
           // next element begins, and the last one after the loop ends.
           var tmpObject = default(UAAnnObject);
           // The list is cleared before the Block lookup, so a file without that element leaves
           // LeadObjsList empty.
           LeadObjsList.Clear();

            // The absolute XPath selects only the first Block of the first Page. Elements in any
            // later Page or Block are not read.
            XmlNode tmpNode = doc.DocumentElement.SelectSingleNode("/LTANN/Page/Block");
            if (tmpNode != null)
            {
               
                // Each child node of Block becomes exactly one UAAnnObject, including nodes whose
                // type name is not recognised.
                foreach (XmlNode node in tmpNode)
                {
                    if (tmpObject != null)
                    {
                        LeadObjsList.Add(tmpObject);
                    }
                    tmpObject = new UAAnnObject();
                    // Every loaded object is marked Fixed.
                    tmpObject.Fixed = true;

                    // The type name is the text of the element's first child. An element with no
                    // child nodes makes FirstChild null, and Load throws here.
                    var strNodeType = node.FirstChild.InnerText.Trim();
                    switch (strNodeType)
                    {
                        // All six known cases follow the same pattern. First the generic type is
                        // set. Then, if the element has any attributes, ANNENUM replaces the type
                        // with the named member, and NewVersion "1" or "0" sets the flag. A
                        // missing ANNENUM attribute raises a caught exception, so the generic type
                        // stays and the flag becomes false. If ANNENUM is present but NewVersion
                        // is missing, the type is already replaced while the flag becomes false.
                        case "AnnObjectNote":
                            tmpObject.ObjectType = ANNENUM.NOTE_OBJECT;
                            if (node.Attributes.Count > 0)
                            {
                                try
                                {
                                    
                                    tmpObject.ObjectType = (ANNENUM) Enum.Parse(typeof(ANNENUM), node.Attributes["ANNENUM"].Value.ToString());
                                    isNewVersionObject = Convert.ToBoolean(Convert.ToInt16(node.Attributes["NewVersion"].Value));
                                }
                                catch (Exception e)
                                {
                                    isNewVersionObject = false;
                                }
                            }
                            break;
                        case "AnnObjectText":
                            tmpObject.ObjectType = ANNENUM.TEXT_OBJECT;
                            if (node.Attributes.Count > 0)
                            {
                                try
                                {
                                    tmpObject.ObjectType = (ANNENUM) Enum.Parse(typeof(ANNENUM), node.Attributes["ANNENUM"].Value.ToString());
                                    isNewVersionObject = Convert.ToBoolean(Convert.ToInt16(node.Attributes["NewVersion"].Value));

                                }
                                catch (Exception e)
                                {
                                    isNewVersionObject = false;
                                }
                            }
                            break;
                        // An ANNENUM attribute may replace STAMP_OBJECT with another member. In
                        // that case the hash match further down, which only runs for STAMP_OBJECT,
                        // is skipped for this element.
                        case "AnnObjectStamp":
                            tmpObject.ObjectType = ANNENUM.STAMP_OBJECT;
                            if (node.Attributes.Count > 0)
                            {
                                try
                                {
                                    tmpObject.ObjectType = (ANNENUM)Enum.Parse(typeof(ANNENUM), node.Attributes["ANNENUM"].Value.ToString());
                                    isNewVersionObject = Convert.ToBoolean(Convert.ToInt16(node.Attributes["NewVersion"].Value));

                                }
                                catch (Exception e)
                                {
                                    isNewVersionObject = false;
                                }
                            }
                            break;
                        case "AnnObjectHilite":
                            tmpObject.ObjectType = ANNENUM.HILITE_OBJECT;
                            if (node.Attributes.Count > 0)
                            {
                                try
                                {
                                    tmpObject.ObjectType = (ANNENUM)Enum.Parse(typeof(ANNENUM), node.Attributes["ANNENUM"].Value.ToString());
                                    isNewVersionObject = Convert.ToBoolean(Convert.ToInt16(node.Attributes["NewVersion"].Value));

                                }
                                catch (Exception e)
                                {
                                    isNewVersionObject = false;
                                }
                            }
                            break;
                        case "AnnObjectPushpin":
                            tmpObject.ObjectType = ANNENUM.PUSHPIN_OBJECT;
                            if (node.Attributes.Count > 0)
                            {
                                try
                                {
                                    tmpObject.ObjectType = (ANNENUM)Enum.Parse(typeof(ANNENUM), node.Attributes["ANNENUM"].Value.ToString());
                                    isNewVersionObject = Convert.ToBoolean(Convert.ToInt16(node.Attributes["NewVersion"].Value));

                                }
                                catch (Exception e)
                                {
                                    isNewVersionObject = false;
                                }
                            }
                            break;
                       
                        // For custom stamps, the image is taken from MetaBitmap only when
                        // NewVersion is set, and it is decoded with BitmapFromBase64.
                        case "AnnObjectCustomStamp":
                            tmpObject.ObjectType = ANNENUM.CUSTOM_STAMP;
                            if (node.Attributes.Count > 0)
                            {
                                try
                                {
                                    tmpObject.ObjectType = (ANNENUM)Enum.Parse(typeof(ANNENUM), node.Attributes["ANNENUM"].Value.ToString());
                                    isNewVersionObject = Convert.ToBoolean(Convert.ToInt16(node.Attributes["NewVersion"].Value));

                                }
                                catch (Exception e)
                                {
                                    isNewVersionObject = false;
                                }
                            }
                            break;
                        // For free-draw objects, the image check further down accepts every child,
                        // not only MetaBitmap.
                        case "AnnObjectFreeDraw":
                            tmpObject.ObjectType = ANNENUM.FREETHRO_OBJECT;
                            if (node.Attributes.Count > 0)
                            {
                                try
                                {
                                    tmpObject.ObjectType = (ANNENUM)Enum.Parse(typeof(ANNENUM), node.Attributes["ANNENUM"].Value.ToString());
                                    isNewVersionObject = Convert.ToBoolean(Convert.ToInt16(node.Attributes["NewVersion"].Value));

                                }
                                catch (Exception e)
                                {
                                    isNewVersionObject = false;
                                }
                            }
                            break;
                        // Unknown types read no attributes, so the version flag from the previous
                        // element stays in effect.
                        default:
                            tmpObject.ObjectType = ANNENUM.UNKNOWN_OBJECT;
                            break;
                    }


                    // Children are handled in document order. When two children set the same
                    // property, the later one wins; for example, a Pen/PenColor after ForeColor
                    // replaces the colour and its alpha.
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name.Equals("Visible"))
                        {
                            // "1" gives true and "0" gives false. Text that is not an integer
                            // throws out of Load, because this read has no try block.
                            tmpObject.Visible = Convert.ToBoolean(Convert.ToInt32(child.FirstChild.InnerText.Trim()));
                        }
                        if (child.Name.Equals("ItemID"))
                        {
                            tmpObject.GUID = child.FirstChild.InnerText.Trim();
                        }
                        if (child.Name.Equals("ForeColor"))
                        {
                            String forecolor = child.FirstChild.InnerText.ToString();
                            try
                            {
                                // Alpha defaults to fully opaque when the element has no Alpha
                                // attribute.
                                var alpha = 255;
                                XmlAttribute alphaAttr = child.Attributes["Alpha"];
                                if (alphaAttr != null)
                                {
                                    alpha = Convert.ToInt32(alphaAttr.Value);
                                }

                                Color tmpColor = GetSystemDrawingColorFromHexString(forecolor);
                                // FromArgb(alpha, color) keeps the RGB part and replaces the
                                // alpha. For example, text "FF0000" with Alpha="128" gives alpha
                                // 128 with blue 255. An alpha outside 0 to 255, or bad hex text,
                                // is caught and gives black.
                                tmpObject.PenColor = Color.FromArgb(alpha, tmpColor);
                            }
                            catch(Exception ex)
                            {
                                tmpObject.PenColor = Color.Black;
                            }
                        }
                        if (child.Name.Equals("BackColor"))
                        {
                            String bColor = child.FirstChild.InnerText.ToString();
                            try
                            {
                                var alpha = 255;
                                XmlAttribute alphaAttr = child.Attributes["Alpha"];
                                if (alphaAttr != null)
                                {
                                    alpha = Convert.ToInt32(alphaAttr.Value);
                                }

                                Color tmpColor = GetSystemDrawingColorFromHexString(bColor);
                                tmpObject.BackColor = Color.FromArgb(alpha, tmpColor);
                            }
                            catch(Exception ex)
                            {
                                // Same alpha handling as ForeColor, except that the fallback is
                                // white.
                                tmpObject.BackColor = Color.White;
                            }
                        }
                        if (child.Name.Equals("BorderStyle"))
                        {
                            // The integer is cast to BorderStyle without any range check.
                            tmpObject.BorderStyle = (BorderStyle) Convert.ToInt32(child.FirstChild.InnerText.Trim());
                        }
                        if (child.Name.Equals("BorderSize"))
                        {
                            tmpObject.BorderPanSize = Convert.ToInt32(child.FirstChild.InnerText.Trim());
                        }
                        if (child.Name.Equals("BorderPanColor"))
                        {
                            try
                            {
                                var alpha = 255;
                                XmlAttribute alphaAttr = child.Attributes["Alpha"];
                                if (alphaAttr != null)
                                {
                                    alpha = Convert.ToInt32(alphaAttr.Value);
                                }


                                Color tmpColor = GetSystemDrawingColorFromHexString(child.FirstChild.InnerText.ToString());
                                // On any failure the catch is empty, so BorderPanColor keeps its
                                // previous value.
                                tmpObject.BorderPanColor = Color.FromArgb(alpha, tmpColor);
                            }
                            catch(Exception ex){}
                        }
                        // This expects a Data element as the first child, and the base64 text as
                        // Data's first node. Value is null for element nodes, so only a text or
                        // CDATA node is decoded.
                        if (child.Name.Equals("BackupMetaBitmap"))
                        {
                            if (child.HasChildNodes && child.FirstChild.Name.Equals("Data"))
                            {
                                if (child.FirstChild.FirstChild != null)
                                {
                                    if (child.FirstChild.FirstChild.Value != null)
                                    {
                                        UAXMLPicture picture = new UAXMLPicture();
                                        tmpObject.Image = picture.ImageFromBase64(child.FirstChild.FirstChild.Value); }
                                }
                               
                            }
                        }
                        if (child.Name.Equals("Pen"))
                        {
                            foreach (XmlNode innerChild in child.ChildNodes)
                            {
                                if (innerChild.Name.Equals("PenColor"))
                                {
                                    String penColor = innerChild.InnerText.ToString();
                                    try
                                    {
                                        Color tmpColor = GetSystemDrawingColorFromHexString(penColor);
                                        // The colour comes from the hex string alone, so its alpha
                                        // is 255 and no Alpha attribute is read here.
                                        tmpObject.PenColor = tmpColor;
                                    }
                                    catch(Exception ex)
                                    {
                                        tmpObject.PenColor = Color.Black;
                                    }
                                }
                            }
                        }
                        // Size, Bold, Italic, UnderLine and StrikeThrough are all required
                        // attributes. A missing one makes Load throw, because this block has no
                        // try.
                        if (child.Name.Equals("Font"))
                        {
                            // A comma is swapped for a dot and the value is parsed with the
                            // invariant culture, so "12.5" and "12,5" both give 12.5.
                            Single size = Single.Parse(child.Attributes["Size"].Value.ToString().Replace(',','.'), System.Globalization.CultureInfo.InvariantCulture);
                            
                            // Sizes of elements without the version flag are divided. For example,
                            // Size="16" becomes about 12.
                            if (!isNewVersionObject)
                            {
                                size = size / 1.3333334f;
                            }


                            FontStyle style = FontStyle.Regular;
                            // Each flag attribute is an integer, and any non-zero value ORs in its
                            // style bit.
                            if (Convert.ToBoolean(Convert.ToInt32(child.Attributes["Bold"].Value.ToString())))
                            {
                                style |= FontStyle.Bold;
                            }

                            if (Convert.ToBoolean(Convert.ToInt32(child.Attributes["Italic"].Value.ToString())))
                            {
                                style |= FontStyle.Italic;
                            }

                            if (Convert.ToBoolean(Convert.ToInt32(child.Attributes["UnderLine"].Value.ToString())))
                            {
                                style |= FontStyle.Underline;
                            }

                            if (Convert.ToBoolean(Convert.ToInt32(child.Attributes["StrikeThrough"].Value.ToString())))
                            {
                                style |= FontStyle.Strikeout;
                            }

                            // The font family name is the text of the Font element's first child.
                            tmpObject.FontAppearance = new Font(child.FirstChild.InnerText.Trim(), size, style);
                        }
                        if (child.Name.Equals("TextOptions"))
                        {
                            foreach (XmlNode innerChild in child.ChildNodes)
                            {
                                if (innerChild.Name.Equals("Text"))
                                {
                                    // If TextOptions holds several Text children, the last one
                                    // sets Text.
                                    tmpObject.Text = innerChild.InnerText;
                                }
                            }
                        }
                        if (child.Name.Equals("Name"))
                        {
                            foreach (XmlNode innerChild in child.ChildNodes)
                            {
                                if (innerChild.Name.Equals("Text"))
                                {
                                    // The author comes from Name/Text, and ShowName is read as an
                                    // integer flag.
                                    tmpObject.Author = innerChild.InnerText;
                                }
                                else if (innerChild.Name.Equals("ShowName"))
                                {
                                    tmpObject.ShowName = Convert.ToBoolean(Convert.ToInt32(innerChild.InnerText));
                                }
                            }
                        }
                        // Points are appended in document order to the object's Points collection.
                        if (child.Name.Equals("Points"))
                        {
                            foreach (XmlNode innerChild in child.ChildNodes)
                            {
                                if (innerChild.Name.Equals("Point"))
                                {
                                    Point tmp;
                                    tmp = new Point();
                                    // Coordinates are rounded to whole numbers; for example,
                                    // "10.6" becomes 11 and "10,4" becomes 10.
                                    tmp.X = DoubleStringToInt(innerChild.Attributes["X"].Value);
                                    tmp.Y = DoubleStringToInt(innerChild.Attributes["Y"].Value);
                                    tmpObject.Points.Add(tmp);
                                }
                            }
                        }

                        // This is checked once per child element. For a version-flagged object
                        // whose type came from the ANNENUM attribute and is none of the six
                        // generic types, Text becomes the EMF path for that type's integer value.
                        if (isNewVersionObject && tmpObject.ObjectType != ANNENUM.NOTE_OBJECT && tmpObject.ObjectType != ANNENUM.PUSHPIN_OBJECT && tmpObject.ObjectType != ANNENUM.HILITE_OBJECT && tmpObject.ObjectType != ANNENUM.CUSTOM_STAMP && tmpObject.ObjectType != ANNENUM.STAMP_OBJECT && tmpObject.ObjectType != ANNENUM.TEXT_OBJECT)
                        {
                            tmpObject.Text = getEMFPath2Stemp(tmpObject.ObjectType);
                        }


                        // For free-draw objects this holds on every child, so any child whose
                        // first child is Data supplies an image, and the last such child wins.
                        // Free-draw images use ImageFromBase64 and custom stamps use
                        // BitmapFromBase64.
                        if ((isNewVersionObject && tmpObject.ObjectType == ANNENUM.CUSTOM_STAMP && child.Name.Equals("MetaBitmap")) || (tmpObject.ObjectType == ANNENUM.FREETHRO_OBJECT ))
                        {
                            if (child.HasChildNodes && child.FirstChild.Name.Equals("Data"))
                            {

                                if (child.FirstChild.FirstChild != null)
                                {
                                    if (child.FirstChild.FirstChild.Value != null)
                                    {
                                        UAXMLPicture picture = new UAXMLPicture();
                                        if (tmpObject.ObjectType == ANNENUM.FREETHRO_OBJECT)
                                        {
                                            tmpObject.Image = picture.ImageFromBase64(child.FirstChild.FirstChild.Value);
                                        }
                                        else
                                        {
                                            tmpObject.Image = picture.BitmapFromBase64(child.FirstChild.FirstChild.Value);
                                        }
                                    }

                                }

                            }
                        }

                        // Identifies a plain stamp by hashing its MetaBitmap text and looking the
                        // hash up in the comparison table.
                        if (tmpObject.ObjectType == ANNENUM.STAMP_OBJECT && child.Name.Equals("MetaBitmap"))
                        {
                            if (child.HasChildNodes && child.FirstChild.Name.Equals("Data"))
                            {
                                if (child.FirstChild.FirstChild != null)
                                {
                                    if (child.FirstChild.FirstChild.Value != null)
                                    {

                                        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                                        // The hash covers the ASCII bytes of the base64 text
                                        // itself, not the decoded image. Any change in line breaks
                                        // or spacing therefore gives a different hash, and the
                                        // type becomes UNKNOWN_OBJECT.
                                        var bytes = System.Text.Encoding.ASCII.GetBytes(child.FirstChild.FirstChild.Value);
                                        // BitConverter.ToString gives upper-case pairs joined by
                                        // hyphens, the same form as the keys in _ditStampMuster.
                                        String stampHash = BitConverter.ToString(md5.ComputeHash(bytes));
                                        // After this the type is no longer STAMP_OBJECT, so later
                                        // children of the same element are not hashed again.
                                        tmpObject.ObjectType = getStampType(stampHash);
                                        // If the resolved type's integer value is not between 3
                                        // and 28, no file name is looked up and the path names
                                        // only the stamp folder.
                                        tmpObject.Text = getEMFPath2Stemp(tmpObject.ObjectType);
                                    }

                                }

                            }
                        }
                    }
                }
                // Adds the object built from the last element, which the loop itself never adds.
                if (tmpObject != null)
                {
                    LeadObjsList.Add(tmpObject);
                }
            }
        }

        private void ReadXMlWithXmlReader(String strFilename)
        {
        }


        /// <summary>
        /// Get Color from a hex string
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public Color GetSystemDrawingColorFromHexString(String hexString)
        {
            // Prepend leading zeros if necessary
            String hstring = hexString.Replace("x", "");
            // Strips every 'x' and left-pads the text to six digits; for example, "xFF" becomes
            // "0000FF". For text longer than six characters, only the first six are read.
            while (hstring.Length < 6)
            {
                hstring = "0" + hstring;
            }

            // Read color from hex string
            // Hex string is assumed to be BBGGRR format.
            int red = int.Parse(hstring.Substring(0, 2),
                    System.Globalization.NumberStyles.HexNumber);

            // The middle pair is the green component in either byte order.
            int green = int.Parse(hstring.Substring(2, 2),
                    System.Globalization.NumberStyles.HexNumber);

            // Hex parsing accepts upper- and lower-case digits. A non-hex digit throws
            // FormatException, which the callers in Load catch.
            int blue = int.Parse(hstring.Substring(4, 2),
                    System.Globalization.NumberStyles.HexNumber);

            // The three-argument FromArgb takes red, green, blue in that order with alpha 255. The
            // last pair therefore becomes red and the first pair blue: "0000FF" gives pure red and
            // "FF0000" gives pure blue.
            return Color.FromArgb(blue, green, red);
        }

        /// <summary>
        /// translates the enum id of a stamp to a path to an image
        /// </summary>
        /// <param name="enStemp"></param>
        /// <returns></returns>
        public String getEMFPath2Stemp(ANNENUM enStemp)
        {
            String windir = Environment.GetEnvironmentVariable("windir");
            String disini = String.Format(@"{0}\unides.ini", windir);
            String retPath = "";
            String stampPfadRess = "";

            // When the INI file is absent, stampPfadRess stays empty and the fallback below
            // decides the path.
            if (File.Exists(disini))
            {
                StringBuilder val = new StringBuilder(256);
                // The third argument is the default program path used when the INSTALL section or
                // PROGRAMPATH key is missing. The buffer holds up to 256 characters.
                GetPrivateProfileString("INSTALL", "PROGRAMPATH", @"C:\Programme\TORDALIO\Dralalio", val, 256, disini);
                String datastampPath = String.Format(@"{0}\Bin\RES\stamp", val.ToString());
                int intStemp = (int)enStemp;
                String retName = "";
                // Only values 3 to 28 have a file name; any other type keeps retName empty.
                if (intStemp > 2 && intStemp < 29)
                {
                    // Every integer from 3 to 28 is a key, so the lookup always succeeds inside
                    // this range.
                    _dictStampPath.TryGetValue(intStemp, out retName);


                }
                // With a program path P and a type value of 8, this gives
                // "P\Bin\RES\stamp\entwurf.emf". For an out-of-range value, the path ends in a
                // backslash after the folder.
                retPath = String.Format(@"{0}\{1}", datastampPath, retName);
                // The configured folder is remembered so that the next check can test whether it
                // exists and holds files.
                stampPfadRess = datastampPath;
            }
            // If the configured stamp folder is missing or empty, the folder next to the
            // program (its application base, also when a host runs the library) is used instead.
            if (String.IsNullOrWhiteSpace(stampPfadRess) || !Directory.Exists(stampPfadRess) || Directory.GetFiles(stampPfadRess).Length == 0)
            {
                // The fallback folder is RES\stamp under the application base directory, and it
                // replaces the configured path entirely.
                var stampPathInRess = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RES", "stamp");
                int intStemp = (int)enStemp;
                String retName = "";
                if (intStemp > 2 && intStemp < 29)
                {
                    _dictStampPath.TryGetValue(intStemp, out retName);
                }
                // For an out-of-range type, retName is empty and Path.Combine returns just the
                // folder.
                retPath = Path.Combine(stampPathInRess, retName);
            }
            // The returned path is not checked for the file's existence; only the folder is
            // checked, and only on the configured route.
            return retPath;
        }


        /// <summary>
        /// Splits a string representing a double value at the decimal dot and returns the int value rounded
        /// only for streams from LEAD control
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public int DoubleStringToInt(String strValue)
        {
            // The parse uses the invariant culture, in the same way as the font size parse;
            // ties are rounded to even, so 2.5 becomes 2 and 3.5 becomes 4.
            return Convert.ToInt32(Math.Round(Double.Parse(strValue.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture), 0));
        }


        /// <summary>
        /// Turns a hyphenated MD5 string into an ANNENUM value through _ditStampMuster, or returns
        /// UNKNOWN_OBJECT when no match is found.
        /// </summary>
        private ANNENUM getStampType(String strStampMusterHash)
        {

            String strStamp = "";
            ANNENUM enStampType = ANNENUM.UNKNOWN_OBJECT;
            // Holds whether the hash was found in the table.
            bool bankommtrausunderklaerlich = true;
            try
            {
                // A null hash makes TryGetValue throw ArgumentNullException, which is caught below
                // and counts as not found.
                bankommtrausunderklaerlich = _ditStampMuster.TryGetValue(strStampMusterHash, out strStamp);
            
            }
            catch (Exception e)
            {
                bankommtrausunderklaerlich = false;
            }

            // The single & evaluates both sides. An empty hash or a missing table entry leaves the
            // result as UNKNOWN_OBJECT.
            if (!String.IsNullOrEmpty(strStampMusterHash) & bankommtrausunderklaerlich)
            {
                try
                {
                    // Enum.Parse is case-sensitive here. If ANNENUM has no member with the stored
                    // name, the ArgumentException is caught and UNKNOWN_OBJECT is returned.
                    enStampType = (ANNENUM) Enum.Parse(typeof (ANNENUM), strStamp);
                }
                catch (ArgumentException ex)
                {
                }
            }
            return enStampType;
        }
    }


}
