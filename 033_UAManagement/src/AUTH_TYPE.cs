/*
 * Flag enum where NONE is zero and AUTH_LOGIN is the single bit 1.
 */
using System;

namespace UAManagement
{
    [Flags]
    public enum AUTH_TYPE
    {
        NONE = 0,
        AUTH_LOGIN = 1
    }
}
