using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UAManagement;
using Dralalio.Context;

namespace common_cs
{
    /// <summary>
    /// Stellt Methoden zur Verfügung, die das Lsr-Format verarbeiten.
    /// Ein Lsr-Datei ist bei Dralalio keine Textdatei!
    /// </summary>
    public class Lsr
    {
        /// <summary>
        /// Liest ein Lsr-Datei ein. da es kein Textdatei-Format ist, benötigt man eine eigene 
        /// Methode dafür!
        /// </summary>
        /// <param name="strUserkuerzel">Benutzerkürzel ist häufig gleichbedeutend
        /// mit dem Name einer Datei ohne ihre Endung, z.B. 'ADM'</param>
        /// <param name="sysContext">Es muß der aktuell verwendete Systemkontext übergeben werden!</param>
        /// <returns>Liste mit den Ordnern aus der angegebenen Datei</returns>
        public static List<string> readLSR(string strUserkuerzel, CSystemContext sysContext)
        {
            // Each record is a 32-bit folder count followed by fixed 256-character slots, read
            // with the system default ANSI code page.
            List<string> strlOrdner = new List<string>();
            BinaryReader br = null;
            MemoryStream ms = null;

            try
            {
                string strFullPath = "";

                // Without document server info the file is read from the local data directory;
                // otherwise it is fetched from the server by file name only.
                if (sysContext.Data.DocSrvInfo == null)
                {
                    strFullPath = sysContext.Data.DirectoryContext.DEF_DATA + "\\" +
                        strUserkuerzel.ToUpper() + ".lsr"; 
                    // File.Open with FileMode.Open throws if the local file is missing, unlike the
                    // server branch, which returns an empty list.
                    br = new BinaryReader(File.Open(strFullPath, FileMode.Open),
                            Encoding.Default);
                }
                else
                {
                    strFullPath = strUserkuerzel.ToUpper() + ".lsr";
                    // The server returns an empty byte array for a missing file, so an absent list
                    // yields an empty result rather than an exception.
                    ByteResult result = sysContext.Data.DocSrvManager.GetGeneralFileItem(strFullPath);

                    // wenn es die Datei nicht gibt, wird nichts zurückgegeben
                    if (result.Result.Length == 0)
                        return strlOrdner;

                    ms = new MemoryStream(result.Result);
                    br = new BinaryReader(ms, Encoding.Default);
                }

                // A stream shorter than four bytes, or one with fewer slots than this count,
                // throws EndOfStreamException.
                int iOrdnerAnz = br.ReadInt32(); // Anzahl der Ordner

                for (int i = 0; i < iOrdnerAnz; i++)
                {
                    StringBuilder strOrdner = new StringBuilder();
                    // ReadChars(256) reads 256 characters, which under a single-byte default code
                    // page is 256 bytes.
                    strOrdner.Append(br.ReadChars(256));
                    // The name ends at the first NUL padding character; Split always returns at
                    // least one element, so the check below always passes.
                    string[] strFolderArr = strOrdner.ToString().Split(new char[] { '\0' });

                    if (strFolderArr.Length > 0)
                    {
                        string strFolder = strFolderArr[0];
                        strlOrdner.Add(strFolder);
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Disposing the memory stream before closing the reader is harmless because the
                // reader closes the same stream.
                if (ms != null)
                    ms.Dispose();
                if (br != null)
                {
                    br.Close();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }


            return strlOrdner;
        }

        /// <summary>
        /// Schreibt die angegebenen Ordner-IDs in einer neuen .lsr-Datei mit dem angegebenen
        /// Benutzerkürzel unter data ab.
        /// </summary>
        /// <param name="strUserkuerzel">Benutzerkürzel ist standardgemäß der Name der Datei
        /// ohne Endung</param>
        /// <param name="sysContext">der aktuell verwendete Systemkontext</param>
        /// <returns>true, falls erfolgreich</returns>
        public static bool writeLSR(string strUserkuerzel, CSystemContext sysContext, List<string> strlOrdnerIDs)
        {
            // Output layout must mirror readLSR: a count, then each name padded with zero bytes to
            // 256.
            string strFullPath = "";
            MemoryStream ms = null;
            bool bRet = true;
            BinaryWriter bw = null;

            try
            {
                if (sysContext.Data.DocSrvInfo == null)
                {
                    strFullPath = sysContext.Data.DirectoryContext.DEF_DATA + "\\" +
                        strUserkuerzel.ToUpper() + ".lsr"; 
                    // FileMode.Create truncates an existing list, so a failure partway leaves a
                    // partial file.
                    bw = new BinaryWriter(File.Open(strFullPath, FileMode.Create), 
                        Encoding.Default);
                }
                else
                {
                    strFullPath = strUserkuerzel.ToUpper() + ".lsr"; 
                    ms = new MemoryStream();
                    bw = new BinaryWriter(ms, Encoding.Default);
                }

                // The count is written before the names, so readers expect exactly this many
                // 256-slot entries.
                bw.Write((int)(strlOrdnerIDs.Count));

                foreach (string strOrdner in strlOrdnerIDs)
                {
                    char[] chOrdner = strOrdner.ToCharArray();

                    // schreibe Ordnernamen
                    bw.Write(chOrdner);

                    // schreibe Füllbytes bis jede Zeile 256 lang ist
                    byte[] bytes = new byte[256 - chOrdner.Length];
                    // A name longer than 256 characters makes this size negative and throws;
                    // exactly 256 writes no padding. Padding assumes one byte per character, so a
                    // multibyte name would shift later slots.
                    bw.Write(bytes);
                }

                bw.Flush();

                // In server mode the buffer is uploaded only after all records are written and
                // flushed.
                if (sysContext.Data.DocSrvInfo != null)
                {
                    ms.Flush();

                    // GetBuffer returns the whole internal buffer, which can be longer than the
                    // written data, so trailing zero bytes may be uploaded.
                    sysContext.Data.DocSrvManager.AddGeneralFileItem(ms.GetBuffer(), 
                        strFullPath, strUserkuerzel.ToUpper());
                }
            }
            catch (Exception)
            {
                // The flag is set before rethrowing, so callers only ever see true or an
                // exception.
                bRet = false;
                throw;
            }
            finally
            {
                if (ms != null)
                    ms.Dispose();
                if (bw != null)
                {
                    bw.Close();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }

            return bRet;
        }

    }
}
