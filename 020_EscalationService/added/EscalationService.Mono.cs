// Mend for running under Mono (mono-service): Mono's ServiceBase.RequestAdditionalTime throws
// NotImplementedException, which ended OnStart before the service started. The call only asks the
// Windows service control manager for more start/stop time, so under Mono it is left out.
using System;
using System.ServiceProcess;

namespace EscalationService
{
    public partial class EscalationService
    {
        new void RequestAdditionalTime(int milliseconds)
        {
            try
            {
                base.RequestAdditionalTime(milliseconds);
            }
            catch (NotImplementedException)
            {
            }
        }
    }
}
