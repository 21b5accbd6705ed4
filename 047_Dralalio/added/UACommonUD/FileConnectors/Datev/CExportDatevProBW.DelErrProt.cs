// Part of CExportDatevProBW for its callers in 031 (UDInstance.ExportBewegungsdatenDatevPro) and
// 037 (UAThmbCtrl.CsvExportsAndJump): after the messages of an export were shown, they are dropped so the next
// export with the same object starts without them.
namespace Dralalio.UACommonUD.FileConnectors.Datev
{
    public partial class CExportDatevProBW
    {
        /// <summary>Deletes the error log (the messages GetLastErrorMsg returns).</summary>
        public void DelErrProt()
        {
            _sbMessages.Clear();
            _sLastErrorMessage = string.Empty;
        }
    }
}
