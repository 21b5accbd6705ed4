/*
 * Gets Windows shell icons through SHGetFileInfo, either for a file path at construction or for a
 * file extension on demand. Both routes copy the native icon into a managed Icon with Clone and
 * then free the native handle with DestroyIcon. The copies therefore stay valid on their own.
 * Win32 and Shell32 declare the same shell function with unsigned and signed parameters, and each
 * call site uses the constants of the class it calls through.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using common_cs.Properties;

namespace common_cs
{
    internal class Win32
    {
        public const uint SHGFI_ICON             = 0x000000100;     // get icon
        /// <summary>
        /// Zero, so OR-ing it into the flags changes nothing; large is the default size.
        /// </summary>
        public const uint SHGFI_LARGEICON        = 0x000000000;     // get large icon
        public const uint SHGFI_SMALLICON        = 0x000000001;     // get small icon

        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, 
                                                  ref Shell32.SHFILEINFO psfi, uint cbSizeFileInfo,
                                                  uint uFlags);

        [DllImport("User32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }

    internal class Shell32
    {
        public const int FILE_ATTRIBUTE_NORMAL = 0x00000080;
        public const int SHGFI_ICON = 0x000000100; // get icon
        public const int SHGFI_SMALLICON = 0x000000001; // get small icon
        public const int SHGFI_LARGEICON = 0x000000000; // get large icon
        public const int SHGFI_USEFILEATTRIBUTES = 0x000000010;
        public const int MAX_PATH = 260;

        /// <summary>
        /// The string buffers are marshalled inline as 260 and 80 UTF-16 characters, matching the
        /// native structure's fixed arrays.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEINFO
        {
            public int hIcon;

            public int iIcon;

            public int dwAttributes;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        [DllImport("shell32.dll")]
        public static extern int SHGetFileInfo(string pszPath, int dwFileAttributes,
        [MarshalAs(UnmanagedType.Struct)] ref SHFILEINFO psfi, int cbFileInfo, int uFlags);
    }

    public class GetMimeTypeIcon
    {
        // 04.03.2013 Optimierung MimeType-Icon-Bestimmung: Datei muss für die Verwendung in SHGetFileInfo nicht beschrieben sein!
        public GetMimeTypeIcon()
        {
        }

        /// <summary>
        /// Without SHGFI_USEFILEATTRIBUTES the shell examines the path itself. Two calls get the
        /// small and the large icon. On any exception a message box shows the details, and the
        /// icons not yet assigned stay null.
        /// </summary>
        public GetMimeTypeIcon(string fName)
        {
            try
            {
                var smallIconInfo = new Shell32.SHFILEINFO();

                Win32.SHGetFileInfo(fName, 0, ref smallIconInfo,
                    (uint)Marshal.SizeOf(smallIconInfo),
                    Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON);

                var largeIconInfo = new Shell32.SHFILEINFO();

                Win32.SHGetFileInfo(fName, 0, ref largeIconInfo,
                    (uint)Marshal.SizeOf(largeIconInfo),
                    Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON);

                // Icon.FromHandle does not own the handle, so the icon is cloned before the handle
                // is destroyed on the next line.
                m_SmallMimeTypeIcon = Icon.FromHandle(new IntPtr(smallIconInfo.hIcon)).Clone
                    () as Icon;

                Win32.DestroyIcon(new IntPtr(smallIconInfo.hIcon));

                m_LargeMimeTypeIcon = Icon.FromHandle(new IntPtr(largeIconInfo.hIcon)).Clone
                    () as Icon;

                Win32.DestroyIcon(new IntPtr(largeIconInfo.hIcon));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private Icon m_LargeMimeTypeIcon;
        private Icon m_SmallMimeTypeIcon;

        public Icon SmallMimeTypeIcon
        {
            get { return m_SmallMimeTypeIcon; }
            set { m_SmallMimeTypeIcon = value; }
        }

        public Icon LargeMimeTypeIcon
        {
            get { return m_LargeMimeTypeIcon; }
            set { m_LargeMimeTypeIcon = value; }
        }

        /// <summary>
        /// A null key throws on ToUpper. ".xml" in any letter case returns a copy of the embedded
        /// XML icon instead of the shell's icon.
        /// </summary>
        public Icon GetByExtension(string key)
        {
            if (key.ToUpper() != ".XML")
            {
                var shfi = new Shell32.SHFILEINFO();
                // SHGFI_USEFILEATTRIBUTES makes the shell resolve the icon from the name alone, so
                // no such file has to exist. No size flag is set, so the large icon is returned.
                Shell32.SHGetFileInfo(key, 0, ref shfi, Marshal.SizeOf(shfi),
                    Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES);

                var icon = Icon.FromHandle((IntPtr)shfi.hIcon).Clone() as Icon;

                Win32.DestroyIcon((IntPtr)shfi.hIcon);

                return icon;
            }

            return Resources.XML_Icon.Clone() as Icon;
        }
    }
}
