// Added for the build: namespaces that files of this assembly name only in a using directive,
// with no type of them in use. Declaring them lets those directives compile; they hold nothing.
namespace ActivityLib.Externe { }
namespace Dralalio.AvalWorkflowLib { }
namespace Dralalio.Block { }
namespace Dralalio.Context.UAExpress { }
namespace Dralalio.Dokumentationseinheit { }
namespace Dralalio.Model { }
namespace Dralalio.Store { }
namespace Dralalio.Update { }
namespace Dralalio.Workflow.Activities { }
namespace Dralalio.Workflow.ActivityDesigners { }
namespace Dralalio_Administration_DevExpress { }
namespace UAManagement.Database.DBModel { }
namespace UAManagement.Database.DBRescueModel { }
namespace UAManagement.Database.DatabaseModel { }
namespace UAManagement.FileIndex { }
namespace UAManagement.UserInfo { }
namespace UAManagement.UserManagment { }
namespace WF4Designer.GlobaleDatenfelder { }
