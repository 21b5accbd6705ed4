// Added for the build: a few activities and designers import both Types and the service
// contract namespace Dralalio.ApproveService, which each declare CWFData and ExecutionType. In
// this assembly both names always mean the workflow's own types in Types (CWFDataHelper.GetSystemVar
// returns Types.CWFData, SetWorkflowStep takes Types.ExecutionType).
global using CWFData = Types.CWFData;
global using ExecutionType = Types.ExecutionType;
