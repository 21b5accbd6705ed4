/*
 * Holds two node appearances, a standard one and a selected one, for the CPropertiesViewBuilder
 * base, and passes StorageType.USER_BASED to that base. The System.ComponentModel attributes
 * supply the German category, display name and description for each entry. TypeCastContainer marks
 * each entry as a nested object. IsEmpty tests both appearances against Empty colours with bold
 * on.
 */
using System.ComponentModel;
using common_cs.AppSettings;
using System.Drawing;
using Dralalio.Context;

namespace Dralalio.Context
{
    public class CDocManLayoutUC : CPropertiesViewBuilder
    {
        [Category("Aktives Element"), DisplayName("Standard"), Description("Legt die Standard-Einstellungen des aktiven Elements fest."),
        TypeCastContainer(typeof(NestedClass))]
        public CTordalioNodeAppreance TordalioNodeAppreanceUC
        {
            get
            {
                return _TordalioNodeAppreance;
            }
            set
            {
                _TordalioNodeAppreance = value;
            }
        }
        /// <summary>
        /// The standard appearance starts with a black foreground, bold on and no background
        /// colour.
        /// </summary>
        private CTordalioNodeAppreance _TordalioNodeAppreance = new CTordalioNodeAppreance(Color.Black, true, Color.Empty);

        [Category("Aktives Element"), DisplayName("Markiert"), Description("Legt die Einstellungen des aktiven Elements fest, wenn es markiert ist."),
        TypeCastContainer(typeof(NestedClass))]
        public CTordalioNodeAppreance TordalioNodeAppreanceSelUC
        {
            get
            {
                return _TordalioNodeAppreanceSel;
            }
            set
            {
                _TordalioNodeAppreanceSel = value;
            }
        }
        /// <summary>
        /// The selected appearance starts with both colours Empty and bold on, the same values as
        /// the parameterless CTordalioNodeAppreance.
        /// </summary>
        private CTordalioNodeAppreance _TordalioNodeAppreanceSel = new CTordalioNodeAppreance(Color.Empty, true, Color.Empty);

        public CDocManLayoutUC(CSystemContextData systemContext, CUserContextData userContext)
            : base(systemContext, userContext, null, StorageType.USER_BASED)
        {
        }

        /// <summary>
        /// Color.IsEmpty is true only for Color.Empty. The standard foreground starts as
        /// Color.Black, so right after construction this returns false, and stays false until that
        /// colour is set to Color.Empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (      TordalioNodeAppreanceSelUC.ForeColor_DMAE.IsEmpty &&
                      TordalioNodeAppreanceSelUC.FontBold_DMAE &&
                      TordalioNodeAppreanceSelUC.BackGroundColor_DMAE.IsEmpty &&
                      TordalioNodeAppreanceUC.ForeColor_DMAE.IsEmpty &&
                      TordalioNodeAppreanceUC.FontBold_DMAE &&
                      TordalioNodeAppreanceUC.BackGroundColor_DMAE.IsEmpty)
            {
                return true;
            }

            return false;
        }

    }
}
