// Missing own type: the field kinds of namespace uaCommon, of which DlgFileConvertOptions names only
// e_UIFieldKindInt (passed, cast to int, as the limit of a numeric time-out box). Its number is not in
// the snapshot; as the only member it is 0, which the validator reads as "no length limit".
namespace uaCommon
{
    public enum EFieldKind
    {
        e_UIFieldKindInt
    }
}
