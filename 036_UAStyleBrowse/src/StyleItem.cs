/*
 * Holds one style entry: a description, a style file path, a format string, an explorer thumbnail,
 * and 4x3 and 16x9 preview images with their file names. Items are built with the five-argument
 * constructor, with the copy constructor, or with the default constructor and then the property
 * setters. StyleOption is a two-value enum that this class does not use.
 */
using System.Drawing;

namespace UAStyleBrowse
{
	/// <summary>
	/// StyleItem
	/// </summary>
	public class StyleItem
	{
		// member variables
		Image m_ExplorerThumbnail;

		/// <summary>
		/// Each preview image is paired with a file name field. Only the property setter fills the
		/// file name.
		/// </summary>
		Image m_PreviewThumbnail_4x3;
		string m_strPreview4x3Filename;

		Image m_PreviewThumbnail_16x9;
		string m_strPreview16x9Filename;

		/// <summary>
		/// These three start as empty strings, so a default-constructed item returns "" rather than
		/// null. The two preview file name fields have no initializer and stay null until set.
		/// </summary>
		string m_format = string.Empty;
		string m_StyleFile = string.Empty;
		string m_description = string.Empty;

		#region Properties

		/// <summary>
		/// Format property
		/// </summary>
		public string Format
		{
			set
			{
				m_format = value;
			}
			get
			{
				return m_format;
			}
		}

		/// <summary>
		/// StyleFile Property
		/// </summary>
		public string StyleFile
		{
			set
			{
				m_StyleFile = value;
			}
			get
			{
				return m_StyleFile;
			}
		}

		/// <summary>
		/// Description Property
		/// </summary>
		public string Description
		{
			set
			{
				m_description = value;
			}
			get
			{
				return m_description;
			}
		}

		/// <summary>
		/// ExplorerThumbnail Property
		/// </summary>
		public Image ExplorerThumbnail
		{
			set
			{
				m_ExplorerThumbnail = value;
			}
			get
			{
				return m_ExplorerThumbnail;
			}
		}

		/// <summary>
		/// PreviewThumbnail_4x3 Property
		/// </summary>
		public Image PreviewThumbnail_4x3
		{
			set
			{
				m_PreviewThumbnail_4x3 = value;
			}
			get
			{
				return m_PreviewThumbnail_4x3;
			}
		}

		/// <summary>
		/// StrPreview4x3Filename Property
		/// </summary>
		public string StrPreview4x3Filename
		{
			set
			{
				m_strPreview4x3Filename = value;
			}
			get
			{
				return m_strPreview4x3Filename;
			}
		}

		/// <summary>
		/// PreviewThumbnail_16x9 Property
		/// </summary>
		public Image PreviewThumbnail_16x9
		{
			set
			{
				m_PreviewThumbnail_16x9 = value;
			}
			get
			{
				return m_PreviewThumbnail_16x9;
			}
		}

		/// <summary>
		/// StrPreview16x9Filename Property
		/// </summary>
		public string StrPreview16x9Filename
		{
			set
			{
				m_strPreview16x9Filename = value;
			}
			get
			{
				return m_strPreview16x9Filename;
			}
		}

		#endregion Properties

		#region Constructors and Destructor

		/// <summary>
		/// public constructor
		/// </summary>
		public StyleItem( string strDescription, string strStyleFile, Image explorerThumb, Image preview4x3, Image preview16x9 )
		{
			// Format and both preview file names keep their defaults here ("", null, null).
			// Callers that need them must set them afterwards.
			Description = strDescription;
			StyleFile = strStyleFile;
			ExplorerThumbnail = explorerThumb;
			PreviewThumbnail_4x3 = preview4x3;
			PreviewThumbnail_16x9 = preview16x9;
		}

		/// <summary>
		/// public Copy Constructor
		/// </summary>
		/// <param name="obj"></param>
		public StyleItem( StyleItem obj )
		{
			// obj must not be null. The images are copied as references, so both items share the
			// same Image objects, and disposing one affects the other.
			Description = obj.Description;
			StyleFile = obj.StyleFile;
			ExplorerThumbnail = obj.ExplorerThumbnail;
			// This reads obj's private fields directly, which C# allows within the same class.
			PreviewThumbnail_4x3 = obj.m_PreviewThumbnail_4x3;
			PreviewThumbnail_16x9 = obj.m_PreviewThumbnail_16x9;
			Format = obj.Format;
			StrPreview4x3Filename = obj.StrPreview4x3Filename;
			StrPreview16x9Filename = obj.StrPreview16x9Filename;
		}

		/// <summary>
		/// public default constructor
		/// </summary>
		public StyleItem()
		{
		}

		#endregion Constructors and Destructor
	}

	public enum StyleOption { DEFAULT, CUSTOM }
}
