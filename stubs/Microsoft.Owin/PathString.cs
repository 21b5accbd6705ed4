// Stand-in for Katana's Microsoft.Owin.PathString, written from the callers
// (048 Startup: Request.Path.StartsWithSegments(new PathString("/api/arc"))).
using System;
using System.Linq;

namespace Microsoft.Owin
{
    /// <summary>An unescaped request path; empty or starting with "/".</summary>
    public struct PathString : IEquatable<PathString>
    {
        private readonly string _value;

        public PathString(string value)
        {
            if (!string.IsNullOrEmpty(value) && value[0] != '/')
                throw new ArgumentException("The path must start with '/'.", "value");
            _value = value;
        }

        public static readonly PathString Empty = new PathString(string.Empty);

        public string Value { get { return _value; } }

        public bool HasValue { get { return !string.IsNullOrEmpty(_value); } }

        /// <summary>
        /// True when this path equals <paramref name="other"/> or continues it with a "/" segment
        /// ("/api/arc" and "/api/arc/x" match "/api/arc", "/api/archive" does not); ignores case.
        /// </summary>
        public bool StartsWithSegments(PathString other)
        {
            string value = _value ?? "";
            string prefix = (other.Value ?? "").TrimEnd('/');
            if (!value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) return false;
            return value.Length == prefix.Length || value[prefix.Length] == '/';
        }

        /// <summary>The path with each segment escaped for use in a URI.</summary>
        public string ToUriComponent()
        {
            if (string.IsNullOrEmpty(_value)) return "";
            return string.Join("/", _value.Split('/').Select(Uri.EscapeDataString));
        }

        public bool Equals(PathString other)
        {
            return string.Equals(_value ?? "", other._value ?? "", StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return obj is PathString && Equals((PathString)obj);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(_value ?? "");
        }

        public static bool operator ==(PathString left, PathString right) { return left.Equals(right); }
        public static bool operator !=(PathString left, PathString right) { return !left.Equals(right); }

        public override string ToString()
        {
            return _value ?? "";
        }
    }
}
