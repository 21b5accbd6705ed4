/*
 * Wraps strings with a chosen text encoding. ExtentedStringWriter is a StringWriter whose Encoding
 * property reports the encoding passed in, not the writer's default. ExtentedStringReader pushes
 * its string through that encoding once when it is built and returns the result from ToString.
 */
using System.IO;
using System.Text;
namespace UAManagement.Serializer
{
    public sealed class ExtentedStringWriter : StringWriter
    {
        private readonly Encoding stringWriterEncoding;

        public ExtentedStringWriter(StringBuilder builder, Encoding desiredEncoding) : base(builder)
        {
            stringWriterEncoding = desiredEncoding;
        }

        public override Encoding Encoding
        {
            get
            {
                return stringWriterEncoding;
            }
        }
    }

    public class ExtentedStringReader
    {
        public Encoding Encoding
        {
            get
            {
                return this._encoding;
            }
            set
            {
                if (value != null)
                    this._encoding = value;
            }
        }

        public ExtentedStringReader(string str, Encoding encoding)
        {
            this._encoding = encoding;
            // Converting to bytes and back replaces characters the encoding cannot hold; with
            // ASCII, for example, 'ü' comes back as '?'. A null encoding fails at GetBytes.
            // Setting Encoding later does not convert the stored string again.
            this.str = this._encoding.GetString(this._encoding.GetBytes(str));
        }

        public override string ToString()
        {
            return this.str;
        }

        private string str;

        private Encoding _encoding = Encoding.UTF8;
    }
}
