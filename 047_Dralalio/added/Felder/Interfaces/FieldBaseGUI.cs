// Missing own type: generic base of the drawable capture-mask fields
// (FieldDrawable<T> in src/ApproveService/SchemaGenerated.cs). No caller uses a member of it.
namespace Dralalio.Felder.Interfaces
{
    public abstract class FieldBaseGUI<T>
    {
    }
}
