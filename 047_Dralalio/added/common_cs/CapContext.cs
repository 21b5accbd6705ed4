// Missing own type: common_cs.CapContext, the base class of Dralalio.Common.Archive (and
// the context type that dialogs such as DlgSetArchiv and DlgStackSelectPersonenkonto take). A
// module derived from it names the licence models that allow it; it counts as registered only when
// a user context is given whose licence grants one of them (its key data), the same rule as UVComponent. The
// contexts are kept in the protected fields the derived code uses (_SystemContext, _UserContext,
// _MandantContext); the mandant context may be null, the derived module builds one when it needs
// it. It derives from CHelpers so the derived code reaches its static helpers (IsPicture, CleanPath,
// StartPFCreateExe) unqualified.
using System.Collections.Generic;
using Dralalio.Context;

namespace common_cs
{
    public class CapContext : CHelpers
    {
        private readonly List<LicenseModel> _allowedLicModels;

        protected CSystemContext _SystemContext;
        protected CUserContext _UserContext;
        protected CMandantContext _MandantContext;

        public CapContext(UniarchModul modul, List<LicenseModel> allowedLicModels, CSystemContext systemContext, CUserContext userContext)
            : this(modul, allowedLicModels, systemContext, userContext, null)
        {
        }

        public CapContext(UniarchModul modul, List<LicenseModel> allowedLicModels, CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext)
        {
            Modul = modul;
            _allowedLicModels = allowedLicModels ?? new List<LicenseModel>();
            _SystemContext = systemContext;
            _UserContext = userContext;
            _MandantContext = mandantContext;
            SuccessfullRegistered = userContext != null && userContext.LicenseGrants(_allowedLicModels);
        }

        /// <summary>The module this context works for.</summary>
        public UniarchModul Modul { get; private set; }

        /// <summary>True when the user's licence grants one of the models that allow the module.</summary>
        public bool SuccessfullRegistered { get; private set; }

        public CSystemContext SystemContext { get { return _SystemContext; } }

        public CUserContext UserContext { get { return _UserContext; } }

        public CMandantContext MandantContext { get { return _MandantContext; } }
    }
}
