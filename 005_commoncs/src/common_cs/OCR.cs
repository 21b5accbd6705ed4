/*
 * Turns an input document into a plain-text output file, either by extracting text directly or by
 * running OCR through native libraries or an external executable. DoOCR and DoOCRTess401 route by
 * file extension: pictures and PDFs go to OCR, Office files go through an IFilter reader, and TXT,
 * XML and RTF files are converted directly. The OCR engine is chosen by OCR_Mode and by whether an
 * OCR executable exists. External runs are killed after three minutes, and in-process native calls
 * run on a Task that is awaited for five minutes; a timeout in either case becomes an exception.
 * Each text-producing entry point ends in a finally block that writes a marker text when no output
 * file exists, so callers always find a file, even after a failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dralalio.IFilter;
using UAManagement;

namespace common_cs
{
    /// <summary>
    /// Instance state covers only a Trace log file; the OCR and export methods are static and use
    /// no fields.
    /// </summary>
    public class OCR : IDisposable
    {
        /// <summary>
        /// Current log stream; it stays null until OpenLogfile succeeds, and WriteLogFileEntry does
        /// nothing while it is null.
        /// </summary>
        private FileStream myFile = null;
        private TextWriterTraceListener myTextListener;
        /// <summary>
        /// Static, so the rotation number keeps growing across all instances in the process; it is
        /// incremented before the name is built, so the first rotated file is OCRServer1.log.
        /// </summary>
        private static int nLogfileCount = 0;
        private string _LogDir = string.Empty;
        /// <summary>
        /// A missing file is created with ReadWrite access, while an existing one is opened for
        /// appending with Write access only. Either stream is wrapped in a TextWriterTraceListener
        /// that joins the process-wide Trace.Listeners, so all Trace output in the process also
        /// lands here, and AutoFlush sends each write to disk at once.
        /// </summary>
        private void OpenLogfile(string strLogFile)
        {
            try
            {
                if (!(File.Exists(strLogFile)))
                    myFile = new FileStream(strLogFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                else
                    myFile = new FileStream(strLogFile, FileMode.Append, FileAccess.Write, FileShare.Write);
            }
            catch (Exception)
            {
                // An open failure reaches the caller, and myFile keeps its earlier value because
                // the assignment never completes.
                throw;
            }

            if (myFile != null)
            {
                myTextListener = new TextWriterTraceListener(myFile);
                Trace.Listeners.Add(myTextListener);
                Trace.AutoFlush = true;
            }
        }

        ~OCR()
        {

        }

        /// <summary>
        /// These numeric values are passed unchanged to the native OcrExp as its format argument.
        /// </summary>
        public enum EXPORT_TYPE { 
            PDF    = 0x01, 
            XLS    = 0x02, 
            RTF    = 0x03,
            HTML   = 0x04,
        }
        /// <summary>
        /// Packs the paths into one buffer, each followed by a null character, with a second null
        /// ending the list. The buffer is encoded with Encoding.Default and handed to the native
        /// export together with the output path and the format.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public static void Export(string[] sArrFiles, string sOutFile, EXPORT_TYPE expType)
        {
            string sIn = string.Empty;
            foreach (string s in sArrFiles)
            {
                sIn += s + '\0';
            }
            // For {"a.tif", "b.tif"} the loop gives "a.tif\0b.tif\0", and this adds the closing
            // null to make "a.tif\0b.tif\0\0"; an empty array yields just "\0".
            sIn += '\0';

            // As bytes: Mono's string marshalling would end the list at its first null character.
            OCR.OcrExp(Encoding.Default.GetBytes(sIn), sOutFile, expType);
        }

        /// <summary>
        /// Writes a preprocessed copy of the image into tmpDir through the native HLSCPP, then runs
        /// OCR on that copy; OutDir is the path of the output text file.
        /// HandleProcessCorruptedStateExceptions lets the catch and finally blocks run even when
        /// native code raises a corrupted-state exception such as an access violation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void DoOCR_HLS(
            string filename,
            string OutDir,
            string tmpDir,
            bool KVK_CLIP_SCAN,
            FileInfo OcrExe,
            byte nHLS = 210)
        {
            try
            {
                // The copy keeps the input's file name inside tmpDir, so a stale copy from an
                // earlier run is deleted first.
                string szTmpFile = Path.Combine(tmpDir, Path.GetFileName(filename));

                if (File.Exists(szTmpFile))
                    File.Delete(szTmpFile);

                int nRes;
                // The two branches differ only in the four float arguments to HLSCPP; the
                // clip-scan case passes all zeros.
                if (KVK_CLIP_SCAN)
                {
                    nRes = HLSCPP(filename, szTmpFile, nHLS, 0f, 0f, 0f, 0f);
                    // OCR runs only when HLSCPP returns 1; any other result skips it and leaves
                    // the output to the finally block. The exception is raised only when
                    // StartOcrExe reports a timeout.
                    if ((nRes == 1) && StartOcrExe(OutDir, tmpDir, OcrExe, szTmpFile))
                        throw new Exception("Fehler bei der OCR");
                }
                else
                {
                    nRes = HLSCPP(filename, szTmpFile, nHLS, 0f, 0f, 0.44f, 0.4f);
                    if ((nRes == 1) && StartOcrExe(OutDir, tmpDir, OcrExe, szTmpFile))
                        throw new Exception("Fehler bei der OCR");
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on success and on failure alike: if OCR produced no file, the marker text
                // is written so that a file always exists at OutDir afterwards.
                if (!File.Exists(OutDir))
                    File.WriteAllText(OutDir, "**LEER**", Encoding.Default);
            }
        }

        /// <summary>
        /// Starts an external OCR program with three quoted arguments (image, output path and temp
        /// directory) and waits at most 180000 ms, that is, three minutes. It returns true only
        /// when the program had to be killed on timeout; the exit code is not read, so a program
        /// that fails quickly still yields false. With no executable, or one that does not exist,
        /// it falls back to in-process DoOCR in INTERNAL_P2TA mode, which either returns false or
        /// passes on DoOCR's exception.
        /// </summary>
        private static bool StartOcrExe(string OutDir, string tmpDir, FileInfo OcrExe, string szTmpFile)
        {
            if (OcrExe != null && OcrExe.Exists)
            {
                Process proc = new Process();
                proc.StartInfo.FileName = OcrExe.FullName;
                // Each value is wrapped in double quotes so that paths containing spaces stay
                // single arguments.
                proc.StartInfo.Arguments = "\"" + szTmpFile + "\"" + " " + "\"" + OutDir + "\"" + " " + "\"" + tmpDir + "\"";
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                if (proc.StartInfo.Arguments != null)
                    proc.Start();

                proc.WaitForExit(180000);
                // After the timeout the process is killed, and the true result becomes an
                // exception in the caller.
                if (!proc.HasExited)
                {
                    proc.Kill();
                    return true;
                }

                return false;
            }
            else
            {
                // The fallback takes szTmpFile as its input, so when called from DoOCR_HLS it runs
                // OCR on the preprocessed copy rather than on the original image.
                DoOCR(OCR_Mode.INTERNAL_P2TA, szTmpFile, OutDir, tmpDir, null, null, null);
                return false;
            }
        }

        /// <summary>
        /// Same launch and timeout contract as StartOcrExe, but with five quoted arguments: input,
        /// output, language, tessdata directory, and nHLS as text. The fallback calls the native
        /// CreateUAOcrHLS with the same values and returns false.
        /// </summary>
        private static bool StartOcrExeTess401(FileInfo OcrExe, string InFile, string OutFile, string Language, string TessDataDir, int nHLS = -1)
        {
            if (OcrExe != null && OcrExe.Exists)
            {
                Process proc = new Process();
                proc.StartInfo.FileName = OcrExe.FullName;
                // With the default nHLS, the last argument is "-1"; DoOCR's P2TC case relies on
                // that default.
                proc.StartInfo.Arguments = "\"" + InFile + "\"" + " " + "\"" + OutFile + "\"" + " " + "\"" + Language + "\"" + " " + "\"" + TessDataDir + "\"" + " " + "\"" + nHLS.ToString() + "\"";
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                if (proc.StartInfo.Arguments != null)
                    proc.Start();

                proc.WaitForExit(180000);
                if (!proc.HasExited)
                {
                    proc.Kill();
                    return true;
                }
                return false;
            }
            else
            {
                CreateUAOcrHLS(InFile, OutFile, Language, TessDataDir, nHLS);
                return false;
            }
        }

        /// <summary>
        /// Matches StartOcrExeTess401 in its arguments, timeout and fallback; DoOCR calls it for
        /// P2TB mode.
        /// </summary>
        private static bool StartOcrExeTess3xx(FileInfo OcrExe, string InFile, string OutFile, string Language, string TessDataDir, int nHLS = -1)
        {
            if (OcrExe != null && OcrExe.Exists)
            {
                Process proc = new Process();
                proc.StartInfo.FileName = OcrExe.FullName;
                proc.StartInfo.Arguments = "\"" + InFile + "\"" + " " + "\"" + OutFile + "\"" + " " + "\"" + Language + "\"" + " " + "\"" + TessDataDir + "\"" + " " + "\"" + nHLS.ToString() + "\"";
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                if (proc.StartInfo.Arguments != null)
                    proc.Start();

                proc.WaitForExit(180000);
                if (!proc.HasExited)
                {
                    proc.Kill();
                    return true;
                }
                return false;
            }
            else
            {
                CreateUAOcrHLS(InFile, OutFile, Language, TessDataDir, nHLS);
                return false;
            }
        }

        /// <summary>
        /// Fixes the mode to INTERNAL_P2TA, and that path ignores OcrExe, Language and TessDataDir.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void DoOCR(string filename, string OutDir, string tmpDir, FileInfo OcrExe = null, string Language = null, string TessDataDir = null)
        {
            DoOCR(UAManagement.OCR_Mode.INTERNAL_P2TA, filename, OutDir, tmpDir, OcrExe, Language, TessDataDir);
        }

        /// <summary>
        /// Main dispatcher: it creates tmpDir, extracts text directly from files that are neither
        /// pictures nor PDFs, and otherwise runs the OCR engine chosen by Mode, with OutDir as the
        /// output file path. Exceptions pass through unchanged, but the finally block still makes
        /// sure OutDir exists.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void DoOCR(UAManagement.OCR_Mode Mode, string filename, string OutDir, string tmpDir, FileInfo OcrExe = null, string Language = null, string TessDataDir = null)
        {
            // UNDEFINED is handled exactly like INTERNAL_P2TA.
            if (Mode == OCR_Mode.UNDEFINED)
                Mode = OCR_Mode.INTERNAL_P2TA;

            if (!Directory.Exists(tmpDir))
                Directory.CreateDirectory(tmpDir);

            string text = string.Empty;
            try
            {
                // The extension is normalized for the helper checks; for example, "Scan.Tif" gives
                // "TIF", and a name without an extension gives an empty string.
                string ext = Path.GetExtension(filename).Replace(".", "").ToUpper();
                string filenameRaw = Path.GetFileNameWithoutExtension(filename);
                tmpDir = CHelpers.CleanPath(tmpDir);
                // Only pictures and PDFs reach OCR; every other extension goes through text
                // extraction, and Mode is never consulted for it.
                if (!CHelpers.IsPicture(ext) && ext != "PDF")
                {
                    try
                    {
                        if (CHelpers.IsMsOfficeFile(ext))
                        {
                            string IFilterContents = "";
                            try
                            {
                                // Joined with a backslash, the copy lands directly in tmpDir under
                                // the original base name with a lowercased extension; for example,
                                // C:\t and Report.DOCX give C:\t\Report.docx.
                                string tmpFile = string.Format(@"{0}\{1}.{2}", tmpDir, filenameRaw, ext.ToLower());
                                // File.Copy replaces a file with this name already in tmpDir.
                                // If the copy fails, the catch below produces an empty output.
                                File.Copy(filename, tmpFile, true);
                                if (File.Exists(tmpFile))
                                {
                                    FilterReader reader = new FilterReader(tmpFile);
                                    // With a usable IFilter, the reader's full text is written;
                                    // the using block disposes the reader only in this branch.
                                    if (reader.ValidFilter == true)
                                    {
                                        using (reader)
                                        {
                                            IFilterContents = reader.ReadToEnd();
                                            File.WriteAllText(OutDir, IFilterContents, Encoding.Default);
                                        }
                                    }
                                    else
                                    {
                                        string tmpContent = File.ReadAllText(tmpFile, Encoding.Default);
                                        // Used for Office files without a usable filter: the raw
                                        // file is read as text and every character outside the
                                        // class becomes a space. Inside the brackets, ",-:" is a
                                        // range from comma to colon, so "/" and the digits also
                                        // pass.
                                        Regex regex = new Regex("[^a-zA-Z0-9ÜüÄäÖöß_.,-:]");
                                        IFilterContents = regex.Replace(tmpContent, " ");

                                        File.WriteAllText(OutDir, IFilterContents, Encoding.Default);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Any failure in the Office branch leaves an empty output file
                                // instead of an exception; because that file exists, the finally
                                // block does not write the marker.
                                FileStream fs = File.Open(OutDir, FileMode.Create);
                                fs.Flush();
                                fs.Close();

                            }
                        }
                        else
                        {
                            if (String.Equals(ext, "TXT"))
                            {
                                // File.Copy without overwrite throws an IOException when a file
                                // already exists at OutDir, and that exception reaches the caller.
                                File.Copy(filename, OutDir);
                            }
                            else if (String.Equals(ext, "XML"))
                            {
                                // ReadAllText decodes with its default UTF-8 detection, while the
                                // output is written with Encoding.Default.
                                File.WriteAllText(OutDir, File.ReadAllText(filename), Encoding.Default);
                            }
                            else if (String.Equals(ext, "RTF"))
                            {
                                // RichTextBox parses the RTF markup, and its Text property returns
                                // the plain text without formatting codes.
                                RichTextBox rtfbox = new RichTextBox();
                                string strRTF = "";
                                strRTF = File.ReadAllText(filename);
                                rtfbox.Rtf = strRTF;
                                File.WriteAllText(OutDir, rtfbox.Text, Encoding.Default);
                            }
                            else
                            {
                                // Unsupported extensions produce an empty output file, which also
                                // suppresses the marker.
                                File.WriteAllText(OutDir, "", Encoding.Default);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    switch (Mode)
                    {
                        // External OCR runs on the original file; the same-named copy in tmpDir is
                        // deleted first.
                        case OCR_Mode.P2TA:
                        {
                            string szTmpFile = Path.Combine(tmpDir, Path.GetFileName(filename));
                            if (File.Exists(szTmpFile))
                                File.Delete(szTmpFile);

                            bool bRes = StartOcrExe(OutDir, tmpDir, OcrExe, filename);

                            if (bRes)
                                throw new Exception("Fehler bei der OCR (P2TA)");
                            break;
                        }
                        case OCR_Mode.INTERNAL_P2TA:
                        {
                            // The native DoTheOcr runs on a thread-pool Task that is awaited for
                            // at most five minutes. If the task is still Running after that, the
                            // exception is thrown while the native call keeps going, since nothing
                            // cancels it; if the delegate throws, Wait rethrows the error wrapped
                            // in an AggregateException.
                            Task t = new Task(() => DoTheOcr(filename, OutDir, tmpDir));
                            t.Start();
                            t.Wait(new TimeSpan(0, 5, 0));
                            if (t.Status == TaskStatus.Running)
                                throw new Exception("Fehler bei der OCR (INTERNAL_P2TA)");
                            break;
                        }
                        case OCR_Mode.INTERNAL_P2TB:
                        {
                            // Calls the native CreateUAOcr with the language and tessdata
                            // directory under the same five-minute wait; its integer result is
                            // discarded.
                            Task t = new Task(() => CreateUAOcr(filename, OutDir, Language, TessDataDir));
                            t.Start();
                            t.Wait(new TimeSpan(0, 5, 0));
                            if (t.Status == TaskStatus.Running)
                                throw new Exception("Fehler bei der OCR (INTERNAL_P2TB)");
                            break;
                        }
                        case OCR_Mode.P2TB:
                        {
                            // nHLS is left at its default, so the external program receives "-1"
                            // as its last argument.
                            bool bRes = StartOcrExeTess3xx(OcrExe, filename, OutDir, Language, TessDataDir);

                            if (bRes)
                                throw new Exception("Fehler bei der OCR (P2TB)");
                            break;
                        }
                        case OCR_Mode.INTERNAL_P2TC:
                        {
                            // Same call and wait as INTERNAL_P2TB, so the two modes behave
                            // identically here.
                            Task t = new Task(() => CreateUAOcr(filename, OutDir, Language, TessDataDir));
                            t.Start();
                            t.Wait(new TimeSpan(0, 5, 0));
                            if (t.Status == TaskStatus.Running)
                                throw new Exception("Fehler bei der OCR (INTERNAL_P2TC)");
                            break;
                        }
                        case OCR_Mode.P2TC:
                        {
                            bool bRes = StartOcrExeTess401(OcrExe, filename, OutDir, Language, TessDataDir);

                            if (bRes)
                                throw new Exception("Fehler bei der OCR (P2TC)");
                            break;
                        }
                        // For any other Mode value, a non-null OcrExe selects the external
                        // program, which StartOcrExe still replaces with in-process OCR if the
                        // file is missing; otherwise the native DoTheOcr task runs.
                        default:
                        {
                            if (OcrExe != null)
                            {
                                string szTmp = Path.Combine(tmpDir, Path.GetFileName(filename));
                                if (File.Exists(szTmp))
                                    File.Delete(szTmp);

                                bool bRes = StartOcrExe(OutDir, tmpDir, OcrExe, filename);

                                if (bRes)
                                    throw new Exception("Fehler bei der OCR");
                            }
                            else
                            {
                                Task t = new Task(() => DoTheOcr(filename, OutDir, tmpDir));
                                t.Start();
                                t.Wait(new TimeSpan(0, 5, 0));
                                if (t.Status == TaskStatus.Running)
                                    throw new Exception("Fehler bei der OCR");
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // As in DoOCR_HLS, this makes sure OutDir exists even while an exception is
                // propagating.
                if (!File.Exists(OutDir))
                    File.WriteAllText(OutDir, "**LEER**", Encoding.Default);
            }
        }

        /// <summary>
        /// Writes through the global Trace, so the entry reaches every registered listener, not
        /// only this file.
        /// </summary>
        private void WriteLogFileEntry(string strLogEntry)
        {
            if (myFile != null)
            {
                Trace.WriteLine(strLogEntry);
                Trace.Flush();
            }
        }

        /// <summary>
        /// myFile must be non-null here, because its Length is read directly. At 2097152 bytes (2
        /// MiB) or more, all process-wide Trace listeners are removed and a new numbered file in
        /// _LogDir is opened and registered; the first rotation opens OCRServer1.log.
        /// </summary>
        private void CheckFileSize_Logfile()
        {
            if (myFile.Length >= 2097152)
            {
                nLogfileCount++;
                // Clearing removes every listener, including any that other code registered.
                Trace.Listeners.Clear();
                string szLogFile = CHelpers.CleanPath(_LogDir) + @"\" + "OCRServer" + nLogfileCount.ToString() + ".log";
                OpenLogfile(szLogFile);
            }
        }

        // commonVALLERA.dll
        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll")]
        public static extern int HLSCPP(string szIn, string szOut, int nSep2HLS4Ocr, float przLeft, float przTop, float przWidth, float przHeight);
        /// <summary>
        /// DoTheOcr returns nothing, so callers learn of success only from the output file and from
        /// the Task completing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll")]
        public static extern void DoTheOcr(string szIn, string szOut, string tmp);
        /// <summary>
        /// CreateUAOcr and CreateUAOcrHLS return an int that every caller in this class ignores.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("P2TBLib.dll")]
        public static extern int CreateUAOcr(string szInFile, string szOutFile, string szLanguage, string szTessDataDir);
        /// <summary>
        /// nHLS is -1 when the Tess helpers are called with their default.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("P2TBLib.dll")]
        public static extern int CreateUAOcrHLS(string szIn, string szOut, string szLanguage, string szTessDataDir, int nHLS);

        // commonVALLERA.dll
        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll")]
        public static extern void OcrExp(string szIn, string szOut, EXPORT_TYPE nArt);
        /// <summary>
        /// Binds to the same native OcrExp export as the string overload; the byte array is passed
        /// as a pointer to its contents, so the null separators built by Export reach the native
        /// code intact.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll", EntryPoint = "OcrExp")]
        private static extern void OcrExp(byte[] szIn, string szOut, EXPORT_TYPE nArt);


        /// <summary>
        /// Creates a fresh directory under the system temp path, named by a GUID in "N" format (32
        /// hex digits), so that calls do not share temporary copies. Dispatch matches DoOCR's
        /// default case, except that XML files fall through to an empty output and the Office copy
        /// does not overwrite, which the fresh directory makes unnecessary.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void DoOCRTess401(string filename, string OutFileName, FileInfo OcrExe = null)
        {
            string tmpDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            if (!Directory.Exists(tmpDir))
                Directory.CreateDirectory(tmpDir);

            string text = string.Empty;
            try
            {
                string ext = Path.GetExtension(filename).Replace(".", "").ToUpper();
                string filenameRaw = Path.GetFileNameWithoutExtension(filename);
                if (!CHelpers.IsPicture(ext) && ext != "PDF")
                {
                    try
                    {
                        if (CHelpers.IsMsOfficeFile(ext))
                        {
                            string IFilterContents = "";
                            try
                            {
                                string tmpFile = string.Format(@"{0}\{1}.{2}", tmpDir, filenameRaw, ext.ToLower());
                                File.Copy(filename, tmpFile);
                                if (File.Exists(tmpFile))
                                {
                                    FilterReader reader = new FilterReader(tmpFile);
                                    if (reader.ValidFilter == true)
                                    {
                                        using (reader)
                                        {
                                            IFilterContents = reader.ReadToEnd();
                                            File.WriteAllText(OutFileName, IFilterContents, Encoding.Default);
                                        }
                                    }
                                    else
                                    {
                                        string tmpContent = File.ReadAllText(tmpFile, Encoding.Default);
                                        Regex regex = new Regex("[^a-zA-Z0-9ÜüÄäÖöß_.,-:]");
                                        IFilterContents = regex.Replace(tmpContent, " ");

                                        File.WriteAllText(OutFileName, IFilterContents, Encoding.Default);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                FileStream fs = File.Open(OutFileName, FileMode.Create);
                                fs.Flush();
                                fs.Close();

                            }
                        }
                        else
                        {
                            if (String.Equals(ext, "TXT"))
                            {
                                File.Copy(filename, OutFileName);
                            }
                            else if (String.Equals(ext, "RTF"))
                            {
                                RichTextBox rtfbox = new RichTextBox();
                                string strRTF = "";
                                strRTF = File.ReadAllText(filename);
                                rtfbox.Rtf = strRTF;
                                File.WriteAllText(OutFileName, rtfbox.Text, Encoding.Default);
                            }
                            else
                            {
                                File.WriteAllText(OutFileName, "", Encoding.Default);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    // A non-null OcrExe selects the three-argument external program; if the file
                    // does not exist, StartOcrExe falls back to DoOCR in INTERNAL_P2TA mode on the
                    // original filename.
                    if (OcrExe != null)
                    {
                        string tmpFile = Path.Combine(tmpDir, Path.GetFileName(filename));
                        if (File.Exists(tmpFile))
                            File.Delete(tmpFile);

                        bool bRes = StartOcrExe(OutFileName, tmpDir, OcrExe, filename);

                        if (bRes)
                            throw new Exception("Fehler bei der OCR");
                    }
                    else
                    {
                        Task t = new Task(() => DoTheOcr(filename, OutFileName, tmpDir));
                        t.Start();
                        t.Wait(new TimeSpan(0, 5, 0));
                        if (t.Status == TaskStatus.Running)
                            throw new Exception("Fehler bei der OCR");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Same guarantee as DoOCR: the marker is written only if no file exists at
                // OutFileName by this point.
                if (!File.Exists(OutFileName))
                    File.WriteAllText(OutFileName, "**LEER**", Encoding.Default);
            }
        }

        public void Dispose()
        {
           
        }
    }
}
