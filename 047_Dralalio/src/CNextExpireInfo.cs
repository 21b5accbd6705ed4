/*
 * Plain holder for a next-expiry date and two flags that qualify it.
 */
namespace Dralalio
{
    using System;

    public class CNextExpireInfo
    {
        public bool IncludePostBack { get; set; }

        public DateTime ExpireDate { get; set; }

        public bool IsGlobal { get; set; }
    }
}
