/*
 * These are plain property classes that XmlSerializer maps to and from the CIU configuration XML.
 * The root holds arrays of devices, heads and connector limits, and the other classes are the
 * nested parts of a head. Each public read/write property becomes an element with the same name.
 * XmlArrayItem renames the items of an array, so DeviceCollection holds Device elements instead of
 * elements named after the item type.
 */
using System.Xml.Serialization;

namespace HeadConfigurator
{
    /// <summary>
    /// Root of the CIU configuration file written by UCiuHeadConfigurator with XmlSerializer. Each
    /// type is named after where it stands in the XML.
    /// </summary>
    public class S9100_CiuConfiguration
    {
        [XmlArrayItem("Device")]
        public S9100_CiuConfigurationDevice[] DeviceCollection { get; set; }
        [XmlArrayItem("Head")]
        public S9100_CiuConfigurationHead[] HeadCollection { get; set; }
        /// <summary>
        /// ConnectorConnection items are also named Connector, the same name used inside a head's
        /// Connectors array; the two are told apart only by where they sit in the XML.
        /// </summary>
        [XmlArrayItem("Connector")]
        public S9100_CiuConfigurationConnector[] ConnectorConnection { get; set; }
    }

    /// <summary>
    /// Every class here keeps the implicit public parameterless constructor, which XmlSerializer
    /// needs in order to create it while reading.
    /// </summary>
    public class S9100_CiuConfigurationDevice
    {
        public int Index { get; set; }
        public string Id { get; set; }
        public string Model { get; set; }
        public string VisaResource { get; set; }
    }

    public class S9100_CiuConfigurationHead
    {
        public string Id { get; set; }
        public S9100_CiuConfigurationHeadCiuModule CiuModule { get; set; }
        public S9100_CiuConfigurationHeadLoModule LoModule { get; set; }
        /// <summary>
        /// Within a head, the items of Connectors are written as Connector elements.
        /// </summary>
        [XmlArrayItem("Connector")]
        public S9100_CiuConfigurationHeadConnector[] Connectors { get; set; }
    }

    public class S9100_CiuConfigurationHeadCiuModule
    {
        public string Id { get; set; }
    }

    public class S9100_CiuConfigurationHeadLoModule
    {
        public int Channel { get; set; }
        public string Id { get; set; }
    }

    public class S9100_CiuConfigurationHeadConnector
    {
        public string ConnectorId { get; set; }
        public string ConnectorType { get; set; }
    }

    public class S9100_CiuConfigurationConnector
    {
        public string Type { get; set; }
        public double FrequencyMax { get; set; }
        public double FrequencyMin { get; set; }
        public double PowerMax { get; set; }
        public double PowerMin { get; set; }
    }
}
