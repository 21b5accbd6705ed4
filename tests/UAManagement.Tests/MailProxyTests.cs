using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PoppyLib;
using UAManagement.Helpers;
using Xunit;

namespace UAManagement.Tests
{
    public class MailProxyTests
    {
        // A POP3 mailbox on loopback that answers each command and keeps the command lines it got;
        // with offerTls it lists STLS among its capabilities and refuses it when asked.
        private static List<string> SignInOnPop3(bool offerTls, out Exception error)
        {
            var lines = new List<string>();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = new Thread(() =>
            {
                using (TcpClient tcp = listener.AcceptTcpClient())
                using (var reader = new StreamReader(tcp.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(tcp.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    writer.WriteLine("+OK ready");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        lock (lines) lines.Add(line);
                        string cmd = line.Split(' ')[0].ToUpperInvariant();
                        if (cmd == "CAPA")
                            writer.Write(offerTls ? "+OK\r\nUSER\r\nSTLS\r\n.\r\n" : "+OK\r\nUSER\r\n.\r\n");
                        else if (cmd == "STLS")
                            writer.WriteLine("-ERR not now");
                        else if (cmd == "STAT")
                            writer.WriteLine("+OK 0 0");
                        else if (cmd == "UIDL" || cmd == "LIST")
                            writer.Write("+OK\r\n.\r\n");
                        else
                            writer.WriteLine("+OK");
                        if (cmd == "QUIT")
                            break;
                    }
                }
            }) { IsBackground = true };
            server.Start();

            error = null;
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var proxy = new MailProxy("127.0.0.1", port, false, null, "ablage", new Blowfish("BLOWFISH_KEY_PLACEHOLDER").Encrypt("geheim"));
            try { proxy.ConnectAndAuthenticate(); }
            catch (Exception ex) { error = ex; }
            finally
            {
                try { proxy.Dispose(); } catch (Exception) { }
                server.Join(10000);
                listener.Stop();
            }
            lock (lines) return new List<string>(lines);
        }

        [Fact]
        public void WithoutSslThePasswordGoesOnlyOverTlsWhereTheServerOffersIt()
        {
            Exception error;
            List<string> plain = SignInOnPop3(false, out error);
            Assert.Null(error);
            Assert.Contains("PASS geheim", plain);

            List<string> offering = SignInOnPop3(true, out error);
            Assert.Contains("STLS", offering);
            Assert.DoesNotContain(offering, l => l.StartsWith("PASS", StringComparison.OrdinalIgnoreCase));
        }
    }
}
