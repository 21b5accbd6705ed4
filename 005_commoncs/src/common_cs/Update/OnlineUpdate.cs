/*
 * Checks a remote update service for a newer version of a module and downloads its setup file to a
 * local folder, reporting progress and completion through events. The constructor reads the module
 * name and installed version from a Version.xml beside the entry assembly and creates the download
 * folder. UpdateNeeded then compares the server's version with the installed one, and
 * DownloadUpdate streams the setup file into SetupFile. Each public step clears ErrorMessage at
 * its start and stores an exception message there instead of throwing, so callers read
 * ErrorMessage after a false result or a failed completion.
 */
using System;
using System.ServiceModel;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

namespace common_cs.Update
{
    public class OnlineUpdate
    {
        /// <summary>
        /// Full local path of the downloaded setup file. It falls back to Setup.exe in the local
        /// directory when the stored file name is empty, and it changes once ExtractSetupFile picks
        /// an executable out of a zip.
        /// </summary>
        public string SetupFile
        {
            get
            {
                if (!string.IsNullOrEmpty(_SetupFileName))
                    return Path.Combine(_LocalDirectory, _SetupFileName);
                return Path.Combine(_LocalDirectory, "Setup.exe");
            }
        }

        public string ErrorMessage { get { return _ErrorMessage; } }

        private string _Modul = string.Empty;

        private string _CurrentVersion = "1.0.0.0";

        private string _UpdateServer = string.Empty;

        private int _UpdateServerPort = 8002;

        private string _UserName = string.Empty;

        private string _Password = string.Empty;

        /// <summary>
        /// Download target folder under the current user's local application data. The constructor
        /// creates it if it is missing.
        /// </summary>
        private string _LocalDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"TORDALIO\OnlineUpdate");

        private string _SetupFileName = "Setup.exe";

        private string _ErrorMessage = string.Empty;

        public event AsyncCompletedEventHandler DownloadCompleted;
        public event ProgressChangedEventHandler DownloadProgressChanged;



        /// <summary>
        /// Shape of Version.xml as read by XmlSerializer: each public field maps to an element of
        /// the same name, and missing elements keep their empty defaults.
        /// </summary>
        public class UpdateInfo
        {
            public string ApplicationName = string.Empty;
            public string Version = string.Empty;
            public string UpdateFile = string.Empty;
        }


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="modul">Name des Moduls dessen Update
        /// vom Update Controller überprüft werden soll.</param>
        /// <param name="userName">Benutzername zur Prüfung</param>
        /// <param name="password">Passwort zur Prüfung.</param>
        public OnlineUpdate(string updateServer , int updatePort = 8002, string modul = "", string userName = "", string password = "")
        {
            _UserName = userName;
            _Password = password;
            _Modul = modul;
            _UpdateServer = updateServer;
            _UpdateServerPort = updatePort;

            try
            {
                // Version.xml is looked up next to the entry assembly. When it loads, its
                // ApplicationName and Version override the modul argument and the default version.
                FileInfo fileInfo = new FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location);

                UpdateInfo updInfo = LoadFromXML(Path.Combine(fileInfo.DirectoryName, "Version.xml"));
                if (updInfo != null)
                {
                    _Modul = updInfo.ApplicationName;
                    _CurrentVersion = updInfo.Version;
                }

                if (!Directory.Exists(_LocalDirectory))
                    Directory.CreateDirectory(_LocalDirectory);
            }
            catch (Exception anyException)
            {
                // Construction does not throw from this block; the exception text is kept in
                // ErrorMessage for the caller to check.
                _ErrorMessage = anyException.Message;
            }
        }

        public static IUAUpdateService GetUpdateServiceConnection(string sHost, int nPort)
        {
            EndpointAddress address = new EndpointAddress("http://" + sHost + ":" + nPort.ToString() + "/UAUpdateService/update");

            // Size limits and reader quotas are set to their maxima and timeouts to one hour, so a
            // large setup file can arrive as one streamed MTOM response. No transport security is
            // configured.
            BasicHttpBinding binding = new BasicHttpBinding()
            {
                MaxReceivedMessageSize = 2147483647,
                MaxBufferPoolSize = 2147483647,
                ReaderQuotas =
                        {
                            MaxArrayLength = int.MaxValue,
                            MaxBytesPerRead = int.MaxValue,
                            MaxNameTableCharCount = int.MaxValue,
                            MaxStringContentLength = int.MaxValue,
                            MaxDepth = int.MaxValue
                        },
                ReceiveTimeout = new TimeSpan(1, 0, 0),
                SendTimeout = new TimeSpan(1, 0, 0),
                MessageEncoding = WSMessageEncoding.Mtom,
                Security =
                        {
                            Mode = BasicHttpSecurityMode.None
                        },
                TransferMode = System.ServiceModel.TransferMode.Streamed

            };

            ChannelFactory<IUAUpdateService> factory = new ChannelFactory<IUAUpdateService>(binding, address);

            try
            {
                var proxy = factory.CreateChannel();

                return proxy;
            }
            catch (Exception)
            {
                // A null result makes the caller's next service call throw, and UpdateNeeded and
                // DownloadUpdate turn that into ErrorMessage through their catch blocks.
                return null;
            }

        }

        /// <summary>       
        /// Überprüft, ob ein Update existiert.
        /// </summary>
        /// <returns>TRUE, wenn ein Update existiert, andernfalls FALSE.</returns>
        public bool UpdateNeeded()
        {
            // Clears any earlier message, including one left by the constructor, so that
            // ErrorMessage afterwards reflects only this check.
            _ErrorMessage = "";
            if (string.IsNullOrEmpty(_Modul))
            {
                _ErrorMessage = "Es wurde kein Modul angegeben.";
                return false;
            }

            if (string.IsNullOrEmpty(_UpdateServer))
            {
                _ErrorMessage = "Es wurde kein Update-Server angegeben.";
                return false;
            }

            try
            {
                IUAUpdateService updService = GetUpdateServiceConnection(_UpdateServer, _UpdateServerPort);
                Version currentVersion = new Version(updService.GetVersion(_Modul));
                Version exVersion = new Version(_CurrentVersion);

                if (currentVersion > exVersion)
                    return true;

                return false;
            }
            catch (Exception exc)
            {
                _ErrorMessage = exc.Message;
                return false;
            }
        }


        /// <summary>
        /// Startet den Download des Updates. Während des Downloads wird das Ereignis
        /// DownloadProgressChanged aufgerufen. Nach erfolgreichen Download wird DownloadCompleted aufgerufen.
        /// </summary>
        public void DownloadUpdate()
        {
            _ErrorMessage = "";
         
            try
            {
                IUAUpdateService updService = GetUpdateServiceConnection(_UpdateServer, _UpdateServerPort);

                long hasRead = 0;
                // The size is fetched first, both to reject a missing setup file (reported as 0 or
                // less) and to compute the percentage below.
                long sizeOfFile = updService.GetSetupFileSize(_Modul);
                if (sizeOfFile <= 0)
                    throw new Exception("Die Setupdatei wurde auf dem Server nicht gefunden.");


                DownloadRequest downloadRequest = new DownloadRequest
                {
                    Modul = this._Modul
                };
                SetupFileInfo response = updService.Download(downloadRequest);

                // FileMode.Create overwrites a setup file from an earlier download. The server
                // stream is copied in 4096-byte chunks until Read returns 0.
                using (FileStream local = new FileStream(SetupFile, FileMode.Create, FileAccess.Write))
                {
                    int buffLength = 4096;
                    byte[] inData = new byte[buffLength];
                    int progress = 0;
                    int speed = 0;
                    DateTime downloadStart = DateTime.Now;
                    while (true)
                    {
                        int byteSize = response.FileByteStream.Read(inData, 0, buffLength);
                        if (byteSize == 0)
                        {
                            break;
                        }

                        local.Write(inData, 0, byteSize);
                        // Exceptions from the calculation or from a progress subscriber are
                        // swallowed here, so they cannot abort the copy.
                        try
                        {
                            hasRead += byteSize;
                            // Progress is raised only when the running byte total leaves remainder
                            // 12 when divided by 13, not after every chunk. For example, a total
                            // of 12 or 25 bytes qualifies, but 4096 does not.
                            if (hasRead % 13 == 12)
                            {
                                // Percentage of the size reported by the server, e.g. 5,120 of
                                // 10,240 bytes gives 50. Speed is in KiB per second (e.g.
                                // 2,048,000 bytes after 2 seconds gives 1000) and is passed as the
                                // event's UserState.
                                progress = (int)((double)hasRead / sizeOfFile * 100);
                                var tSpan = DateTime.Now - downloadStart;
                                speed = (int)(tSpan.TotalSeconds > 0 ? hasRead / (tSpan.TotalSeconds * 1024) : 0);
                                OnDownloadProgressChanged(this, new ProgressChangedEventArgs(progress, speed));
                            }
                        }
                        catch
                        {
                        }
                       
                    }

                    local.Close();
                }
            }
            catch (Exception exc)
            {
                _ErrorMessage = exc.Message;
                // On failure, subscribers get the exception with Cancelled set to true, and the
                // method returns without the success notification.
                OnDownloadCompleted(this, new AsyncCompletedEventArgs(exc, true, null));
                return;
            }

            // Success is signalled with no error and Cancelled false. Both completion paths raise
            // the event synchronously on the thread that called DownloadUpdate.
            OnDownloadCompleted(this, new AsyncCompletedEventArgs(null, false, null));
        }

       
        /// <summary>
        /// Ereignis DownloadCompleted
        /// </summary>
        protected void OnDownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (DownloadCompleted != null)
                DownloadCompleted(sender, e);
        }

        /// <summary>
        /// Ereignis (Fortschritt) DownloadProgressChanged
        /// </summary>
        protected void OnDownloadProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (DownloadProgressChanged != null)
                DownloadProgressChanged(sender, e);
        }

        #region Serializer

        /// <summary>
        /// Serializes data with an XmlSerializer built for its runtime type and overwrites the
        /// file. Returns false, with the message in ErrorMessage, on a write or serialization
        /// error.
        /// </summary>
        private bool SaveToXML(Object data, string file)
        {
            XmlSerializer serializer = new XmlSerializer(data.GetType());
            _ErrorMessage = "";
            try
            {
                using (StreamWriter writer = new StreamWriter(file, false))
                {
                    serializer.Serialize(writer, data);
                }
            }
            catch (Exception exc)
            {
                _ErrorMessage = exc.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null rather than throwing when the file is missing or is not valid UpdateInfo
        /// XML, leaving the reason in ErrorMessage.
        /// </summary>
        private UpdateInfo LoadFromXML(string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UpdateInfo));
            _ErrorMessage = "";
            try
            {
                using (StreamReader reader = new StreamReader(file))
                {
                    UpdateInfo updInfo = (UpdateInfo)serializer.Deserialize(reader);

                    return updInfo;
                }

            }
            catch (Exception exc)
            {
                _ErrorMessage = exc.Message;
            }

            return null;
        }

        private List<UpdateInfo> LoadListFromXML(string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<UpdateInfo>));
            _ErrorMessage = "";
            try
            {
                using (StreamReader reader = new StreamReader(file))
                {
                    List<UpdateInfo> listUpdInfo = (List<UpdateInfo>)serializer.Deserialize(reader);

                    return listUpdInfo;
                }

            }
            catch (Exception exc)
            {
                _ErrorMessage = exc.Message;
            }

            return null;
        }



        /// <summary>
        /// Turns a zipped setup download into a runnable file. A missing SetupFile sets
        /// ErrorMessage, and a name already ending in .exe needs nothing; otherwise the first .exe
        /// entry in the archive is extracted.
        /// </summary>
        private void ExtractSetupFile()
        {
            _ErrorMessage = "";
            if (!File.Exists(this.SetupFile))
            {
                _ErrorMessage = "Die Datei " + Path.GetFileName(SetupFile) + @" wurde nicht gefunden.";
                return;
            }

            if (_SetupFileName.EndsWith(".exe", StringComparison.CurrentCultureIgnoreCase))
                return;

            try
            {
                using (ZipFile zip = ZipFile.Read(SetupFile))
                {
                    foreach (ZipEntry e in zip.ToList())
                    {
                        if (e.FileName.EndsWith(".exe", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Stripping the folder part extracts the entry straight into
                            // _LocalDirectory (e.g. bin/Setup2.exe becomes Setup2.exe),
                            // overwriting any file of that name. Storing the name then redirects
                            // SetupFile to it.
                            e.FileName = Path.GetFileName(e.FileName);
                            e.Extract(_LocalDirectory, ExtractExistingFileAction.OverwriteSilently);
                            _SetupFileName = e.FileName;
                            return;
                        }
                    }
                    // Reached only when no entry ends in .exe; _SetupFileName then still names the
                    // zip.
                    _ErrorMessage = "Keine ausführbare Datei im Zip-Archiv gefunden.";
                }
            }
            catch (Exception exc)
            {
                _ErrorMessage = exc.Message;
            }
        }
        #endregion
    }
}
