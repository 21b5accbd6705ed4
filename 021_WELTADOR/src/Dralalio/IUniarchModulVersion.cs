/*
 * Contract through which a module reports its version as a Version.
 */
using System;

namespace WELTADOR.Dralalio
{
    public interface IUniarchModulVersion
    {
        Version GetVersion();
    }
}
