using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace UAManagement.Serializer
{
    /// <summary>
    /// Static helpers that write objects to XML files and read them back, either plainly or with a
    /// SOAP type mapping wrapped in an "Object" root element.
    /// </summary>
    public static class CXmlSerializer
    {
        /// <summary>
        /// Deserialisiert die übergebene XML-Datei 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sXMLFile">Die die zu Deserialisierende XML-File</param>
        /// <returns>Das Ergebnis der Deserialisierung</returns>
        public static T Deserialize<T>(string sXMLFile)
        {
            XmlSerializer x = new XmlSerializer(typeof(T));

            T deserializedObj;
            // Reads with Encoding.Default, the machine's ANSI code page, so it must match the
            // encoding Serialize wrote with; a file moved to a machine with another code page may
            // read non-ASCII text wrongly.
            using (StreamReader stream = new StreamReader(sXMLFile, Encoding.Default))
            {
                try
                {
                    deserializedObj = (T)x.Deserialize(stream);
                }
                catch (InvalidCastException)
                {
                    // Rethrows unchanged, so a cast failure reaches the caller just as it would
                    // without the try.
                    throw;

                }
            }

            return deserializedObj;
        }

        /// <summary>
        /// Mit dieser Methode kann ein beliebiges Objekt serialisiert und in eine Datei gespeichert werden.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="sXMLFile"></param>
        /// <returns></returns>
        public static bool Serialize<T>(T obj, string sXMLFile)
        {
            try
            {
                XmlSerializer x = null;
                x = new XmlSerializer(typeof(T));

                // The writer is closed only on success; if Serialize throws, the file handle stays
                // open until the writer is collected and the method returns false.
                StreamWriter wr = new StreamWriter(sXMLFile, false, Encoding.Default);
                x.Serialize(wr, obj);
                wr.Close();
            }
            catch (Exception)
            {
                // Every failure, including a bad path or a type XmlSerializer cannot handle, is
                // reported only as false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Serialisiert ein XML-File
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="sXMLFile"></param>
        /// <returns></returns>
        public static bool SerializeWithTypeMapping<T>(T obj, string sXMLFile)
        {
            try
            {
                // Zum Ermitteln der Datenstruktur zum Serialisieren.
                SoapReflectionImporter importer = new SoapReflectionImporter();
                // The SOAP mapping writes the object in SOAP encoding, which differs from the
                // plain Serialize output; read it back only with DeserializeWithTypeMapping.
                XmlTypeMapping mapping = importer.ImportTypeMapping(typeof(T));
                XmlSerializer serializer = new XmlSerializer(mapping);

                // Text-Datei erzeugen, die das serialisierte Objekt aufnehmen soll
                XmlTextWriter writer = new XmlTextWriter(sXMLFile, Encoding.UTF8);
                // Writes its own "Object" root first, because the SOAP-mapped serializer emits
                // only the data element; DeserializeWithTypeMapping expects this wrapper.
                writer.Formatting = Formatting.Indented;

                // Zum Generieren des Dateirumpfs manuell die Wurzel-Element schreiben.
                writer.WriteStartElement("Object");

                // Diese Serialize-Methode schreibt nur das Datenelement in die Datei
                serializer.Serialize(writer, obj);
                // Closing the writer also closes the still-open "Object" element, so the file is
                // well formed.
                writer.Close();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deserialisiert das übergeben XML-File.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sXMLFile">Das XML-File</param>
        /// <returns></returns>
        public static T DeserializeWithTypeMapping<T>(string sXMLFile)
        {
            // Zum Ermitteln der Datenstruktur zum Serialisieren.
            SoapReflectionImporter importer = new SoapReflectionImporter();
            XmlTypeMapping mapping = importer.ImportTypeMapping(typeof(T));
            XmlSerializer serializer = new XmlSerializer(mapping);

            // Checked before the reader is opened, so a missing file gives a FileNotFoundException
            // with the path in the message.
            if (!File.Exists(sXMLFile))
                throw new FileNotFoundException(string.Format("Die angegebene Datei {0} existiert nicht.", sXMLFile));


            // Laden Sie den XML-Dokument
            XmlTextReader reader = new XmlTextReader(sXMLFile);
            try
            {
                try
                {


                    // Überprüfe das XML-Fragment
                    reader.ReadStartElement("Object");

                }
                catch (XmlException)
                {
                    throw;

                }


                // The SOAP-mapped serializer must be positioned inside the "Object" wrapper, so
                // the start tag is consumed first and the end tag after.
                T x = (T)serializer.Deserialize(reader);

                // Check if the next node is Object EndTag
                reader.ReadEndElement();
                return x;
            }
            catch (InvalidCastException)
            {
                throw;
            }
            finally
            {
                // Runs on every path, including the rethrown exceptions, so the file is always
                // released.
                reader.Close();
            }


        }



        /// <summary>
        /// Deserialisiert das XML-File
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sXMLsource"></param>
        /// <returns></returns>
        public static T GetFromXml<T>(string sXMLsource)
        {

            T ret = default(T);
            StringReader sr = null;
            try
            {
                // Null or empty input returns default(T), null for reference types, without
                // creating a serializer.
                if (string.IsNullOrEmpty(sXMLsource))
                {
                    return ret;
                }
                using (sr = new StringReader(sXMLsource))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    ret = (T)xmlSerializer.Deserialize(sr);
                }
            }
            catch (Exception)
            {
                // Malformed XML or a type mismatch also gives default(T), so callers cannot tell a
                // parse failure from empty input.
                ret = default(T);
            }

            return ret;


        }




    }
}
