// Added for the build: namespaces that the SearchReport files import but no file declares. They are
// declared empty so the using directives resolve; a type the files need from one of them is added
// where it belongs, not here.
namespace Dralalio.Common.PdfSharpEx { }
namespace Dralalio.Config { }
namespace Dralalio.History { }
namespace Dralalio.ProjektFinanz { }
namespace Dralalio.UACommon.Dlg { }
namespace Dralalio.UACommon.Util { }
namespace Dralalio.UAUserCommon { }
namespace Dralalio.UniCmd.ServiceContracts { }
namespace Dralalio.Viewer.BaseDocuments { }
namespace Dralalio.Viewer.Controls.DokumentInformationCtrl { }
namespace Dralalio.Viewer.ViewerWF { }
namespace SearchReportCtrl.Properties { }
namespace UACommon.Workflow { }
namespace UACommonUD { }
namespace UAManagement.DB { }
namespace UAManagement.DBAccess { }
namespace UAManagement.Helpers.Exceptions { }
namespace UAManagement.Portal { }
namespace UAManagement.TypeDesigner { }
namespace UAManagement.UView { }
namespace UAManagement.UserConfig { }
namespace UA_StsMgmt.Common { }
namespace UA_StsMgmt.Viewer { }
namespace UniRestECMDA4DV { }
namespace UniRestECMDA4DV.Models.ECM { }
namespace UniRestECMDA4DV.Models.Workflow { }
namespace WCF_Assistent { }
namespace WiedervorlageRest.Inf.DataTypes { }
namespace common_cs.Handle { }
// Targets of using aliases in SearchReport.VersionsAndDocActions.cs that the file never uses.
namespace Dralalio.Common.CHistoryBase.BLU_CODES { }
namespace Dralalio.Common.UADocInfoBase { }
namespace WiedervorlageRest.Inf.DataTypes.UA_DOK_INFO { }
