/*
 * Fills a dictionary, in its constructor, mapping four box names to their starting enum values:
 * StateBoxStatus.ROT for status and NONE for archived, exported and locked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using System.Data.SqlClient;

using UaManagement;
using SysUtils;

namespace Dralalio.Thmb
{
    /// <summary>
    /// Klasse beihaltet Logiken für die Übersichtsboxen , ThumbBox und ThumbSepa 
    /// </summary>
    public class CStateBoxesHeft
    {
        /// <summary>
        /// Values are typed as Enum so each box can hold its own enum type.
        /// </summary>
        Dictionary<string, Enum> dictBoxes;
        public CStateBoxesHeft()
        {
            dictBoxes = new Dictionary<string, Enum>();

            dictBoxes.Add("Status", StateBoxStatus.ROT);
            dictBoxes.Add("Archiviert", StateBoxArchived.NONE);
            dictBoxes.Add("Exportiert", StateBoxExported.NONE);
            dictBoxes.Add("Gesperrt", StateBoxLocked.NONE);

        }
    }
}
