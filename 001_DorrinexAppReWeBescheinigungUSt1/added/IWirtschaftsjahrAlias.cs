// Added for the build: BescheinigungBO.cs imports both Dorrinex.Business.ReWe.Base and
// RConnect.Definitions.Fibu, and both declare IWirtschaftsjahr (the exemption app 002 names both explicitly).
// Its unqualified field "IWirtschaftsjahr _wj" holds IFibuProject.AktuellesWJ, the connector's fiscal year;
// this alias says so, as aliases take precedence over imported namespaces.
global using IWirtschaftsjahr = RConnect.Definitions.Fibu.IWirtschaftsjahr;
