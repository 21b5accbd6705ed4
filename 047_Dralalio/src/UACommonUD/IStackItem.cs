using Dralalio.Context;
using common_cs;
using System.Collections.Generic;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Common node of a stack tree: page, document, folder or stack. Parent links upward and
	/// ItemCollection holds the children.
	/// </summary>
	public interface IStackItem
	{
		string Name { get; }
		CUserContext UserContext { get; }
		CSystemContext SystemContext { get; }
		CMandantContext MandantContext { get; }
		bool IsFolder { get; }
		/// <summary>
		/// Position among the siblings; it can be set, so reordering changes it.
		/// </summary>
		int Pos { get; set; }
		string Guid { get; }
		/// <summary>
		/// When true, operations should report failures through return values and not show a
		/// dialog.
		/// </summary>
		bool SuppressMessageBox { get; set; }
		UniarchModul Modul { get; }
		IStackItem Parent { get; }
		IList<object> ItemCollection { get; }

		/// <summary>
		/// Removes this item; returns false if it was not deleted.
		/// </summary>
		bool Delete();

		/// <summary>
		/// Save the incoming item to database.
		/// </summary>
		/// <param name="item">the item (PAGE, DOCUMENT, FOLDER, STACK) to save to database.</param>
		/// <returns></returns>
		int SaveToDB( object item );

		/// <summary>
		/// Save the current item state to database.
		/// </summary>
		/// <returns></returns>
		int SaveToDB();

		/// <summary>
		/// Create OCR for current ITEM
		/// </summary>
		/// <returns></returns>
		int CreateOCR();

		/// <summary>
		/// Delete OCR Text for current ITEM
		/// </summary>
		/// <returns></returns>
		int DeleteOCRText();
	}
}
