/*
 * Holds the settings for a DATEV export header as a plain property bag: consultant and client
 * numbers, a billing number and year, a booking date range and a batch name. The
 * System.ComponentModel attributes give each property a German label and help text for a property
 * grid. No setter checks any of the limits those texts describe.
 */
using System;
using System.ComponentModel;
using System.Configuration;

namespace Dralalio.UACommonUD.FileConnectors.Datev
{
    public class CPropDatevProVorlauf
    {
        /// <summary>
        /// Starts at 0, below the described range of 1001–9999999.
        /// </summary>
        private int _Berater = 0;
        private string _NKZ = "";
        private int _Mandant = 0;
        private int _AbrNr = 0;
        private int _Jahr = 0;
        /// <summary>
        /// Equals DateTime.MinValue, and the setter accepts any value, even one later than DtBis.
        /// </summary>
        private DateTime _dtVon = new DateTime();
        /// <summary>
        /// Read once, when the object is created, in local time and with the time of day.
        /// </summary>
        private DateTime _dtBis = DateTime.Now;
        /// <summary>
        /// Must match the DefaultValue attribute on DtvStapelBez, because that attribute does not
        /// assign the field.
        /// </summary>
        private string _sDtvStapelBez = "Bririvan Export";

        [DisplayName("Berater"), Description("Datev Beraternummer. Mögliche Werte: 1001 – 9999999.")]
        public int Berater
        {
            get { return _Berater; }
            set { _Berater = value; }
        }

        [DisplayName("Kürzel"), Description("Namenskürzel in der Austauschdatei.")]
        public string NKZ
        {
            get { return _NKZ; }
            set { _NKZ = value; }
        }

        /// <summary>
        /// Int32Converter turns edited text into an int.
        /// </summary>
        [DisplayName("Mandant"), Description("Aktuelle Mandantennummer."), TypeConverter(typeof(Int32Converter))]
        public int Mandant
        {
            get { return _Mandant; }
            set { _Mandant = value; }
        }

        [DisplayName("Abr.Nr."), Description("Laufende Abrechnungsnummer, maximal 2 stellig."), TypeConverter(typeof(Int32Converter))]
        public int AbrNr
        {
            get { return _AbrNr; }
            set { _AbrNr = value; }
        }

        [DisplayName("Jahr"), Description("Aktuelles Abrechnungsjahr, 4-stellig."), TypeConverter(typeof(Int32Converter))]
        public int Jahr
        {
            get { return _Jahr; }
            set { _Jahr = value; }
        }

        [DisplayName("Buchungen von"), Description("Frühestes Buchungsdatum.")]
        public DateTime Dt_Von
        {
            get { return _dtVon; }
            set { _dtVon = value; }
        }

        [DisplayName("Buchungen bis"), Description("Spätestes Buchungsdatum.")]
        public DateTime DtBis
        {
            get { return _dtBis; }
            set { _dtBis = value; }
        }

        /// <summary>
        /// The 30-character StringValidator applies only where validators run, not in this setter.
        /// </summary>
        [DisplayName("Buchungsstapel"), Description("Bezeichnung des Buchungsstapels (max. 30 Zeichen)."), DefaultValue("Bririvan Export"), StringValidator(MaxLength = 30)]
        public string DtvStapelBez
        {
            get { return _sDtvStapelBez; }
            set { _sDtvStapelBez = value; }
        }
    }
}
