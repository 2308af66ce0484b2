using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace SynoRa.Tests
{
    // Read() looks for SynoRa.xml beside the SynoRa assembly, so every test here uses that one
    // file; the tests of one class run one after another.
    public class IxmetorSetupReadTests : IDisposable
    {
        // The path as Read() builds it. On Windows that is <folder>\SynoRa.xml; under Mono on
        // Linux the backslash is no separator, so it is a file named "<last folder>\SynoRa.xml"
        // in the folder above: the same string either way.
        static readonly string XmlPath =
            Path.GetDirectoryName(typeof(Ixmetor_Setup).Assembly.Location) + @"\SynoRa.xml";

        public IxmetorSetupReadTests()
        {
            File.Delete(XmlPath);
        }

        public void Dispose()
        {
            File.Delete(XmlPath);
        }

        [Fact]
        public void Read_FileWithOneTextChanged_GivesThatTextAndTheDefaults()
        {
            Ixmetor_Setup written = new Ixmetor_Setup();
            written.BUTTON1_TEXT[(int)Ixmetor_Setup.LANG.EN] = "Install";
            using (StreamWriter sw = new StreamWriter(XmlPath))
            {
                new XmlSerializer(typeof(Ixmetor_Setup)).Serialize(sw, written);
            }

            Ixmetor_Setup read = new Ixmetor_Setup().Read();

            Assert.NotNull(read);
            Assert.Equal("Install", read.BUTTON1_TEXT[(int)Ixmetor_Setup.LANG.EN]);
            Assert.Equal(new Ixmetor_Setup().BUTTON2_TEXT, read.BUTTON2_TEXT);
        }

        [Fact]
        public void Read_MissingFile_GivesNull()
        {
            Assert.Null(new Ixmetor_Setup().Read());
        }

        [Fact]
        public void Read_BrokenFile_GivesNull()
        {
            File.WriteAllText(XmlPath, "<Ixmetor_Setup><NAME>App</Ixmetor_Setup>");

            Assert.Null(new Ixmetor_Setup().Read());
        }
    }
}
