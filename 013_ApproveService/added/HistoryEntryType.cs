// Added for the build: the server-side code names the history entry kinds WFHistoryEntryType
// without a namespace; the one type of that name is the service contract's
// Dralalio.ApproveService.WFHistoryEntryType (047), which server and client share.
global using WFHistoryEntryType = Dralalio.ApproveService.WFHistoryEntryType;
