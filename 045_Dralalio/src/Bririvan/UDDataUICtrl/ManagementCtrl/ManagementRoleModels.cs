using System.Windows.Forms;

using UARegel;
using Dralalio.Common;
using Dralalio.DB;
using Dralalio.UAError;
using Dralalio.UARecException;

namespace Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl
{
  /// <summary>
  /// ManagementRoleModels Definiert die Rollen die der effektive Vorgang auf einer Steuerbox einnehmen kann.
  /// </summary>
  public enum ManagementRoleModels
  {
    /// <summary>
    /// NONE is zero, so an unassigned field of this enum means no role.
    /// </summary>
    NONE = 0,
    DEBITOR_ROLE = 1,
    KREDITOR_ROLE = 2,
    /// <summary>
    /// The numeric values are explicit, so keep them unchanged if they are stored or compared as
    /// numbers.
    /// </summary>
    OUT_INVOICE_ROLE = 3 // Wert für Rechnungsausgang
  }
}
