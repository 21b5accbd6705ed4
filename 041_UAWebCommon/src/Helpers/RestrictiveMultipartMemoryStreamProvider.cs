using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UAWebCommon.Helpers
{
	/// <summary>
	/// Allows postprocessing for multipart form parsing.
	/// <para>
	/// The postprocessing will reject files with certain file extensions from upload.
	/// </para>
	/// </summary>
	public class RestrictiveMultipartMemoryStreamProvider : MultipartMemoryStreamProvider
	{
		/// <summary>
		/// Returns the stream used to store the data of this part.
		/// <para>
		/// Returns a <c>Null stream</c> if not a supported document type is uploaded.
		/// </para>
		/// </summary>
		public override Stream GetStream(HttpContent parent, HttpContentHeaders headers)
		{
			string[] allowedExtension = new string[] { "pdf", "doc", "tif", "jpg", "jpeg", "png" };

			// Parts without a file name are ordinary form fields and are kept as they are.
			if (headers.ContentDisposition.FileName == null)
			{
				return base.GetStream(parent, headers);
			}

			// The file name may arrive quoted in the header; the quotes are stripped so they do
			// not end up in the extension.
			string filename = headers.ContentDisposition.FileName.Replace("\"", string.Empty);

			if (filename.IndexOf('.') < 0)
			{
				// Data written to Stream.Null is discarded, so rejected parts take no memory.
				return Stream.Null;
			}
			else
			{
				// Only the text after the last dot counts, so "scan.v2.PDF" yields "PDF" and
				// matches "pdf" because the comparison ignores case.
				string extension = filename.Split('.').Last();

				if (!allowedExtension.Any(i => i.Equals(extension, StringComparison.InvariantCultureIgnoreCase)))
				{
					return Stream.Null;
				}
			}

			return base.GetStream(parent, headers);
		}
	}
}
