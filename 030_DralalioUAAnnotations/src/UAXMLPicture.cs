using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Summary description for UAXMLPicture.
    /// </summary>
    public class UAXMLPicture
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public UAXMLPicture()
        {
        }
        #endregion Konstruktor

        #region Methodes
        /// <summary>
        /// Returns null and shows a message box on bad Base64 or undecodable image data.
        /// </summary>
        public Bitmap BitmapFromBase64(string base64)
        {
            Bitmap bmp = null;
            try
            {
                byte[] byteBuffer = Convert.FromBase64String(base64);
                // The stream stays open, since GDI+ needs the source stream for the bitmap's whole
                // lifetime.
                MemoryStream memoryStream = new MemoryStream(byteBuffer);
                bmp = new Bitmap(memoryStream);
            }
            catch (Exception exep)
            {
                MessageBox.Show(exep.ToString());
            }

            return bmp;
        }
        /*******/
        /// <summary>
        /// convert a Base64 String to a image
        /// </summary>
        /// <param name="base64"></param>
        /// <returns>the converted image as Image</returns>
        public Image ImageFromBase64(string base64)
        {
            Image img = null;
            try
            {
                byte[] byteBuffer = Convert.FromBase64String(base64);
                MemoryStream memoryStream = new MemoryStream(byteBuffer);
                // Same rule as above: the stream must outlive the returned image.
                img = Image.FromStream(memoryStream);
            }
            catch (Exception exep)
            {
                MessageBox.Show(exep.ToString());
            }

            return img;
        }
        /*******/
        /// <summary>
        /// convert an image as a Base64 string
        /// </summary>
        /// <param name="image"></param>
        /// <param name="format"></param>
        /// <returns>the converted string representation of the image as string</returns>
        public string ImageToBase64(Image image, ImageFormat format = null)
        {
            string base64String = null;
            try
            {
                if (format == null)
                    format = ImageFormat.Bmp;
                MemoryStream memoryStream = new MemoryStream();
                image.Save(memoryStream, format);
                base64String = Convert.ToBase64String(memoryStream.ToArray());
            }
            catch (Exception exep)
            {
                MessageBox.Show(exep.ToString());
            }

            // Null on failure; WriteImageSection would then write an empty Data element.
            return base64String;
        }
        /*******/
        /// <summary>
        ///  write only the picture part inside an element
        ///  add the Header: <MetaBitmap Emf="1" WindowLeft="0" ...>
        ///  stringify the image
        ///  add the closing part and ends the element
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="ImageData"></param>
        public void WriteImageSection(XmlWriter writer, Image ImageData, ImageFormat format = null, string customElementName = "MetaBitmap")
        {
            // write header
            WriteHeader(writer, customElementName);
            // write the Image section of the EMF
            writer.WriteStartElement("Data");
            writer.WriteString(ImageToBase64(ImageData, format));
            writer.WriteEndElement();
            // Closes the element opened by WriteHeader; the caller must not close it again.
            writer.WriteEndElement();
        }
        /*******/
        /// <summary>
        /// writes the header part of an element
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="customElementName"></param>
        private static void WriteHeader(XmlWriter writer,
                string customElementName = "MetaBitmap")
        {
            // Fixed header attributes; the element stays open until WriteImageSection closes it.
            writer.WriteStartElement(customElementName);
            writer.WriteAttributeString("Emf", "1");
            writer.WriteAttributeString("WindowLeft", "0");
            writer.WriteAttributeString("WindowTop", "0");
            writer.WriteAttributeString("WindowWidth", "0");
            writer.WriteAttributeString("WindowHeight", "4");
            writer.WriteAttributeString("ViewportWidth", "99");
            writer.WriteAttributeString("ViewportHeight", "49");
            writer.WriteAttributeString("XResolution", "0");
            writer.WriteAttributeString("YResolution", "0");
        }
        #endregion Methodes
    }    // Class UAXMLPicture
}  // Namespace UAAnnotations
