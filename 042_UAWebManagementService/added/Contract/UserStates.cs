// Added: the enums of namespace UAWebManagementService.Contract that UserController uses were
// missing. Written from their callers: the user filters compare the BENUTZER columns INAKTIV,
// CAN_RECEIVE_REDIRECT, CAN_WORK_AS_DEPUTY (0/1) with them; a filter value of -1 turns a filter
// off (as GroupController's filters of the same request say).
namespace UAWebManagementService.Contract
{
    /// <summary>Value of BENUTZER.INAKTIV.</summary>
    public enum InactiveState
    {
        Active = 0,
    }

    /// <summary>Filter value of a 0/1 user column; Invalid = no filter.</summary>
    public enum IsActive
    {
        Invalid = -1,
    }
}
