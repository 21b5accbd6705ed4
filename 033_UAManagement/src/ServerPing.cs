namespace UAManagement
{
    public class ServerPing
    {
        /// <summary>
        /// In milliseconds: 600000 ms is 10 minutes.
        /// </summary>
        public const int Delay = 600000; //10 Minuten der Server-Ping ruft.
    }
}
