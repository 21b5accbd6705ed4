/*
 * Two print-job item kinds: one draws a page, one prints externally.
 */
namespace Dralalio.UACommonUD.UADocPrinter
{
	using System.Drawing.Printing;

	public interface IDrawablePJItem : IPrintJobItem
	{
		bool DrawPage( PrintPageEventArgs args );
	}

	public interface IExternPJItem : IPrintJobItem
	{
		bool PrintExtern();
	}
}
