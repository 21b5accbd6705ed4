/*
 * Loads, saves, deletes and checks a named configuration; Save takes a MemoryStream and Load
 * returns bytes.
 */
using System.IO;

namespace UAManagement.Interfaces
{
    public interface IUserConfigProvider
    {
        string ConfigName { get; }
        byte[] Load();
        BoolResult Delete();
        bool Save(MemoryStream stream);
        bool Exists();
    }
}
