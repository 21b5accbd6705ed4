/*
 * Works like CDocManLayoutUC: a standard and a selected node appearance for the base property
 * view, with StorageType.USER_BASED passed to the base. Unlike that class, both appearances come
 * from the parameterless CTordalioNodeAppreance constructor, so IsEmpty returns true straight
 * after construction.
 */
using common_cs.AppSettings;
using Dralalio.Context;
using System.ComponentModel;

namespace Dralalio.Context
{
    public class CDocManLayoutUD : CPropertiesViewBuilder
    {
        [Category("Aktives Element"), DisplayName("Standard"), Description("Legt die Standard-Einstellungen des aktiven Elements fest."),
        TypeCastContainer(typeof(NestedClass))]
        public CTordalioNodeAppreance TordalioNodeAppreanceUD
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
        /// Default appearance: Empty foreground and background colours, with bold on.
        /// </summary>
        private CTordalioNodeAppreance _TordalioNodeAppreance = new CTordalioNodeAppreance();

        [Category("Aktives Element"), DisplayName("Markiert"), Description("Legt die Einstellungen des aktiven Elements fest, wenn es markiert ist."),
        TypeCastContainer(typeof(NestedClass))]
        public CTordalioNodeAppreance TordalioNodeAppreanceSelUD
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
        /// Same defaults as the standard appearance, so a fresh instance shows no difference
        /// between the standard and selected settings.
        /// </summary>
        private CTordalioNodeAppreance _TordalioNodeAppreanceSel = new CTordalioNodeAppreance();

        /// <summary>
        /// The null third argument and USER_BASED storage are the same as in CDocManLayoutUC.
        /// </summary>
        public CDocManLayoutUD(CSystemContextData systemContext, CUserContextData userContext)
            : base(systemContext, userContext, null, StorageType.USER_BASED)
        {       
        }

        /// <summary>
        /// True only when both appearances still hold the CTordalioNodeAppreance defaults: both
        /// colours Empty and bold on. Bold is tested for true because true is the default, so
        /// turning bold off makes the settings non-empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (    TordalioNodeAppreanceSelUD.ForeColor_DMAE.IsEmpty &&
                    TordalioNodeAppreanceSelUD.FontBold_DMAE &&
                    TordalioNodeAppreanceSelUD.BackGroundColor_DMAE.IsEmpty &&
                    TordalioNodeAppreanceUD.ForeColor_DMAE.IsEmpty &&
                    TordalioNodeAppreanceUD.FontBold_DMAE &&
                    TordalioNodeAppreanceUD.BackGroundColor_DMAE.IsEmpty)
            {
                return true;
            }

            return false;
        }
    }
}
