/*
 * Holds a tag string and a System.Version, both set once in the constructor and exposed as
 * read-only properties.
 */
using System;

namespace UAManagement.VersionInfoHelper
{
    [System.Diagnostics.DebuggerDisplay("UATag={UATag}, UAVersion = {UAVersion}")]
    public class VersionInfo
    {
        public string UATag { get; }
        public Version UAVersion { get; }

        public VersionInfo(string sUATag, Version vUAVersion)
        {
            UATag = sUATag;
            UAVersion = vUAVersion;
        }
    }
}
