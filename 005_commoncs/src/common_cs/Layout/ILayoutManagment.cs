/*
 * Saves, loads or resets a layout, using a default or a named file.
 */
namespace common_cs.Layout
{
	public interface ILayoutManagment
	{
		bool SaveLayout();

		bool SaveLayout(string sLayoutFile);

		bool LoadLayout();

		bool LoadLayout(string sLayoutFile);

		void ResetLayout();

		void ResetLayout(string sLayoutFile);
	}
}
