// Added for the build: names the class of StartDlg2.resx beside it (the build names a .resx after
// the class of the same-named .cs file), so the start dialog's ComponentResourceManager finds its
// (empty) designer resources as common_cs.StartDlg2.resources. The dialog itself is in
// src/common_cs/StartDlg2.cs.
namespace common_cs
{
    partial class StartDlg2
    {
    }
}
