// Missing own type: Dralalio.IO.Csv.CsvReader, the forward-only delimited-text reader with which
// CSVImporter.BuildSourceTable fills its source table: header line optional, configurable field
// separator, quote (group) character, escape character inside quotes and comment character; a
// quoted field may hold separators and line breaks. Only the members CSVImporter calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dralalio.IO.Csv
{
    public class CsvReader : IDisposable
    {
        private readonly TextReader _reader;
        private readonly bool _hasHeaders;
        private readonly char _delimiter;
        private readonly char _quote;
        private readonly char _escape;
        private readonly char _comment;
        private readonly bool _trimSpaces;
        private bool _enumerateSameNameColumns;
        private bool _initialized;
        private string[] _headers;
        private string[] _pending;   // first data record, read ahead to learn FieldCount
        private string[] _current;
        private int _fieldCount;

        public CsvReader(TextReader reader, bool hasHeaders, char delimiter, char quote, char escape, char comment, bool trimSpaces, int bufferSize)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            _reader = reader;
            _hasHeaders = hasHeaders;
            _delimiter = delimiter;
            _quote = quote;
            _escape = escape;
            _comment = comment;
            _trimSpaces = trimSpaces;
        }

        /// <summary>When set, a header name that occurs again gets a running number ("Name", "Name_2", ...).</summary>
        public void SetEnumerateSameNameColumnsFlag(bool bEnumerate)
        {
            _enumerateSameNameColumns = bEnumerate;
        }

        /// <summary>Number of fields: that of the header line, or of the first record without headers.</summary>
        public int FieldCount
        {
            get { Init(); return _fieldCount; }
        }

        public string[] GetFieldHeaders()
        {
            Init();
            return _headers == null ? new string[0] : (string[])_headers.Clone();
        }

        public bool ReadNextRecord()
        {
            Init();
            if (_pending != null)
            {
                _current = _pending;
                _pending = null;
            }
            else
            {
                _current = ReadRecord();
            }
            return _current != null;
        }

        /// <summary>Field of the current record; a record with fewer fields raises an error.</summary>
        public string this[int field]
        {
            get
            {
                if (_current == null)
                    throw new InvalidOperationException("Kein aktueller Datensatz.");
                if (field < 0 || field >= _current.Length)
                    throw new IndexOutOfRangeException(string.Format("Datensatz hat kein Feld {0} (Felder: {1}).", field, _current.Length));
                return _current[field];
            }
        }

        public void Dispose()
        {
            _reader.Dispose();
        }

        private void Init()
        {
            if (_initialized)
                return;
            _initialized = true;
            if (_hasHeaders)
            {
                _headers = ReadRecord() ?? new string[0];
                if (_enumerateSameNameColumns)
                    NumberSameNames(_headers);
                _fieldCount = _headers.Length;
            }
            else
            {
                _pending = ReadRecord();
                _fieldCount = _pending == null ? 0 : _pending.Length;
            }
        }

        private static void NumberSameNames(string[] headers)
        {
            var seen = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < headers.Length; i++)
            {
                string name = headers[i] ?? string.Empty;
                if (name.Length == 0)
                    continue;
                int n;
                if (seen.TryGetValue(name, out n))
                {
                    n++;
                    seen[name] = n;
                    headers[i] = name + "_" + n;
                }
                else
                {
                    seen[name] = 1;
                }
            }
        }

        /// <summary>Next record, skipping empty and comment lines; null at the end of the text.</summary>
        private string[] ReadRecord()
        {
            while (true)
            {
                int c = _reader.Peek();
                if (c < 0)
                    return null;
                if (c == '\r' || c == '\n')
                {
                    ReadLineEnd();
                    continue;
                }
                if (c == _comment)
                {
                    _reader.ReadLine();
                    continue;
                }
                break;
            }

            var fields = new List<string>();
            var sb = new StringBuilder();
            bool inQuotes = false;
            bool wasQuoted = false;
            while (true)
            {
                int c = _reader.Read();
                if (c < 0)
                {
                    fields.Add(Finish(sb, wasQuoted));
                    break;
                }
                char ch = (char)c;
                if (inQuotes)
                {
                    if (ch == _escape && _escape != _quote && _reader.Peek() == _quote)
                    {
                        sb.Append((char)_reader.Read());
                    }
                    else if (ch == _quote)
                    {
                        if (_reader.Peek() == _quote)
                            sb.Append((char)_reader.Read());
                        else
                            inQuotes = false;
                    }
                    else
                    {
                        sb.Append(ch);
                    }
                }
                else if (ch == _quote && sb.ToString().Trim().Length == 0)
                {
                    sb.Length = 0;
                    inQuotes = true;
                    wasQuoted = true;
                }
                else if (ch == _delimiter)
                {
                    fields.Add(Finish(sb, wasQuoted));
                    sb.Length = 0;
                    wasQuoted = false;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && _reader.Peek() == '\n')
                        _reader.Read();
                    fields.Add(Finish(sb, wasQuoted));
                    break;
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return fields.ToArray();
        }

        private string Finish(StringBuilder sb, bool wasQuoted)
        {
            string s = sb.ToString();
            return _trimSpaces && !wasQuoted ? s.Trim() : s;
        }

        private void ReadLineEnd()
        {
            int c = _reader.Read();
            if (c == '\r' && _reader.Peek() == '\n')
                _reader.Read();
        }
    }
}
