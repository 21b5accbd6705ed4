// Added for the build: the members UDFibuValidatableCtrl and the masks derived from it use as
// inherited helpers but that its base classes (UAOcrTransmitterCtrl, UVComponent) do not have:
// the contexts by their short names and MandantChanged, raised when the client context set with
// SetContext switches client.
using System;
using Dralalio.Context;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDFibuValidatableCtrl
    {
        /// <summary>Raised after the client context of this control switched client.</summary>
        public event EventHandler<EventArgs> MandantChanged;

        protected CSystemContext SystemContext
        {
            get { return Context.SystemContext; }
        }

        protected CUserContext UserContext
        {
            get { return Context.UserContext; }
        }

        protected override void Start()
        {
            base.Start();
            if (Context.MandantContext != null)
            {
                Context.MandantContext.MandantChanged -= MandantContext_MandantChangedForward;
                Context.MandantContext.MandantChanged += MandantContext_MandantChangedForward;
            }
        }

        private void MandantContext_MandantChangedForward(object sender, EventArgs e)
        {
            MandantChanged?.Invoke(this, e);
        }
    }
}
