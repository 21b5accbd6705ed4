// Added for the build: callers across this assembly qualify the account-type enums as
// CAbgleich.KontoTyp / CAbgleich.CKAPersonenkonto / CAbgleich.CKontakt; the namespace lives in
// UAManagement (UAManagement.CAbgleich), which a using directive for UAManagement does not bring
// into scope as a qualifier. One alias for the whole assembly lets those names resolve.
global using CAbgleich = UAManagement.CAbgleich;

// Likewise the settings classes are qualified as AppSettings.CSettingView / AppSettings.PropertySet /
// AppSettings.CPropertiesViewBuilder in files that import common_cs, whose AppSettings namespace a
// using directive does not bring into scope as a qualifier.
global using AppSettings = common_cs.AppSettings;
