using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Serialization;


namespace UAManagement.Serializer
{
    public static class CXmlSerializer
    {
        #region Private DATEN

        private static string _sLastError = "";
        #endregion

        #region Statische Methoden


        /// <summary>
        /// Deserialisiert eine XML-Datei (welche sich in der Datei sXMLFile befindet) auf ein Objekt vom Typ T
        /// </summary>
        /// <typeparam name="T">Objekttyp, auf welches XML-Datei deserialisiert werden soll. Typ muß mit diesem ersetzt werden</typeparam>
        /// <param name="sXMLFile">Die zu lesende XML-Datei</param>
        /// <returns>Rückgabe desserialisiertes Objekt vom Typ T</returns>
        public static T Deserialize<T>(string sXMLFile)
        {
            System.Xml.Serialization.XmlSerializer xml = System.Xml.Serialization.XmlSerializer.FromTypes(new Type[] { typeof(T) })[0];
            using (StreamReader streamReader = new StreamReader(sXMLFile, Encoding.Default))
            {
                try
                {
                    return (T)xml.Deserialize(streamReader);
                }
                catch (System.InvalidCastException exc)
                {
                    throw;
                }
            }
        }

        public static bool Serialise<T>(T obj, out string sObjectAsString)
        {
            sObjectAsString = "";

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                StringBuilder sb = new StringBuilder();
                StringWriter stream = new StringWriter(sb);
                serializer.Serialize(stream, obj);
                stream.Close();

                sObjectAsString = sb.ToString();
            }
            catch (Exception ex)
            {
                _sLastError = ex.ToString();
                return false;
            }

            return true;

        }



        public static T Deserialize<T>(string sXMLFile, Encoding encoding)
        {
            XmlSerializer xml = new XmlSerializer(typeof(T));

            using (FileStream fs = new FileStream(sXMLFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader streamReader = new StreamReader(fs, encoding))
                {
                    try
                    {
                        return (T)xml.Deserialize(streamReader);
                    }
                    catch (System.InvalidCastException exc)
                    {
                        throw;
                    }

                }
            }
        }


        public static bool Serialise<T>(T obj, out string sObjectAsString, Encoding encoding)
        {
            sObjectAsString = "";

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                StringBuilder sb = new StringBuilder();
                ExtentedStringWriter stream = new ExtentedStringWriter(sb, encoding);
                serializer.Serialize(stream, obj);
                stream.Close();

                sObjectAsString = sb.ToString();
            }
            catch (Exception ex)
            {
                _sLastError = ex.ToString();
                return false;
            }

            return true;

        }

        /// <summary>
        /// Deserialisiert einen string, der das Objekt im XML-Format hält
        /// </summary>
        /// <typeparam name="T">Objekttyp, auf welches die XML-Daten deserialisiert werden sollen</typeparam>
        /// <param name="sXML_data">Die zu lesenden XML-Daten</param>
        /// <returns>Rückgabe desserialisiertes Objekt vom Typ T</returns>
        public static T DeserializeFromString<T>(string sXML_data)
        {
            XmlSerializer xml = new XmlSerializer(typeof(T));
            using (TextReader sr = new StringReader(sXML_data))
            {
                try
                {
                    return (T)xml.Deserialize(sr);
                }
                catch (System.InvalidCastException exc)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Erzeugt einen string in binärem format (Base64) und gibt diesen dann zurück
        /// </summary>
        /// <typeparam name="T">Objekttyp des zu serialisierenden Objekts</typeparam>
        /// <param name="obj">Das zu serialisierende Objekt</param>
        /// <param name="sObjectAsString">Das serialisierte Objekt als Base64-String</param>
        /// <returns>true bei Erfolg, sonst false</returns>
        public static bool SerialiseBinary<T>(T obj, out string sObjectAsString)
        {
            sObjectAsString = "";
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    binaryFormatter.Serialize(memoryStream, obj);
                    memoryStream.Flush();
                    memoryStream.Position = 0;
                    sObjectAsString = Convert.ToBase64String(memoryStream.ToArray());
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Serialisiert das Objekt als binäres Format in eine Datei
        /// </summary>
        /// <typeparam name="T">Objekttyp des zu serialisierenden Objekts</typeparam>
        /// <param name="obj">Das zu serialisierende Objekt</param>
        /// <param name="sFile">Die zu schreibende Datei</param>
        public static void SerializeBinary<T>(T obj, string sFile)
        {
            FileStream stream = new FileStream(sFile, FileMode.Create);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(stream, obj);
            }
            catch (SerializationException ex)
            {
                throw;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Deserialisiert ein Objekt aus einer Datei im binären Format
        /// </summary>
        /// <typeparam name="T">Objekttyp, auf welches die Datei deserialisiert werden soll</typeparam>
        /// <param name="sFile">Die zu lesende Datei</param>
        /// <returns>Rückgabe desserialisiertes Objekt vom Typ T</returns>
        private static T DeserializeBinary<T>(string sFile)
        {
            FileStream stream = new FileStream(sFile, FileMode.Open);
            try
            {
                BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                T obj = (T)bf.Deserialize(stream);
                return obj;
            }
            catch (SerializationException ex)
            {
                throw;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Dekodiert asl Binear übergebenen String-Wert als Objekt
        /// </summary>
        /// <typeparam name="T">Objekttyp, auf welches der String-Wert deserialisiert werden soll</typeparam>
        /// <param name="sXMLFile">Der Base64-kodierte String-Wert</param>
        /// <returns>Rückgabe desserialisiertes Objekt vom Typ T</returns>
        public static T DeserializeFromStringBinary<T>(string sXMLFile)
        {
            using (MemoryStream stm = new MemoryStream(Convert.FromBase64String(sXMLFile)))
            {
                BinaryFormatter binForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                stm.Seek(0, System.IO.SeekOrigin.Begin);
                return (T)binForm.Deserialize(stm);
            }
        }


        /// <summary>
        /// Deserialisiert einen XML-String (welcher sich in sXMLFile befindet) mit der angegebenen Kodierung auf ein Objekt vom Typ T
        /// </summary>
        /// <typeparam name="T">Objekttyp, auf welches die XML-Daten deserialisiert werden sollen</typeparam>
        /// <param name="sXMLFile">Die zu lesenden XML-Daten</param>
        /// <param name="encoding">Die Kodierung der XML-Daten</param>
        /// <returns>Rückgabe desserialisiertes Objekt vom Typ T</returns>
        public static T DeserializeFromString<T>(string sXMLFile, Encoding encoding)
        {
            XmlSerializer xml = new XmlSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream(encoding.GetBytes(sXMLFile)))
            {
                using (StreamReader streamReader = new StreamReader(stream, encoding))
                {
                    try
                    {
                        return (T)xml.Deserialize(streamReader);
                    }
                    catch (System.InvalidCastException exc)
                    {
                        throw;
                    }

                }
            }
        }
        #endregion
        #region Public Properties


        /// <summary>
        /// Liefert den letzten aufgetretenen Fehler
        /// </summary>
        public static string LastError
        {
            get { return _sLastError; }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Serialisiert das übergebene Objekt vom Typ T in die XML-Datei mit der Bezeichnung in sXMLFile
        /// Die XML-Datei wird neu angelegt und nicht ergänzt
        /// </summary>
        /// <typeparam name="T">Objekttyp des zu serialisierenden Objekts</typeparam>
        /// <param name="sXMLFile">Die zu schreibende XML-Datei</param>
        /// <returns>true bei Erfolg, sonst false</returns>
        public static bool Serialize<T>(T obj, string sXMLFile)
        {
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = System.Xml.Serialization.XmlSerializer.FromTypes(
                                                                                        new Type[] { typeof(T) })[0];
                StreamWriter sw = new StreamWriter(sXMLFile, false, Encoding.Default);
                serializer.Serialize(sw, obj);
                sw.Close();
            }
            catch (Exception ex)
            {
                _sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serialisiert das übergebene Objekt vom Typ T in die XML-Datei mit der Bezeichnung in sXMLFile
        /// Die XML-Datei wird neu angelegt und nicht ergänzt
        /// </summary>
        /// <typeparam name="T">Objekttyp des zu serialisierenden Objekts</typeparam>
        /// <param name="sXMLFile">Die zu schreibende XML-Datei</param>
        /// <returns>true bei Erfolg, sonst false</returns>
        public static bool Serialize<T>(T obj, string sXMLFile, Encoding xmlEncoding)
        {
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = System.Xml.Serialization.XmlSerializer.FromTypes(
                                                                                        new Type[] { typeof(T) })[0];
                StreamWriter sw = new StreamWriter(sXMLFile, false, xmlEncoding);
                serializer.Serialize(sw, obj);
                sw.Close();
            }
            catch (Exception ex)
            {
                _sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serialisiert das übergebene Objekt vom Typ T in die XML-Datei mit der Bezeichnung in sXMLFile
        /// Liefert beim Deserialisieren der Datei wieder ein XML-korrektes TypMapping, anders als bei Serialize.
        /// Die XML-Datei wird neu angelegt und nicht ergänzt
        /// </summary>
        /// <typeparam name="T">Objekttyp des zu serialisierenden Objekts</typeparam>
        /// <param name="sXMLFile">Die zu schreibende XML-Datei</param>
        /// <returns>true bei Erfolg, sonst false</returns>
        public static bool SerializeWithTypeMapping<T>(T obj, string sXMLFile)
        {
            try
            {
                XmlTypeMapping typMapNr = new SoapReflectionImporter().ImportTypeMapping(typeof(T));
                XmlSerializer serializer = new XmlSerializer(typMapNr);
                XmlTextWriter writer = new XmlTextWriter(sXMLFile, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("Object");
                serializer.Serialize(writer, obj);
                writer.Close();
            }
            catch (Exception ex)
            {
                _sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deserialisiert eine XML-Datei (welche sich in der Datei sXMLFile befindet) auf ein Objekt vom Typ T
        /// Liefert beim Deserialisieren der Datei wieder ein XML-korrektes TypMapping, anders als bei Serialize.
        /// </summary>
        /// <typeparam name="T">Objekttyp, auf welches XML-Datei deserialisiert werden soll. Typ muß mit diesem ersetzt werden</typeparam>
        /// <param name="sXMLFile">Die zu lesende XML-Datei</param>
        /// <returns>Rückgabe desserialisiertes Objekt vom Typ T</returns>
        public static T DeserializeWithTypeMapping<T>(string sXMLFile)
        {
            XmlTypeMapping typMapNr = new SoapReflectionImporter().ImportTypeMapping(typeof(T));
            XmlSerializer serializer = new XmlSerializer(typMapNr);

            if (!File.Exists(sXMLFile))
            {
                throw new FileNotFoundException(string.Format("Die angegebene Datei {0} existiert nicht.", sXMLFile));
            }

            XmlTextReader reader = new XmlTextReader(sXMLFile);
            reader.XmlResolver = null;
            reader.DtdProcessing = DtdProcessing.Prohibit;
            try
            {
                try
                {
                    reader.ReadStartElement("Object");
                }
                catch (XmlException ex)
                {
                    throw;
                }
                T obj = (T)serializer.Deserialize(reader);
                reader.ReadEndElement();
                return obj;
            }
            catch (System.InvalidCastException exc)
            {
                throw;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Deserialisiert einen XML-String (welcher sich in sXMLsource befindet) auf ein Objekt vom Typ T
        /// Bei leerem String oder Fehler wird der Standardwert von T geliefert
        /// </summary>
        /// <typeparam name="T">Objekttyp, auf welches die XML-Daten deserialisiert werden sollen</typeparam>
        /// <param name="sXMLsource">Die zu lesenden XML-Daten</param>
        /// <returns>Rückgabe desserialisiertes Objekt vom Typ T</returns>
        public static T GetFromXml<T>(string sXMLsource)
        {
            T instObj = default(T);

            try
            {
                if (string.IsNullOrEmpty(sXMLsource))
                {
                    return instObj;
                }
                using (StringReader stream = new StringReader(sXMLsource))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                    // Ein neues Objekt auslesen...
                    instObj = (T)serializer.Deserialize(stream);
                }
            }
            catch (Exception)
            {
                instObj = default(T);
            }

            return instObj;

        }

        #endregion
    }
}
