// Added for the build: namespaces of the DataSet code that files of this assembly name only in a
// using directive, with no type of them in use (the designer code that filled them is not in the
// snapshot). Declaring them lets those directives compile; they hold nothing.
namespace Dralalio.DB.dSTableAdapters { }
namespace Dralalio.DB.TableAdapters { }
namespace Dralalio.DB.DSReports.PruefberichtTableAdapters { }
namespace Dralalio.DB.WACViews { }
namespace Dralalio.DB.UADBHelper { }
namespace Dralalio.DB.Sql { }
namespace Dralalio.DB.SQLite { }
namespace Dralalio.DB.Interfaces { }
namespace Dralalio.DB.Factories { }
namespace Dralalio.DB.DBExceptions { }
namespace Dralalio.DB.BusinessObjects { }
namespace UAServiceDS.DSCapture { }
namespace UAServiceDS.DSArchiv { }
namespace Dralalio.wsUAServiceDS { }
namespace UAManagement.DataSets.UAServiceDS { }
