// Missing own type: Dralalio.IO.Csv.CachedCsvReader, with which CWatchArc reads its
// definition files: a delimited text with a header line, all records read at once (ToArray) and the
// columns found by header name (GetFieldIndex). Fields may be enclosed in double quotes, a doubled
// quote inside stands for one quote, and a quoted field may span lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dralalio.IO.Csv
{
    public class CachedCsvReader : IDisposable
    {
        private readonly TextReader _reader;
        private readonly bool _hasHeaders;
        private readonly char _delimiter;
        private string[] _headers;
        private List<string[]> _records;

        public CachedCsvReader(TextReader reader, bool hasHeaders, char delimiter)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            _reader = reader;
            _hasHeaders = hasHeaders;
            _delimiter = delimiter;
        }

        /// <summary>All records after the header line; every record has as many fields as it has in the file.</summary>
        public string[][] ToArray()
        {
            ReadAll();
            return _records.ToArray();
        }

        /// <summary>Position of the column with this header (case ignored); -1 when there is none.</summary>
        public int GetFieldIndex(string header)
        {
            ReadAll();
            if (_headers == null)
                return -1;
            for (int i = 0; i < _headers.Length; i++)
            {
                if (string.Equals(_headers[i], header, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private void ReadAll()
        {
            if (_records != null)
                return;
            _records = new List<string[]>();
            string[] record;
            bool first = true;
            while ((record = ReadRecord()) != null)
            {
                if (first && _hasHeaders)
                {
                    for (int i = 0; i < record.Length; i++)
                        record[i] = record[i].Trim();
                    _headers = record;
                }
                else if (!(record.Length == 1 && record[0].Length == 0))
                    _records.Add(record);
                first = false;
            }
        }

        private string[] ReadRecord()
        {
            string line = _reader.ReadLine();
            if (line == null)
                return null;
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            int i = 0;
            while (true)
            {
                if (i >= line.Length)
                {
                    if (inQuotes)
                    {
                        // A quoted field continues on the next line.
                        string next = _reader.ReadLine();
                        if (next == null)
                            break;
                        field.Append(Environment.NewLine);
                        line = next;
                        i = 0;
                        continue;
                    }
                    break;
                }
                char c = line[i];
                if (inQuotes)
                {
                    if (c == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                            inQuotes = false;
                    }
                    else
                        field.Append(c);
                }
                else if (c == '"' && field.Length == 0)
                    inQuotes = true;
                else if (c == _delimiter)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                    field.Append(c);
                i++;
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }
}
