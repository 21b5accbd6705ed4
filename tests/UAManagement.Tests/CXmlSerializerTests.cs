using System.IO;
using UAManagement.Serializer;
using Xunit;

namespace UAManagement.Tests
{
    public class Setting
    {
        public string Name;
        public int Wert;
    }

    public class CXmlSerializerTests
    {
        [Fact]
        public void SettingWrittenToFileIsReadBack()
        {
            string file = Path.GetTempFileName();
            try
            {
                Assert.True(CXmlSerializer.Serialize(new Setting { Name = "Ablage", Wert = 7 }, file));
                Setting back = CXmlSerializer.Deserialize<Setting>(file);
                Assert.Equal("Ablage", back.Name);
                Assert.Equal(7, back.Wert);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void BrokenXmlIsRejected()
        {
            Assert.ThrowsAny<System.Exception>(() => CXmlSerializer.DeserializeFromString<Setting>("<Setting><Name>x</Setting>"));
        }
    }
}
