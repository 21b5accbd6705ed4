using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dralalio.Context;

namespace common_cs
{
    /// <summary>The contexts a component works in (set with UVComponent.SetContext).</summary>
    public class UVComponentContext : BaseModulContext
    {
        public CMandantContext MandantContext { get; set; }
    }

    /// <summary>
    /// Base class of the product's controls. Each control names the licence models that allow it
    /// (constructor). SetContext stores the contexts and registers the control: it counts as
    /// registered only when the licence of the logged-in user grants one of them (its key data);
    /// only then Start runs.
    /// </summary>
    public class UVComponent : UserControl
    {
        private readonly List<LicenseModel> _allowedLicModels;
        protected UVComponentContext _Context = new UVComponentContext();

        public UVComponent() : this(null)
        {
        }

        public UVComponent(List<LicenseModel> allowedLicModels)
        {
            _allowedLicModels = allowedLicModels ?? new List<LicenseModel>();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UVComponentContext Context { get { return _Context; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UniarchModul Modul
        {
            get { return _Context.Modul; }
            set { _Context.Modul = value; }
        }

        /// <summary>The licence models that allow this control.</summary>
        [Browsable(false)]
        public IList<LicenseModel> AllowedLicenseModels { get { return _allowedLicModels.AsReadOnly(); } }

        /// <summary>True after SetContext when the user's licence grants the control.</summary>
        [Browsable(false)]
        public bool SuccessfullRegistered { get; private set; }

        public void SetContext(UniarchModul modul, CSystemContext systemContext, CUserContext userContext)
        {
            SetContext(modul, systemContext, userContext, null);
        }

        public void SetContext(UniarchModul modul, CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext)
        {
            _Context.Modul = modul;
            _Context.SystemContext = systemContext;
            _Context.UserContext = userContext;
            _Context.MandantContext = mandantContext;

            SuccessfullRegistered = userContext != null && userContext.LicenseGrants(_allowedLicModels);
            if (SuccessfullRegistered)
                Start();
        }

        /// <summary>Called by SetContext once the control is registered.</summary>
        protected virtual void Start()
        {
        }
    }
}
