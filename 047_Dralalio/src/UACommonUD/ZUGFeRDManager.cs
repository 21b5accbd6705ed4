using UAManagement.Fibu;
using UAManagement;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Dies ist der Manager für alle notwendigen ZUGFeRD Operationen 
    /// </summary>
    public class ZUGFeRDManager
    {
        /// <summary>
        /// Every method reads client number, office, business number, Fibu and SystemContext from
        /// this context, so it must not be null when a method is called.
        /// </summary>
        private CMandantContext _mandContext = null;

        /// <summary>
        /// Konstruktor erwartet einen MandantenContext der die ganzen Informationen over den Kanzleistamm und den
        /// gegenwaertigen Mandaten haelt
        /// </summary>
        /// <param name="mandContext"></param>
        public ZUGFeRDManager(CMandantContext mandContext)
        {
            _mandContext = mandContext;
        }


        /// <summary>
        /// Erstellt einen neuen VorschlagFelderInfo Datensatz auf dem Server
        /// </summary>
        /// <param name="bUseGKonto"></param>
        /// <param name="bUseKost1"></param>
        /// <param name="bUseKost2"></param>
        /// <param name="bUseSLBU"></param>
        /// <returns></returns>
        public ZUGFeRDVorschlagFelderInfo AddVorschlagFelderInfo(bool bUseGKonto, bool bUseKost1, bool bUseKost2, bool bUseSLBU)
        {
            // Each request is keyed by client number, office, business number and Fibu as an int.
            // The flag values are set afterwards.
            ZUGFeRDVorschlagFelderInfo vorschlagFelderInfoRequest = new ZUGFeRDVorschlagFelderInfo(_mandContext.Data.MandantNr,
                _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr,
                (int)_mandContext.Data.SystemContext.Data.Fibu,
                null);

            vorschlagFelderInfoRequest.USE_GKONTO = bUseGKonto;
            vorschlagFelderInfoRequest.USE_KOST1 = bUseKost1;
            vorschlagFelderInfoRequest.USE_KOST2 = bUseKost2;
            vorschlagFelderInfoRequest.USE_SL_BU = bUseSLBU;

            // Add and Update build identical requests and differ only in the server call, so any
            // change to the request must be made in both.
            return CZUGFerd.AddVorschlagFelderInfo(vorschlagFelderInfoRequest, _mandContext.Data.SystemContext);
        }


        /// <summary>
        /// Aktualisiert einen bestehenden VorschlagFelderInfo auf dem Server
        /// </summary>
        /// <param name="bUseGKonto"></param>
        /// <param name="bUseKost1"></param>
        /// <param name="bUseKost2"></param>
        /// <param name="bUseSLBU"></param>
        /// <returns></returns>
        public ZUGFeRDVorschlagFelderInfo UpdateVorschlagFelderInfo(bool bUseGKonto, bool bUseKost1, bool bUseKost2, bool bUseSLBU)
        {
            ZUGFeRDVorschlagFelderInfo vorschlagFelderInfoRequest = new ZUGFeRDVorschlagFelderInfo(_mandContext.Data.MandantNr,
                _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr,
                (int)_mandContext.Data.SystemContext.Data.Fibu,
                null);

            vorschlagFelderInfoRequest.USE_GKONTO = bUseGKonto;
            vorschlagFelderInfoRequest.USE_KOST1 = bUseKost1;
            vorschlagFelderInfoRequest.USE_KOST2 = bUseKost2;
            vorschlagFelderInfoRequest.USE_SL_BU = bUseSLBU;

            return CZUGFerd.UpdateVorschlagFelderInfo(vorschlagFelderInfoRequest, _mandContext.Data.SystemContext);
        }


        /// <summary>
        /// Hollt den in der Kanzlei gültigen VorschlagFelderInfo vom Server
        /// </summary>
        /// <returns></returns>
        public ZUGFeRDVorschlagFelderInfo GetVorschlagFelderInfo()
        {
            return CZUGFerd.GetVorschlagFelderInfoById(_mandContext.Data.MandantNr, _mandContext.Data.Kanzlei,
                _mandContext.Data.GlbBetriebNr, (int)_mandContext.Data.SystemContext.Data.Fibu, 
                _mandContext.Data.SystemContext);
        }


        /// <summary>
        /// Löscht den in der Kanzlei gültigen VorschlagFelderInfo auf dem Server
        /// </summary>
        /// <returns></returns>
        public BoolResult DeleteVorschlagFelderInfo()
        {
            // Only the key is sent for deletion. The USE_* flags keep the values the constructor
            // gives them.
            ZUGFeRDVorschlagFelderInfo vorschlagFelderInfoRequest = new ZUGFeRDVorschlagFelderInfo(_mandContext.Data.MandantNr,
                _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr,
                (int)_mandContext.Data.SystemContext.Data.Fibu,
                null);

            return CZUGFerd.DeleteVorschlagFelderInfo(vorschlagFelderInfoRequest, _mandContext.Data.SystemContext);
        }


        /// <summary>
        /// Hollt alle in der Kanzlei gültigen KontierungsInfos vom Server
        /// </summary>
        /// <returns></returns>
        public ZUGFeRDKontierungsInfos GetKontierungsInfos()
        {
            // Returns all posting suggestions for the current client key, without filtering by tax
            // type, category or VAT rate.
            return CZUGFerd.GetKontierungsInfos(_mandContext.Data.MandantNr, _mandContext.Data.Kanzlei,
                _mandContext.Data.GlbBetriebNr, (int)_mandContext.Data.SystemContext.Data.Fibu,
                _mandContext.Data.SystemContext);
        }


        /// <summary>
        /// Hollt den in der Kanzlei gültigen KontierungsInfo spezifiziert durch die Parameter vom Server
        /// </summary>
        /// <param name="steuerArtTyp"></param>
        /// <param name="steuerKatTyp"></param>
        /// <param name="mwst"></param>
        /// <returns></returns>
        public ZUGFeRDKontierungsInfo GetKontierungsInfoById(string steuerArtTyp, 
            string steuerKatTyp, string mwst)
        {
            // A single suggestion is addressed by the client key plus tax type, tax category and
            // VAT rate, all passed as strings.
            return CZUGFerd.GetKontierungsInfoById(_mandContext.Data.MandantNr, _mandContext.Data.Kanzlei,
                _mandContext.Data.GlbBetriebNr, (int)_mandContext.Data.SystemContext.Data.Fibu,
                steuerArtTyp, steuerKatTyp, mwst, 
                _mandContext.Data.SystemContext);
        }


        /// <summary>
        /// Erstellt einen neuen KontierungVorschlagInfo Datensatz auf dem Server
        /// </summary>
        /// <param name="steuerArtTyp"></param>
        /// <param name="steuerKatTyp"></param>
        /// <param name="mwst"></param>
        /// <param name="nGKonto"></param>
        /// <param name="sKost1"></param>
        /// <param name="sKost2"></param>
        /// <param name="sSLBU"></param>
        /// <returns></returns>
        public ZUGFeRDKontierungsInfo AddKontierungsVorschlagsInfo(string steuerArtTyp,
            string steuerKatTyp, string mwst, int nGKonto, string sKost1, string sKost2, string sSLBU)
        {
            // The record key is the client key plus tax type, tax category and VAT rate. Delete
            // and Update must use the same three values to hit the same record.
            ZUGFeRDKontierungsInfo kontierungsInfoRequest = new ZUGFeRDKontierungsInfo(_mandContext.Data.MandantNr,
                _mandContext.Data.Kanzlei,
                _mandContext.Data.GlbBetriebNr, (int)_mandContext.Data.SystemContext.Data.Fibu,
                steuerArtTyp,
                steuerKatTyp,
                mwst);

            kontierungsInfoRequest.GKONTO = nGKonto;

            // Null, empty or whitespace-only values are stored as an empty string, so the server
            // never receives null or whitespace here. The same applies to KOST2 and SL_BU.
            if (!string.IsNullOrWhiteSpace(sKost1))
                kontierungsInfoRequest.KOST1 = sKost1;
            else
                kontierungsInfoRequest.KOST1 = string.Empty;

            if (!string.IsNullOrWhiteSpace(sKost2))
                kontierungsInfoRequest.KOST2 = sKost2;
            else
                kontierungsInfoRequest.KOST2 = string.Empty;

            if (!string.IsNullOrWhiteSpace(sSLBU))
                kontierungsInfoRequest.SL_BU = sSLBU;
            else
                kontierungsInfoRequest.SL_BU = string.Empty;

            return CZUGFerd.AddKontierungsInfo(kontierungsInfoRequest, _mandContext.Data.SystemContext);
        }


        /// <summary>
        /// Aktualisiert einen bestehenden KontierungVorschlagInfo Datensatz auf dem Server
        /// </summary>
        /// <param name="steuerArtTyp"></param>
        /// <param name="steuerKatTyp"></param>
        /// <param name="mwst"></param>
        /// <param name="nGKonto"></param>
        /// <param name="sKost1"></param>
        /// <param name="sKost2"></param>
        /// <param name="sSLBU"></param>
        /// <returns></returns>
        public ZUGFeRDKontierungsInfo UpdateKontierungsVorschlagsInfo(string steuerArtTyp,
            string steuerKatTyp, string mwst, int nGKonto, string sKost1, string sKost2, string sSLBU)
        {
            ZUGFeRDKontierungsInfo kontierungsInfoRequest = new ZUGFeRDKontierungsInfo(_mandContext.Data.MandantNr,
                _mandContext.Data.Kanzlei,
                _mandContext.Data.GlbBetriebNr, (int)_mandContext.Data.SystemContext.Data.Fibu,
                steuerArtTyp,
                steuerKatTyp,
                mwst);

            // GKONTO is taken as given. A 0 is sent unchanged and not treated as "no account".
            kontierungsInfoRequest.GKONTO = nGKonto;

            if (!string.IsNullOrWhiteSpace(sKost1))
                kontierungsInfoRequest.KOST1 = sKost1;
            else
                kontierungsInfoRequest.KOST1 = string.Empty;

            if (!string.IsNullOrWhiteSpace(sKost2))
                kontierungsInfoRequest.KOST2 = sKost2;
            else
                kontierungsInfoRequest.KOST2 = string.Empty;

            if (!string.IsNullOrWhiteSpace(sSLBU))
                kontierungsInfoRequest.SL_BU = sSLBU;
            else
                kontierungsInfoRequest.SL_BU = string.Empty;

            return CZUGFerd.UpdateKontierungsInfo(kontierungsInfoRequest, _mandContext.Data.SystemContext);
        }


        /// <summary>
        /// Löscht den KontierungVorschlagInfo Datensatz auf dem Server
        /// spezifiziert durch die Parameter
        /// </summary>
        /// <param name="steuerArtTyp"></param>
        /// <param name="steuerKatTyp"></param>
        /// <param name="mwst"></param>
        /// <returns></returns>
        public BoolResult DeleteKontierungsVorschlagsInfo(string steuerArtTyp,
            string steuerKatTyp, string mwst)
        {
            ZUGFeRDKontierungsInfo kontierungsInfoRequest = new ZUGFeRDKontierungsInfo(_mandContext.Data.MandantNr,
                _mandContext.Data.Kanzlei,
                _mandContext.Data.GlbBetriebNr, (int)_mandContext.Data.SystemContext.Data.Fibu,
                steuerArtTyp,
                steuerKatTyp,
                mwst);

            // Only the key is sent. GKONTO, KOST1, KOST2 and SL_BU keep their constructor values.
            return CZUGFerd.DeleteKontierungsInfo(kontierungsInfoRequest, _mandContext.Data.SystemContext);
        }

    }
}
