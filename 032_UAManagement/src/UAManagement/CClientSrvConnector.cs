using MimeKit;
using System;
using UAManagement;
using UAManagement.Logging;
using UAManagement.Server;

namespace UAManagement
{
	[System.Diagnostics.DebuggerDisplay("Filename = {Filename}")]
	public class ArcDocEntry
	{
		public string Filename { get; set; }
	}

	public class ServerStatistik
	{
		public Int32 DocumentCount { get; set; }
		public Int32 FullTextCount { get; set; }
		public Int32 AnnotationCount { get; set; }
	}

	public class UADocSrvClientManager<T> : IDisposable where T : UADocSrv.IUADocSrvBase
	{
		/// <summary>
		/// Sent to the server in Dispose to clear this client's archive directory.
		/// </summary>
		private readonly String _ClientId = String.Empty;

		private ClientError _error;

		public ClientError Error
		{
			get { return _error; }
		}

		public T Service { get; private set; }

		private Server.ServerInfo _serverInfo;

		public Server.ServerInfo DocServerInfo
		{
			get { return _serverInfo; }
		}

		public String ClientId
		{
			get { return _ClientId; }
		}

		/// <summary>
		/// GetClient runs before info and the id are stored. Service ends up default(T) whenever a
		/// probe fails.
		/// </summary>
		public UADocSrvClientManager(Server.ServerInfo info, String sClientId)
		{
			Service = GetClient(info);
			_serverInfo = info;
			_ClientId = sClientId;
		}

		private T GetClient(Server.ServerInfo info)
		{
			System.ServiceModel.ChannelFactory<T> cFactory = null;
			T client = default(T);

			String sInterfaceName = typeof(T).Name;
			System.Uri uri = new System.Uri("http://" + info.HOST + ":" + info.PORT.ToString() + "/UADocSrv");
			System.ServiceModel.EndpointAddress remoteAddress = null;
			System.ServiceModel.WSHttpBinding wsFileBinding = new System.ServiceModel.WSHttpBinding();
			remoteAddress = new System.ServiceModel.EndpointAddress(uri);
			// The unsecured path switches to MTOM encoding, while the secured path keeps the
			// binding's default encoding. Both raise MaxReceivedMessageSize to Int32.MaxValue and
			// every reader quota to 150000000.
			if (!info.SECURITY)
			{

				wsFileBinding.MessageEncoding = System.ServiceModel.WSMessageEncoding.Mtom;

				wsFileBinding.Security.Mode = System.ServiceModel.SecurityMode.None;
				wsFileBinding.MaxReceivedMessageSize = 2147483647;

				wsFileBinding.ReaderQuotas.MaxArrayLength = 150000000;
				wsFileBinding.ReaderQuotas.MaxBytesPerRead = 150000000;
				wsFileBinding.ReaderQuotas.MaxNameTableCharCount = 150000000;
				wsFileBinding.ReaderQuotas.MaxStringContentLength = 150000000;

				cFactory = new System.ServiceModel.ChannelFactory<T>(wsFileBinding, remoteAddress);

			}
			else
			{
				// FINGERABDRUCK is given as the DNS identity the server is expected to present.
				remoteAddress = new System.ServiceModel.EndpointAddress(uri, System.ServiceModel.EndpointIdentity.CreateDnsIdentity(info.FINGERABDRUCK));
				wsFileBinding.Security.Mode = System.ServiceModel.SecurityMode.Message;
				wsFileBinding.Security.Message.ClientCredentialType = System.ServiceModel.MessageCredentialType.UserName;
				wsFileBinding.MaxReceivedMessageSize = 2147483647;


				wsFileBinding.ReaderQuotas.MaxArrayLength = 150000000;
				wsFileBinding.ReaderQuotas.MaxBytesPerRead = 150000000;
				wsFileBinding.ReaderQuotas.MaxNameTableCharCount = 150000000;
				wsFileBinding.ReaderQuotas.MaxStringContentLength = 150000000;

				cFactory = new System.ServiceModel.ChannelFactory<T>(wsFileBinding, remoteAddress);
				// As the job server's clients do (UAWCF): the certificate is validated when the server's
				// entry asks for it (ValidateClientWithChainTrust), else not.
				if (info.ValidateClientWithChainTrust == 1)
				{
					// PeerOrChainTrust accepts a certificate from the trusted-people store or one
					// that chains to a trusted root, and revocation is not checked.
					cFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.PeerOrChainTrust;
					cFactory.Credentials.ServiceCertificate.Authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
				}
				else
				{
					// With validation mode None, the server certificate is not validated at all.
					cFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
				}

				cFactory.Credentials.UserName.UserName = "dralalio";
				cFactory.Credentials.UserName.Password = "<PASSWORD>";
			}
			Helpers.CHelpFunctions.SetBindingTimouts(wsFileBinding);

			// CreateChannel does not contact the server; the Alive call below is the first real
			// request.
			client = cFactory.CreateChannel();
			// Any exception from Alive is reported as NOT_RUNNING.
			try
			{
				if (client != null)
					client.Alive();
			}
			catch (Exception)
			{
				_error = ClientError.NOT_RUNNING;
				return default(T);
			}

			// A true result from IsShuttingDown gives ISSHUTTINGDOWN, while an exception here
			// gives UNDEFINED.
			try
			{
				if (client != null)
					if (client.IsShuttingDown())
					{
						_error = ClientError.ISSHUTTINGDOWN;
						return default(T);
					}
			}
			catch (Exception)
			{
				_error = ClientError.UNDEFINED;
				return default(T);
			}

			// Prüfe min. Versionsanforderungen
			try
			{
				// A client version of 2.1 against a server version of 2.0 fails this check.
				// Exceptions here are swallowed, so the client is still returned if the version
				// query itself fails.
				System.Version serverVersion = client.GetInternalVersion();
				if (InternalServerVersions.UADocSrvVersion > serverVersion)
				{
					LogPool.Get(ProductName.FIX_UADocSrv).WriteLogEntry(LogEntryType.ERROR, string.Format("Client-Version ist größer als die DocumentServer Version.\n\tClient-Version: {0} - Server-Version: {1}\nBitte aktualisieren Sie den DocumentServer.", InternalServerVersions.UADocSrvVersion, serverVersion));
					_error = ClientError.VERSION_MISMATCH;
					return default(T);
				}
			}
			catch (Exception)
			{ }

			return client;
		}		

		/// <summary>
		/// Service must be a channel proxy implementing IUADocSrvTransfer, or the casts throw. A
		/// faulted channel is aborted because Close would fail on it.
		/// </summary>
		public void Dispose()
		{
			if (Service != null)
			{
				if (((System.ServiceModel.IClientChannel)Service).State == System.ServiceModel.CommunicationState.Opened)
					((UADocSrv.IUADocSrvTransfer)Service).ClearArcClientDirectory(_ClientId);
				if (((System.ServiceModel.IClientChannel)Service).State == System.ServiceModel.CommunicationState.Faulted)
					((System.ServiceModel.IClientChannel)Service).Abort();
				else
					((System.ServiceModel.IClientChannel)Service).Close();
			}
		}
	}
}
