/*
 * Holds the list of file extensions, each written in lowercase with a leading dot.
 */
using System.Collections.Generic;

namespace WELTADOR.Services.JCService
{
    public class JCServiceSupportedFileTypes
    {
        /// <summary>
        /// The field is public, static and writable, so any code can change or replace the list
        /// while the program runs.
        /// </summary>
        public static List<string> SupportedFileTypes = new List<string>
        {
            ".tif",
            ".dwtiff",
            ".dwtif",
            ".tiff",
            ".pdf",
            ".jpg",
            ".bmp",
            ".doc",
            ".xls",
            ".docx",
            ".xlsx",
            ".gif",
            ".jpeg",
            ".png",
            ".xpm",
            ".xbm"
        };
    }
}
