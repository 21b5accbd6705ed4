/*
 * Carries a status text and a progress number, and turns them into a single text;number string and
 * back, so FromString can read ToString output as long as the text holds no semicolon.
 */
namespace common_cs.SessionMng
{
    public class StatusValue
    {
        /// <summary>
        /// Aktueller Arbeitsstatus
        /// </summary>
        public string statusText = "";  

        /// <summary>
        /// Prozentualer Fortschritt zw. 0 und 100
        /// </summary>
        public int process = 0;
        
        /// <summary>
        /// serialize data
        /// </summary>
        public override string ToString()
        {
            return statusText + ";" + process.ToString();
        }

        /// <summary>
        /// deserialize data
        /// </summary>
        public static StatusValue FromString(string value)
        {
            try
            {

                string sValue = value;
                if (string.IsNullOrEmpty(value))
                    throw new System.FormatException();
                string[] data = sValue.Split(';');
                // A semicolon inside the text gives more than two parts and is rejected;
                // "Loading;40" yields text Loading and progress 40.
                if (data == null || data.Length != 2)
                    throw new System.FormatException();

                int process = 0;
                if (!(int.TryParse(data[1], out process)))
                    throw new System.FormatException();
                StatusValue s = new StatusValue();
                s.process = process;
                s.statusText = data[0];
                return s;
            }
            catch (System.FormatException)
            {
                // Null or empty input, a part count other than two and a non-integer progress all
                // raise FormatException, which is replaced here by one naming the expected format.
                throw new System.FormatException("Format: [Statustext];[Fortschritt]");
            }
        }

    }
}
