// Added for the build: UDDocIndex.GetUDIndexDataVALLERA, which the approval service calls when it
// hands a document of a job (module 0) to the job server, written from that caller. It packs the
// loaded index of the document for SetDocMetaDataUDExt: Main is a copy of its index fields,
// SplitEntrys its booking splits (SYS_BU_SPLIT rows of the document, empty when it has none or
// they cannot be read). sHeftID is the job's document container the data is meant for.
using System.Collections.Generic;
using System.Data.Odbc;
using Dralalio.Common;
using Dralalio.UAServiceLib;
using UAManagement.Fibu;

namespace ApproveService
{
    internal static class UDDocIndexVallera
    {
        public static UDIndexData_VALLERA_Ext GetUDIndexDataVALLERA(string sHeftID, UDDocIndex index, OdbcConnection con)
        {
            UDIndexData_VALLERA_Ext data = new UDIndexData_VALLERA_Ext();
            data.Main = new Dictionary<string, string>(index.IndexFields);

            SysBuSplitInfos splits = SysBuSplit.GetByHeftId(index.DocUID, con);
            data.SplitEntrys = splits.Error == null && splits.Result != null ? splits.Result : new SysBuSplitInfo[0];
            return data;
        }
    }
}
