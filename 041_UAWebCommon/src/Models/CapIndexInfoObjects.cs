/*
 * Groups index data in public fields: two key-value arrays, one SysBuMainInfoBase, arrays of
 * split, Wareneingang, BuWk, WF index and workflow history entries, and one ZUGPFeRD record.
 * Nothing initialises them, so every field starts as null.
 */
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Wawi;
using Dralalio.ApproveService;
using Dralalio.Common;
using Dralalio.UACommon;

namespace UAWebCommon.Models;

public class CapIndexInfoObjects
{
    public StringKeyValuePaarInfo[] DocIndexInfos;

    public StringKeyValuePaarInfo[] ExtDocIndexInfos;

    public SysBuMainInfoBase BuMainInfoBase;

    public SplitInfo[] SplitInfos;

    public WareneingangInfo[] WareneingangsInfos;

    public BuWkInfoBase[] BuWkInfos;

    public ZUGPFeRDIndexInfo ZUGPFeRDIndexInfo;

    public WFIndexInfo[] WFIndexInfos;

    public CWFHistoryEntry[] WfHistoryInfos;
}
