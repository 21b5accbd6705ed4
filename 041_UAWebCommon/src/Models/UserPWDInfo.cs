/*
 * Carries a KUERZEL with PWD, PWD2 and OLDPWD, all as plain strings.
 */
namespace UAWebCommon.Models;

public class UserPwdInfo
{
    public string KUERZEL { get; set; }

    public string PWD { get; set; }

    public string PWD2 { get; set; }

    public string OLDPWD { get; set; }
}
