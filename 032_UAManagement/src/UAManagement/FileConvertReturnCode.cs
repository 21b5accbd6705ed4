/*
 * Maps a file conversion return code to a German message text that can be shown to a user or
 * logged.
 */
using System;
using UAManagement.Logging;

namespace UAManagement
{
	public class FileConvertReturnCode
	{
		/// <summary>
		/// Ermittlung des Fehlertexts für den übergebenen Fehlercode.
		/// </summary>
		/// <param name="fileConvertReturnCode"></param>
		/// <returns></returns>
		public static string GetErrorStringFromCode(FileConverterReturnCodes fileConvertReturnCode)
		{
			switch (fileConvertReturnCode)
			{
				case FileConverterReturnCodes.ARGUMENT_ERROR:
					return "Fehler bei der Übergabe der Argumente";

				case FileConverterReturnCodes.ARGUMENT_ERROR_FILENAME_EMPTY:
					return "Übergebene Dateiname ist nicht gesetzt";

				case FileConverterReturnCodes.ARGUMENT_ERROR_TMPDIR_EMPTY:
					return "Auslagerungsverzeichnis ist nicht gesetzt";

				case FileConverterReturnCodes.PDF_CANT_DECRYPT:
					return "Datei kann nicht entschlüsselt werden";

				case FileConverterReturnCodes.PDF_SET_PASSWD_FAILED:
					return "Setzen des Passworts schlug fehl";

				case FileConverterReturnCodes.PDF_IS_PORTFOLIO:
					// This text contains a line break followed by a tab, so it is shown as two
					// lines with the second one indented.
					return "Das direkte Einladen von PDF-Portfolio wird nicht unterstützt.\n\tBitte extrahieren Sie die gewünschten Dateien mit einem PDF Reader.";

				case FileConverterReturnCodes.PDF_CANT_SAVE_OUTPUTFILENAME:
					return "Ausgabedatei konnte nicht gespeichert werden";

				case FileConverterReturnCodes.OK:
					return String.Empty;

				// Any code without its own case returns an empty string, just as OK does, so
				// callers cannot tell success from an unmapped error by the text alone.
				default:
					return string.Empty;
			}
		}
	}
}
