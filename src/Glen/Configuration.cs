/*
 * Defines the object tree that XmlSerializer reads from and writes to the configuration XML. The
 * Configuration root holds three sections: the hardware description, capability ranges per
 * connector type, and trigger settings. Public fields and read/write properties become child
 * elements named after the member, unless they are marked [XmlAttribute], in which case they
 * become attributes. Lists marked [XmlElement] appear as repeated sibling elements with no wrapper
 * element around them. Enum-typed attributes are written and read by member name, so the names of
 * ConnectorId, ConnectorType and Direction are part of the file format.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;

namespace Glen
{
    /// <summary>
    /// The implicit public parameterless constructor is what XmlSerializer uses to create this type
    /// and every nested type below; adding a constructor with parameters requires keeping a
    /// parameterless one.
    /// </summary>
    public class Configuration
    {
        [XmlAttribute]
        public string version;
        /// <summary>
        /// If a section's element is absent from the XML, the matching field stays null after
        /// deserialization, so readers must check each section before use.
        /// </summary>
        public HardwareSpec Hardware;
        public ConnectorsInfoSpec Connectors;
        public TriggersSpec Triggers;

        #region auxillary classes

        /// <summary>
        /// Each device section below carries its own ConnectorsSpec, so the same Connector element
        /// shape appears under several parents.
        /// </summary>
        public class HardwareSpec
        {
            public Uxm5GSpec UXM5G;
            public PropsimSpec Propsim;
            public HeadsSpec Heads;
            public CiuSpec Ciu;
            public CablesSpec Cables;

            #region child classes

            public class Uxm5GSpec
            {
                public ConnectorsSpec Connectors;
            }

            public class PropsimSpec
            {
                public ConnectorsSpec Connectors;
            }

            /// <summary>
            /// A missing attribute deserializes to 0. Attribute names are taken verbatim from the
            /// field names, including additonalWidth, so renaming a field changes the XML the file
            /// must contain.
            /// </summary>
            public class TriggerSpec
            {
                [XmlAttribute]
                public int delay;
                [XmlAttribute]
                public int additonalWidth;
                [XmlAttribute]
                public int polarity;
            }

            public class HeadsSpec
            {
                [XmlElement]
                public List<HeadP2Spec> HeadP2;

                #region child classes

                /// <summary>
                /// Properties are used here instead of fields so the class can implement IHeadSpec.
                /// Version is get-only, so XmlSerializer skips it and it reports "P2" whatever the
                /// XML holds.
                /// </summary>
                public class HeadP2Spec: IHeadSpec
                {
                    [XmlAttribute]
                    public string sn { get; set; }
                    [XmlAttribute]
                    public string ciu { get; set; }
                    [XmlAttribute]
                    public string ciuCard { get; set; }
                    [XmlAttribute]
                    public string ciuChannel { get; set; }
                    [XmlAttribute]
                    public string mode { get; set; }
                    public TriggerSpec Trigger { get; set; }
                    public ConnectorsSpec Connectors { get; set; }
                    public string Version { get{return "P2";} }
                }

                /// <summary>
                /// Lets callers work with head entries without depending on the concrete class;
                /// HeadP2Spec provides every member with public read/write access except Version.
                /// </summary>
                public interface IHeadSpec
                {
                    string sn { get; set; }
                    ConnectorsSpec Connectors{ get; set; }                    
                    string Version { get; }
                    string ciu { get; set; }
                    string ciuCard { get; set; }
                    string ciuChannel { get; set; }
                    string mode { get; set; }
                    TriggerSpec Trigger { get; set; }
                }

                #endregion

            }

            public class CiuSpec
            {
                [XmlElement]
                public FinalCiuSpec Finalciu;

                #region child classes

                public class FinalCiuSpec
                {
                    [XmlAttribute]
                    public string version;
                    [XmlAttribute]
                    public string sn;
                    [XmlAttribute]
                    public string ipAddress;
                    /// <summary>
                    /// These wrapper types give nesting such as a ChannelCards element that
                    /// contains repeated channelcard elements.
                    /// </summary>
                    public ChannelCardList ChannelCards;
                    public LoCardList LoCards;
                    public ConnectorsSpec Connectors;
                    public TriggerSpec Trigger;
                }

                #endregion
            }

            public class CablesSpec
            {
                [XmlElement]
                public List<CableSpec> Cable;

                public class CableSpec
                {
                    /// <summary>
                    /// Parsed by enum member name, for example C3 or MMW1_In; a name that
                    /// ConnectorId does not define makes deserialization throw. An absent attribute
                    /// leaves the field at 0, which is Not_Connected.
                    /// </summary>
                    [XmlAttribute]
                    public ConnectorId Connector1;
                    [XmlAttribute]
                    public ConnectorId Connector2;
                    [XmlAttribute]
                    public string file;
                }
            }

            /// <summary>
            /// DefaultValue only makes XmlSerializer omit an attribute on write when the field
            /// equals that value; it does not fill anything in on read. The field initializers
            /// supply those defaults instead, so a connector written without a direction attribute
            /// reads back as TXRX.
            /// </summary>
            public class ConnectorSpec
            {
                [XmlAttribute]
                public ConnectorId name;
                [XmlAttribute]
                public ConnectorType type;
                /// <summary>
                /// This field has no initializer and no default, so it is null when the attribute
                /// is absent.
                /// </summary>
                [XmlAttribute]
                public string external;
                [DefaultValue(false)]
                [XmlAttribute]
                public bool spectrumInversion;
                [DefaultValue("")]
                [XmlAttribute]
                public string triggerConnector = string.Empty;
                [DefaultValue("")]
                [XmlAttribute]
                public string triggerType = string.Empty;
                [DefaultValue(Direction.TXRX)]
                [XmlAttribute]
                public Direction direction = Direction.TXRX;


            }

            public class ConnectorsSpec
            {
                [XmlElement]
                public List<ConnectorSpec> Connector;
            }

            #endregion
        }

        /// <summary>
        /// XmlSerializer sees only the public fields. The IChannelCard view is effectively
        /// read-only because its setters discard the value, so changes must go through the fields.
        /// </summary>
        public class ChannelCardSpec: IChannelCard
        {
            [XmlAttribute]
            public int id;
            [XmlAttribute]
            public bool dutIF;
            [XmlAttribute]
            public string loSourceId;

            /// <summary>
            /// For example, assigning 5 to ChannelCardId through an IChannelCard reference leaves
            /// id unchanged.
            /// </summary>
            int IChannelCard.ChannelCardId { get{return id;} 
                                             set{} }
            bool IChannelCard.dutIF { get{return dutIF;} 
                                      set{} }
            string IChannelCard.LoSourceId { get{return loSourceId;} 
                                             set{} }
        }

        public class ChannelCardList
        {
            [XmlElement]
            public List<ChannelCardSpec> channelcard;
        }

        /// <summary>
        /// Follows the same pattern as ChannelCardSpec: public fields carry the XML data, and the
        /// explicit ILoCard setters ignore assignments.
        /// </summary>
        public class LoCardSpec : ILoCard
        {
            [XmlAttribute]
            public int id;
            [XmlAttribute]
            public int channel;
            /// <summary>
            /// The attribute in the XML is named NominalFrequencyMhz, exactly as this field is
            /// spelled.
            /// </summary>
            [XmlAttribute]
            public double NominalFrequencyMhz;

            int ILoCard.Id { get{return id;} 
                             set{} }
            int ILoCard.Channel { get{return channel;} 
                                  set{} }
            double ILoCard.NominalFrequencyMhz { get{return NominalFrequencyMhz;} 
                                                 set{} }
        }

        public class LoCardList
        {
            [XmlElement]
            public List<LoCardSpec> locard;
        }

        /// <summary>
        /// Holds one entry per ConnectorType with frequency and power limits. XmlSerializer parses
        /// the doubles with culture-independent XML formatting, so the decimal separator in the
        /// file is always a dot.
        /// </summary>
        public class ConnectorsInfoSpec
        {
            [XmlElement]
            public List<ConnectorInfoSpec> ConnectorInfo;

            #region child classes
            public class ConnectorInfoSpec
            {
                [XmlAttribute]
                public ConnectorType type;
                [XmlAttribute]
                public double maxFreq;
                [XmlAttribute]
                public double minFreq;
                [XmlAttribute]
                public double minPower;
                [XmlAttribute]
                public double maxPower;

                [XmlElement]
                public List<InversionFrequencyRangeSpec> InversionFrequencyRange;

                #region child classes
                public class InversionFrequencyRangeSpec
                {
                    [XmlAttribute]
                    public double initialFreq;
                    [XmlAttribute]
                    public double finalFreq;
                    /// <summary>
                    /// Kept as a free string, unlike ConnectorSpec.direction, so any text is
                    /// accepted here and no enum check happens on read.
                    /// </summary>
                    [XmlAttribute]
                    public string direction;
                }
                #endregion
            }
            #endregion
        }

        public class TriggersSpec
        {
            [XmlElement]
            public List<TriggerInfoSpec> TriggerInfo;
            
            #region child classes
            /// <summary>
            /// Here delay and additionalWidth are doubles and polarity is a string, whereas the
            /// per-device TriggerSpec uses ints for all three, so values need conversion to move
            /// between the two types.
            /// </summary>
            public class TriggerInfoSpec
            {
                [XmlAttribute]
                public string type;
                [XmlAttribute]
                public double delay;
                [XmlAttribute]
                public double additionalWidth;
                [XmlAttribute]
                public string polarity;
            }
            #endregion
        }        
        #endregion

        #region Interfaces
        /// <summary>
        /// These interfaces declare setters, but the implementations in this file ignore them.
        /// </summary>
        public interface IChannelCard
        {
            int ChannelCardId { get; set; }
            bool dutIF { get; set; }
            string LoSourceId { get; set; }        
        }        
        public interface ILoCard
        {
            int Id { get; set; }
            double NominalFrequencyMhz { get; set; }
            int Channel { get; set; }
        }
        #endregion
    }

    #region enums
    /// <summary>
    /// Member names are matched against attribute text during deserialization, so renaming a member
    /// breaks existing configuration files.
    /// </summary>
    public enum ConnectorType
    {
        LF,
        IF,
        MMW
    }

    public enum Direction
    {
        None,
        TX,
        RX,
        TXRX
    }

    /// <summary>
    /// Values fall into numeric blocks: 1–16, the 100s, the 200s and 300 onward. The XML stores
    /// names, so the numbers matter only where code casts integers to this enum. Not_Connected is 0
    /// and is therefore also the value of any unset ConnectorId field.
    /// </summary>
    public enum ConnectorId
    {
        Not_Connected = 0,

        C1 = 1,
        C2 = 2,
        C3 = 3,
        C4 = 4,
        C5 = 5,
        C6 = 6,
        C7 = 7,
        C8 = 8,
        C9 = 9,
        C10 = 10,
        C11 = 11,
        C12 = 12,
        C13 = 13,
        C14 = 14,
        C15 = 15,
        C16 = 16,

        IF1_1A = 100,
        IF1_1B = 101,
        IF1_2A = 102,
        IF1_2B = 103,
        IF1_3A = 104,
        IF1_3B = 105,
        IF1_4A = 106,
        IF1_4B = 107,

        MMW1 = 200,
        MMW2 = 201,
        MMW3 = 202,
        MMW4 = 203,
        MMW5 = 204,
        MMW6 = 205,
        MMW7 = 206,
        MMW8 = 207,

        HIF1 = 300,
        HIF2 = 301,

        CIU1_IF_1A = 302,
        CIU1_IF_1B = 303,
        CIU1_1A = 304,
        CIU1_1B = 305,

        AUX1_TX_A = 306,
        AUX1_RX_A = 307,
        AUX1_TX_B = 308,
        AUX1_RX_B = 309,

        AUX1_A = 310,
        AUX1_B = 311,
        CIU1_2A = 312,
        CIU1_2B = 313,
        CIU1_3A = 314,
        CIU1_3B = 315,
        CIU1_4A = 316,
        CIU1_4B = 317,

        CIU1_IF_2A = 318,
        CIU1_IF_2B = 319,
        CIU1_IF_3A = 320,
        CIU1_IF_3B = 321,
        CIU1_IF_4A = 322,
        CIU1_IF_4B = 323,

        CIU1_1A_TX = 324,
        CIU1_1B_TX = 325,
        CIU1_1A_RX = 326,
        CIU1_1B_RX = 327,
        CIU1_2A_TX = 328,
        CIU1_2B_TX = 329,
        CIU1_2A_RX = 330,
        CIU1_2B_RX = 331,
        CIU1_3A_TX = 332,
        CIU1_3B_TX = 333,
        CIU1_3A_RX = 334,
        CIU1_3B_RX = 335,
        CIU1_4A_TX = 336,
        CIU1_4B_TX = 337,
        CIU1_4A_RX = 338,
        CIU1_4B_RX = 339,

        RF1 = 340,
        RF2 = 341,
        RF3 = 342,
        RF4 = 343,
        RF5 = 344,
        RF6 = 345,
        RF7 = 346,
        RF8 = 347,

        MMW1_In = 348,
        MMW1_Out = 349,

        MMW2_In = 350,
        MMW2_Out = 351,

        MMW3_In = 352,
        MMW3_Out = 353,

        MMW4_In = 354,
        MMW4_Out = 355,

        MMW5_In = 356,
        MMW5_Out = 357,

        MMW6_In = 358,
        MMW6_Out = 359,

        MMW7_In = 360,
        MMW7_Out = 361,

        MMW8_In = 362,
        MMW8_Out = 363


    }
    #endregion
}
