/*
 * Workflow activity that sends one separate email over SMTP for each resolved recipient. Execute
 * reads the bound arguments and turns To into a list of addresses according to ReceiverTyp. A user
 * abbreviation is looked up in the BENUTZER table, a group is expanded into its members' addresses
 * by a helper, and plain addresses are split on semicolons. Each non-empty address gets its own
 * MailMessage and SmtpClient, built from the same sender, CC, subject, body, reply-to and
 * connection settings. EnumToBoolConverter compares a bound value with the converter parameter so
 * enum values can drive bool bindings.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using Types;
using Dralalio;
using UAManagement;
using System.ComponentModel;
using UAManagement.Helpers;
using Dralalio.ApproveService;
using System.Activities.Presentation.Model;
using System.Windows.Data;

namespace ActivityLib
{
    [ToolboxBitmap(typeof(SendMail), "ua30w_klein.bmp")]
    [Designer(typeof(EmailDesigner))]
    public sealed class SendMail : NativeActivity
    {
        /// <summary>
        /// Empfänger
        /// </summary>
        [RequiredArgument]
        [DefaultValue("")]
        public InArgument<string> To { get; set; }

        /// <summary>
        /// Sender
        /// </summary>
        [RequiredArgument]
        public InArgument<string> From { get; set; }

        /// <summary>
        /// Betrefffeld
        /// </summary>
        [RequiredArgument]
        public InArgument<string> Subject { get; set; }

        /// <summary>
        ///  Kopie
        /// </summary>
        public InArgument<string> CC { get; set; }

        /// <summary>
        /// The SMTP defaults are localhost, port 25 and SSL off. The DefaultValue attributes match
        /// these field initializers.
        /// </summary>
        private string _sSmtpHost = "localhost";
        /// <summary>
        /// Smpt-Host
        /// </summary>
        [DefaultValue("localhost")]
        public string SmtpHost
        {
            get { return _sSmtpHost; }
            set { _sSmtpHost = value; }
        }

        private int _nPort = 25;
        /// <summary>
        /// Port
        /// </summary>
        [DefaultValue(25)]
        public int Port
        {
            get { return _nPort; }
            set { _nPort = value; }
        }

        /// <summary>
        /// Freigabeemail
        /// </summary>
        public InArgument<string> ReplyTo { get; set; }

        /// <summary>
        /// Body, Username and Passwd are plain strings rather than InArguments, so their values are
        /// fixed in the workflow definition and cannot come from workflow variables.
        /// </summary>
        private string _sBody = "";
        /// <summary>
        /// Email Text
        /// </summary>
        [DefaultValue("")]
        public string Body
        {
            get { return _sBody; }
            set { _sBody = value; }
        }

        private string _sUsername = "";
        /// <summary>
        /// Benutzername
        /// </summary>
        [DefaultValue("")]
        public string Username
        {
            get { return _sUsername; }
            set { _sUsername = value; }
        }

        private string _sPasswd = "";
        /// <summary>
        /// Passwort
        /// </summary>
        [DefaultValue("")]
        public string Passwd
        {
            get { return _sPasswd; }
            set { _sPasswd = value; }
        }

        private bool _bEnableSSL = false;
        /// <summary>
        /// SSL aktivieren
        /// </summary>
        [DefaultValue(false)]
        public bool EnableSSL
        {
            get { return _bEnableSSL; }
            set { _bEnableSSL = value; }
        }

        /// <summary>
        /// Authentifizierungstyp
        /// </summary>
        [RequiredArgument]
        [DefaultValue(UAManagement.AUTH_TYPE.NONE)]
        public AUTH_TYPE Authentifizierung { get; set; }

        /// <summary>
        /// Defaults to Benutzer, so To is treated as a user abbreviation unless another type is
        /// chosen.
        /// </summary>
        private ReceiverType _ReceiverTyp = ReceiverType.Benutzer;
        /// <summary>
        /// Empfängertyp
        /// </summary>
        [RequiredArgument]
        [DefaultValue(ReceiverType.Benutzer)]
        public UAManagement.Helpers.ReceiverType ReceiverTyp
        {
            get { return _ReceiverTyp; }
            set { _ReceiverTyp = value; }
        }

        public SendMail()
        {
            this.DisplayName = "Email versenden";
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            string sReceiverAdress = To.Get(context);
            string sSenderAdress = From.Get(context);
            string sSubject = Subject.Get(context);
            string sCC = CC.Get(context);
            string sSender = ReplyTo.Get(context);
            string sSmtp = SmtpHost;
            int nPort = Port;
            Console.WriteLine("From : {0}\nTo: {1}\nSubject : {2}\nCC : {3}\nSmtpHost : {4}\nPort : {5}\nReplyTo : {6}", sSenderAdress, sReceiverAdress, sSubject, sCC, sSmtp, nPort, sSender);
            Console.WriteLine("EmpfangsArt : {0}", ReceiverTyp.ToString());
            List<string> lstEmailAdresses = new List<string>();
            CWFData data = CWFDataHelper.GetSystemVar(context);
            switch (ReceiverTyp)
            {
                // In the Benutzer case the EMAIL column of the first matching BENUTZER row
                // replaces the abbreviation. If Open or the query fails, reader stays null. Either
                // a missing row or a read error produces an empty address, which the send loop
                // skips.
                case ReceiverType.Benutzer:
                    {
                        OdbcConnection conn = new OdbcConnection(data.UnidesConnStr);
                        try
                        {
                            conn.Open();
                        }
                        catch (Exception exc) { }
                        OdbcCommand cmd = new OdbcCommand("SELECT * FROM BENUTZER WHERE KUERZEL=? ", conn);
                        // ODBC binds ? markers by position, so the @KUERZEL name plays no part in
                        // matching. A null abbreviation is sent as DBNull.
                        cmd.Parameters.AddWithValue("@KUERZEL", (object)sReceiverAdress ?? DBNull.Value);
                        OdbcDataReader reader = null;
                        try
                        {
                            reader = cmd.ExecuteReader();
                        }
                        catch (Exception exc) { }
                        try
                        {
                            // Only the first row is read; any further rows with the same
                            // abbreviation are ignored.
                            if (reader != null && reader.Read())
                            {
                                sReceiverAdress = reader["EMAIL"].ToString();
                            }
                            else
                            {
                                sReceiverAdress = "";
                            }
                        }
                        catch (Exception exc)
                        {
                            sReceiverAdress = "";
                        }
                        lstEmailAdresses.Add(sReceiverAdress);
                        if (reader != null && !reader.IsClosed)
                        {
                            reader.Close();
                        }
                        if (conn.State == ConnectionState.Open)
                        {
                            conn.Close();
                        }
                        break;
                    }
                // The helper returns the members' addresses joined by semicolons, so two addresses
                // become two list items, and a trailing semicolon adds an empty item that the loop
                // skips. Here an exception from Open is not caught and leaves Execute.
                case ReceiverType.Gruppe:
                    {
                        OdbcConnection conn = new OdbcConnection(data.UnidesConnStr);
                        conn.Open();
                        sReceiverAdress = common_cs.CHelpers.GetCombinedUserEmailsFromGroup(sReceiverAdress, conn);
                        lstEmailAdresses.AddRange(sReceiverAdress.Split(';'));
                        if (conn.State == System.Data.ConnectionState.Open)
                        {
                            conn.Close();
                        }
                        break;
                    }
                // Each part between semicolons becomes its own recipient. Empty parts from doubled
                // or trailing semicolons are skipped by the loop.
                case ReceiverType.Adresse:
                    {
                        lstEmailAdresses.AddRange(sReceiverAdress.Split(';'));
                        break;
                    }
            }

            // Each address gets its own message and client. An exception from Send is caught, so
            // one failed send does not stop the rest, and the client is disposed in finally.
            foreach (var sEmailAdress in lstEmailAdresses)
            {
                if (!string.IsNullOrEmpty(sEmailAdress))
                {
                    Console.WriteLine("Email : " + sEmailAdress);
                    SmtpClient smtpClient = new SmtpClient();
                    MailMessage message = new MailMessage();
                    // The MailAddress constructor throws on a malformed From or ReplyTo value.
                    // These calls sit outside the try around Send, so such input ends Execute with
                    // an exception.
                    message.From = new MailAddress(sSenderAdress);

                    message.To.Add(sEmailAdress);
                    if (!string.IsNullOrEmpty(sCC))
                    {
                        // CC is added to every message, so a CC recipient gets one copy per
                        // resolved address; for example, three addresses give three copies.
                        message.CC.Add(sCC);
                    }
                    if (!string.IsNullOrEmpty(sSubject))
                    {
                        message.Subject = sSubject;
                    }
                    if (!string.IsNullOrEmpty(_sBody))
                    {
                        message.Body = _sBody;
                    }
                    // When ReplyTo is empty, Reply-To falls back to the From address.
                    if (!string.IsNullOrEmpty(sSender))
                    {
                        message.ReplyToList.Add(new MailAddress(sSender));
                    }
                    else
                    {
                        message.ReplyToList.Add(new MailAddress(sSenderAdress));
                    }
                    // Credentials are set only for AUTH_TYPE.AUTH_LOGIN; with any other value the
                    // client sends without setting credentials.
                    if (Authentifizierung.Equals(AUTH_TYPE.AUTH_LOGIN))
                    {
                        NetworkCredential credential = new NetworkCredential();
                        credential.UserName = Username;
                        credential.Password = Passwd;
                        smtpClient.Credentials = credential;
                    }
                    // Host and port are taken from the properties rather than the locals read at
                    // the start; both hold the same values.
                    smtpClient.EnableSsl = EnableSSL;
                    smtpClient.Host = SmtpHost;
                    smtpClient.Port = this.Port;
                    try
                    {
                        smtpClient.Send(message);
                    }
                    catch (Exception e) { }
                    finally
                    {
                        smtpClient.Dispose();
                    }
                }
            }

            
        }

    }

    /// <summary>
    /// Converter fürShow und ShowExpanded
    /// </summary>
    public class EnumToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Returns true only when the parameter equals the bound value, and Equals is called on the
        /// parameter, so it must not be null. Two identical enum values give true, while values of
        /// different types, such as a string and an enum, compare unequal.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter.Equals(value))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the parameter whatever the incoming value is, so false from the control also
        /// writes the parameter back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return parameter;
        }
    }

}
