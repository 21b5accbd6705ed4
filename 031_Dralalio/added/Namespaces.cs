// Added for the build: namespaces that files of this assembly (or of the assemblies above it, for
// the ones named after this assembly) name only in a using directive, with no type of them in use.
// No file in the tree declares them. Declaring them lets those directives compile; they hold nothing.
namespace AnnotationDocumentControl { }
namespace CommonCsDB { }
namespace DAO { }
namespace Datev.CSVConst { }
namespace DocumentViewer { }
namespace DralaLio.QRCode.Wrapper { }
namespace DralaLioInstances.GUIControl { }
namespace Dralalio.AddIn { }
namespace Dralalio.BaseComponents.Exceptions.UI { }
namespace Dralalio.Common.Applications { }
namespace Dralalio.Common.Cap { }
namespace Dralalio.Common.Components.Settings { }
namespace Dralalio.Common.Events { }
namespace Dralalio.Common.Extensions { }
namespace Dralalio.ContextExt { }
namespace Dralalio.Device { }
namespace Dralalio.Helpers { }
namespace Dralalio.DocumentServices { }
namespace Dralalio.DocumentServices.XML { }
namespace Dralalio.DralalioXmlFiles.XML { }
namespace Dralalio.FTS2.FTSClient { }
namespace Dralalio.ICRDocument { }
namespace Dralalio.ObjMan { }
namespace Dralalio.UACommon.Einkommensteuer { }
namespace Dralalio.UACommonUD.CapSearchMaskIdx { }
namespace Dralalio.UACommonUD.Doc { }
namespace Dralalio.UACommonUD.Extensions { }
namespace Dralalio.UARegel { }
namespace Dralalio.UnidesExt.ExtUDWorkbench { }
namespace Dralalio.UnidesExt.Views { }
namespace Dralalio.Viewer.Controls.AnnoDocViewerCtrl { }
namespace Dralalio.Viewer.Controls.DocViewer { }
namespace Dralalio.Viewer.Controls.ImageViewer { }
namespace Dralalio.Viewer.Controls.OCR_Highlighting { }
namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.Sets { }
namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.Sets.Edit { }
namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.Sets.Sign { }
namespace Dralalio.Viewer.Controls.UADocManagerCtrl { }
namespace Dralalio.Viewer.Controls.UADocManagers { }
namespace Dralalio.Viewer.Controls.ViewerControl { }
namespace Dralalio.Xml { }
namespace NetReg { }
namespace SLPlugins { }
namespace TransferService { }
namespace UAAnnotationViewerCtrl { }
namespace UAAnoConverter { }
namespace UAApi { }
namespace UAApi.UAManagementHelpers.DB.Extensions { }
namespace UAApi.views.helpers { }
namespace UABackgroundServices.ServiceContracts.TaskAssignments { }
namespace UABackgroundServices.ServiceContracts.WinForm { }
namespace UABackgroundServices.UI.Dialogs { }
namespace UACAP.ImageCapture2020 { }
namespace UACommon.ElsterFeld { }
namespace UADMArch { }
namespace UADataUICtrl { }
namespace UADataUICtrl.UADataUICtrlHelpers.WinForm { }
namespace UADataUICtrlHelpers { }
namespace UADralaLioUD { }
namespace UADralaLioUDV2020HelperCtrl { }
namespace UAInstanceCommon { }
namespace UAJournalApp { }
namespace UAManagement.Api_Management { }
namespace UAManagement.Api_Management.Providers.Datev { }
namespace UAManagement.Api_Management.Structs { }
namespace UAManagement.BaseObjects { }
namespace UAManagement.Common { }
namespace UAManagement.Enums { }
namespace UAManagement.Progress { }
namespace UAManagement.Searching { }
namespace UAManagement2025.ImageCapture { }
namespace UASearch.HistoryHandling { }
namespace UASearchMask { }
namespace UASearchMask.EasySearch { }
namespace UASearchMask.FieldData { }
namespace UASearchMask.Print { }
namespace UASearchMask.SearchData { }
namespace UASearchMask.SearchViewer { }
namespace UASearchMask.Template { }
namespace UASearchMaskCtrl { }
namespace UAUMAppServerCenterUI { }
namespace UAUMAppServerCenterUI.AppServer { }
namespace UAUMInfoProvider { }
namespace UAUtils.Patterns { }
namespace UCCommonGuiModule.Account.Structs { }
namespace UCCommonGuiModule.CodeView { }
namespace UCCommonGuiModule.UserSettingsManager { }
namespace UCCommonGuiModule.UserSettingsManager.Structs { }
namespace UCCommonGuiModule.UserSettingsManager.Type4.Master { }
namespace UCCommonGuiModule.UserSettingsManager.ViewSet { }
namespace UniconvertContracts { }
namespace UnidesAE.Settings { }
namespace common_cs.Devices { }
// Named in using directives of UDManager.Base.cs / UDInstance.FetchAndInputMask.cs; inside namespace Dralalio the
// same names still mean the classes Dralalio.CapInstance, Dralalio.UDInstance and
// Dralalio.UAInstanceServer.
namespace CapInstance { }
namespace UDInstance { }
namespace UAInstanceServer.ManagementDocManager { }
// Named only in "using static" directives of UDManager.Base.cs, with no member of them in use.
namespace UAUMInfoProvider { internal static class UserManager { } }
namespace UAManagement.Jobs { internal static class IFBStapel { } }
// Named in "using DocViewerBase;" (UDInstance.cs, UDInstance.ViewRegistration.cs); the class of that name is
// Dralalio.Viewer.Controls.DocViewerCtrl.DocViewerBase, which this global namespace does not touch.
namespace DocViewerBase { }
// Named in using directives of UDInstance.ViewRegistration.cs / UDInstance.LifecycleAndStackEvents.cs; 046 declares them only empty
// (an empty namespace does not reach another assembly's metadata), no type lives in them.
namespace Dralalio.Bririvan.UDInputMaskCtrl.Classes { }
namespace Dralalio.Bririvan.UDInputMaskCtrl.Datev { }
