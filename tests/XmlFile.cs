using System;
using System.IO;
using System.Xml.Serialization;

namespace HeadConfigurator.Tests
{
    /// <summary>
    /// Lets a configurator write a temporary file and reads it back with XmlSerializer.
    /// </summary>
    internal static class XmlFile
    {
        public static T WriteAndRead<T>(Action<string> write)
        {
            var path = Path.GetTempFileName();
            try
            {
                write(path);
                using (var reader = new StreamReader(path))
                {
                    return (T) new XmlSerializer(typeof (T)).Deserialize(reader);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
