// Added for the build: the namespace of the DATEV XML helpers that callers import
// (SystemJobExecuteActions, UAThmbCtrl) although none of its types is in the snapshot; the helper
// they use (CDatevXMLonline_Helper) is in Dralalio.UACommonUD.FileConnectors.Datev.
namespace Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP { }
