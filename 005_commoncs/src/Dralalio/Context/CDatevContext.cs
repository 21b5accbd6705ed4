/*
 * Exposes the DATEV settings of the current Fibu as typed properties over the dictionaries filled
 * by the base context. Initialize runs the base initialization first and then requests five DATEV
 * properties, so the getters only find values once construction has finished. Text settings are
 * read from the character dictionary, and the year and the direct-import type from the integer
 * dictionary. The dictionary keys carry an extra "DATEV_" in front of the requested names, while
 * setters pass the unprefixed name to SetProperty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using UAManagement.Context;

namespace Dralalio.Context
{
    /// <summary>
    /// Context class for DATEV Settings
    /// </summary>
    public class CDatevContext : CBaseContext
    {
        #region public properties
        public string DATEV_DFV
        {
            get
            {
                string sRetVal = string.Empty;
                // A missing key yields an empty string rather than an exception, for example when
                // the property was not loaded.
                if (this._dicFibuCharProperties.ContainsKey("DATEV_DATEV_DFV"))
                    sRetVal = this._dicFibuCharProperties["DATEV_DATEV_DFV"];
                return sRetVal;
            }
            set
            {
                string Value = string.Empty;
                // The assignment is ignored unless Initialize loaded the key, so this setter never
                // creates a new entry; SetProperty receives the name without the dictionary
                // prefix.
                if (this._dicFibuCharProperties.ContainsKey("DATEV_DATEV_DFV"))
                {
                    this._dicFibuCharProperties["DATEV_DATEV_DFV"] = value;
                    this.SetProperty("DATEV_DFV", value);
                }
            }
        }

        public string DATEV_DISK
        {
            get
            {
                string sRetVal = string.Empty;
                if (this._dicFibuCharProperties.ContainsKey("DATEV_DATEV_DISK"))
                    sRetVal = this._dicFibuCharProperties["DATEV_DATEV_DISK"];
                return sRetVal;
            }
            set
            {
                string Value = string.Empty;
                if (this._dicFibuCharProperties.ContainsKey("DATEV_DATEV_DISK"))
                {
                    this._dicFibuCharProperties["DATEV_DATEV_DISK"] = value;
                    this.SetProperty("DATEV_DISK", value);
                }
            }
        }

        public string DATEV_KREXPORT
        {
            get
            {
                string sRetVal = string.Empty;
                if (this._dicFibuCharProperties.ContainsKey("DATEV_DATEV_KREXPORT"))
                    sRetVal = this._dicFibuCharProperties["DATEV_DATEV_KREXPORT"];
                return sRetVal;
            }
            set
            {
                string Value = string.Empty;
                if (this._dicFibuCharProperties.ContainsKey("DATEV_DATEV_KREXPORT"))
                {
                    this._dicFibuCharProperties["DATEV_DATEV_KREXPORT"] = value;
                    this.SetProperty("DATEV_KREXPORT", value);
                }
            }
        }

        public int? DATEV_JAHR
        {
            get
            {
                int? Value = null;
                // Returns null when the year was not loaded, so callers can tell "not set" apart
                // from a stored value.
                if(_dicFibuIntProperties.ContainsKey("DATEV_DATEV_JAHR"))
                    Value = this._dicFibuIntProperties["DATEV_DATEV_JAHR"];
                return Value;
            }
            set
            {
                string Value = string.Empty;
                // Only a loaded year is updated; the dictionary and SetProperty both receive the
                // unwrapped integer.
                if (this._dicFibuIntProperties.ContainsKey("DATEV_DATEV_JAHR"))
                {
                    this._dicFibuIntProperties["DATEV_DATEV_JAHR"] = value.Value;
                    this.SetProperty("DATEV_JAHR", value.Value);
                }
            }
        }

        public DATEV_DIREKTIMPORT_TYPE DATEV_DIREKTIMPORT
        {
            get
            {
                // ASCIIFormat is the fallback whenever the key is missing or parsing fails,
                // because every exception below is swallowed.
                DATEV_DIREKTIMPORT_TYPE retValue = DATEV_DIREKTIMPORT_TYPE.ASCIIFormat;
                try
                {
                    // The stored integer is turned into text and parsed back as the enum, so a
                    // stored 1 becomes the member whose value is 1; Enum.Parse also accepts
                    // numeric strings that match no defined member.
                    retValue = (DATEV_DIREKTIMPORT_TYPE)Enum.Parse(typeof(DATEV_DIREKTIMPORT_TYPE), this._dicFibuIntProperties["DATEV_DATEV_DIREKTIMPORT"].ToString());
                }
                catch (Exception ) { }
                return retValue;
            }
        }
        #endregion

        /// <summary>
        /// Erzeugt eine DatevContext-Instanz
        /// </summary>
        /// <param name="sUnidesIniPath">Path to unides.ini</param>
        /// <param name="sSNIniPath">Path to sn.ini</param>
        /// <param name="sUnidesConstr">Connection string aus der Unides.ini</param>
        public CDatevContext(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);
        }


        /// <summary>
        /// Initialisiert den DatevContext
        /// </summary>
        /// <param name="sUnidesIniPath">PATH String to unides.ini</param>
        /// <param name="sSNIniPath">PATH String to sn.ini</param>
        public override void Initialize(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            // Runs before the DATEV request; the properties above read the dictionaries that
            // GetPropertys fills afterwards.
            base.Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);

            //Initialisiere DatevProperties
            var DatevPropsToGet = new System.Collections.Generic.List<PropertyItem>
            {
                new PropertyItem("DATEV", "DATEV_DFV", ""),
                new PropertyItem("DATEV", "DATEV_JAHR", ""),
                new PropertyItem("DATEV", "DATEV_DISK", ""),
                new PropertyItem("DATEV", "DATEV_DIREKTIMPORT", ""),
                new PropertyItem("DATEV", "DATEV_KREXPORT", "")
            };
            // Each item names section DATEV, a property and an empty default; the values loaded
            // here are what the getters read under the keys with the "DATEV_" prefix.
            GetPropertys(DatevPropsToGet.ToArray());
        }
    }
}
