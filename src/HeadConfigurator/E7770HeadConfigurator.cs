/*
 * Builds a Configuration object graph from a count of heads, a count of DUT interfaces and a count
 * of devices per channel card, then writes it as XML to the path given at construction. Config
 * stores the counts, derives the channel-card count and runs PopulateConfiguration.
 * PopulateConfiguration first allocates every list in BuildObjects, then fills the CIU settings,
 * heads, channel cards, LO cards, UXM5G and CIU connectors and cables. All steps share the count
 * fields and the conf instance, so they only work after Config has set them. On the UXM5G side,
 * DUT interfaces take ports 1 to 2 × numDutIfs and heads follow, so the cables name the same ports
 * the connector steps declare.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Glen;
using HeadConfigurators;

namespace HeadConfigurator
{
    public class E7770HeadConfigurator
    {
        private readonly string configFilePath;
        /// <summary>
        /// Rebuilt by each Config call; the Create methods fill it in place and Serialize writes it
        /// out.
        /// </summary>
        private Configuration conf;
        private readonly XmlSerializer serializer;
        /// <summary>
        /// Counts copied in by Config and read by every Create method; they keep their previous
        /// values until Config runs again.
        /// </summary>
        private int numHeads;
        private int numDutIfs;
        private int numDevicesPerChannelCard;
        /// <summary>
        /// Derived in Config, never passed in; CreateLoCards and CreateChannelCards use it as their
        /// entry count.
        /// </summary>
        private int numChannelCards;

        public E7770HeadConfigurator(string configFilePath)
        {
            // Built once per instance and reused by every Serialize call.
            serializer = new XmlSerializer(typeof (Configuration));
            this.configFilePath = configFilePath;
        }

        /// <summary>
        /// Each call starts from a fresh Configuration, so nothing from an earlier call survives,
        /// and the file at configFilePath is replaced at the end.
        /// </summary>
        public void Config(int numHeads, int numDutIfs, int numDevicesPerChannelCard)
        {
            this.numHeads = numHeads;
            this.numDutIfs = numDutIfs;
            this.numDevicesPerChannelCard = numDevicesPerChannelCard;
            // One device per card gives one card per head or device interface; otherwise DUT
            // interfaces and then heads fill cards in pairs, each rounded up as CreateHeads assigns
            // them, e.g. 3 heads, 2 DUT IFs, 2 per card: 1 + 2 = 3 cards.
            numChannelCards = numDevicesPerChannelCard == 1 ? (numHeads + numDutIfs) : (numDutIfs + 1)/2 + (numHeads + 1)/2;
            // version is the only field set here; everything else comes from
            // PopulateConfiguration.
            conf = new Configuration {version = "1.0"};
            PopulateConfiguration();
            Serialize();
        }

        private void Serialize()
        {
            // Removes any earlier file first, and the writer below opens with append off, so the
            // file holds only the new document.
            File.Delete(configFilePath);
            // The using block disposes the writer, which flushes and closes the file before Config
            // returns.
            using (var sw = new StreamWriter(configFilePath, false))
            {
                serializer.Serialize(sw, conf);
            }
        }

        private void PopulateConfiguration()
        {
            // BuildObjects must run first: every later step adds to lists it creates and would hit
            // null references without it.
            BuildObjects();
            // After BuildObjects, each step writes to its own part of conf, so their relative
            // order does not change the output.
            CreateFramework();
            CreateHeads();
            CreateChannelCards();
            CreateLoCards();
            CreateUxmConnectors();
            CreateCiuConnectors();
            CreateCables();
        }

        private void CreateFramework()
        {
            // The CIU serial and address set here are the same literals CreateHeads gives each
            // head.
            conf.Hardware.Ciu.Finalciu.version = "P2";
            conf.Hardware.Ciu.Finalciu.sn = "US12345678";
            conf.Hardware.Ciu.Finalciu.ipAddress = "10.168.0.90";
            // ConnectorInfo is not cleared here; it relies on BuildObjects having just created an
            // empty list, so it ends with three entries, one per connector type.
            conf.Connectors.ConnectorInfo.AddRange(new List<Configuration.ConnectorsInfoSpec.ConnectorInfoSpec>
            {
                new Configuration.ConnectorsInfoSpec.ConnectorInfoSpec
                {
                    // The MMW entry below equals UCiuHeadConfigurator's 22700 to 43600 multiplied
                    // by 1e6, with the same 20 and -50 power limits.
                    type = ConnectorType.LF,
                    maxFreq = 6e9,
                    minFreq = 3.8e8,
                    maxPower = 5,
                    minPower = -100
                },
                new Configuration.ConnectorsInfoSpec.ConnectorInfoSpec
                {
                    type = ConnectorType.IF,
                    maxFreq = 1.2e10,
                    minFreq = 5.9e9,
                    maxPower = 5,
                    minPower = -120
                },
                new Configuration.ConnectorsInfoSpec.ConnectorInfoSpec
                {
                    type = ConnectorType.MMW,
                    maxFreq = 4.36e10,
                    minFreq = 2.27e10,
                    maxPower = 20,
                    minPower = -50
                }
            });
        }

        private void BuildObjects()
        {
            // Allocates every container with an empty list so each Create step can Clear or Add
            // without null checks.
            conf.Hardware = new Configuration.HardwareSpec
            {
                Ciu = new Configuration.HardwareSpec.CiuSpec
                {
                    Finalciu = new Configuration.HardwareSpec.CiuSpec.FinalCiuSpec
                    {
                        Connectors = new Configuration.HardwareSpec.ConnectorsSpec
                        {
                            Connector = new List<Configuration.HardwareSpec.ConnectorSpec>()
                        }
                    }
                }
            };
            // Attached to the Finalciu object created just above.
            conf.Hardware.Ciu.Finalciu.LoCards = new Configuration.LoCardList {locard = new List<Configuration.LoCardSpec>()};
            conf.Hardware.Ciu.Finalciu.ChannelCards = new Configuration.ChannelCardList {channelcard = new List<Configuration.ChannelCardSpec>()};
            conf.Hardware.UXM5G = new Configuration.HardwareSpec.Uxm5GSpec
            {
                Connectors = new Configuration.HardwareSpec.ConnectorsSpec
                {
                    Connector = new List<Configuration.HardwareSpec.ConnectorSpec>()
                }
            };
            conf.Hardware.Heads = new Configuration.HardwareSpec.HeadsSpec
            {
                HeadP2 = new List<Configuration.HardwareSpec.HeadsSpec.HeadP2Spec>()
            };
            conf.Hardware.Cables = new Configuration.HardwareSpec.CablesSpec
            {
                Cable = new List<Configuration.HardwareSpec.CablesSpec.CableSpec>()
            };
            // These are per-type ranges, separate from the per-device connector lists; only
            // CreateFramework fills them.
            conf.Connectors = new Configuration.ConnectorsInfoSpec
            {
                ConnectorInfo = new List<Configuration.ConnectorsInfoSpec.ConnectorInfoSpec>()
            };
        }

        private void CreateLoCards()
        {
            // Clearing first keeps the step from duplicating entries if it runs again on the same
            // conf.
            conf.Hardware.Ciu.Finalciu.LoCards.locard.Clear();
            // One LO entry per channel card and two channels per LO id: id = (i + 2)/2 and channel
            // = i%2 + 1 give, for three cards, id:channel pairs 1:1, 1:2 and 2:1.
            for (int i = 0; i < numChannelCards; i++)
            {
                conf.Hardware.Ciu.Finalciu.LoCards.locard.Add(new Configuration.LoCardSpec
                {
                    id = (i + 2)/2,
                    channel = i%2 + 1,
                    NominalFrequencyMhz = 13e3
                });
            }
        }

        private void CreateChannelCards()
        {
            // Lookup tables indexed by card position: card 1 takes LO 1 channel 2, card 2 takes LO
            // 1 channel 1, card 3 takes LO 2 channel 2 and card 4 takes LO 2 channel 1. They hold
            // four entries, so the loop below expects at most four channel cards; a fifth index
            // throws IndexOutOfRangeException.
            var loCardIDs = new[] {1, 1, 2, 2};
            var loCardChannels = new[] {2, 1, 2, 1};
            conf.Hardware.Ciu.Finalciu.ChannelCards.channelcard.Clear();
            // A lone card uses 1:1 rather than the table's first entry, 1:2.
            if (numChannelCards == 1)
            {
                conf.Hardware.Ciu.Finalciu.ChannelCards.channelcard.Add(new Configuration.ChannelCardSpec
                {
                    id = 1,
                    dutIF = false,
                    loSourceId = "1:1"
                });
            }
            else
            {
                // With zero channel cards the loop adds nothing and the list stays empty.
                for (int i = 0; i < numChannelCards; i++)
                {
                    // Ids run from 1, and loSourceId is formatted as LO id, colon, LO channel,
                    // e.g. "2:2" for the third card.
                    conf.Hardware.Ciu.Finalciu.ChannelCards.channelcard.Add(new Configuration.ChannelCardSpec
                    {
                        id = i + 1,
                        dutIF = false,
                        loSourceId = $"{loCardIDs[i]}:{loCardChannels[i]}"
                    });
                }
            }
        }


        private void CreateCables()
        {
            // Cables for DUT interfaces come first, then cables for heads. Each DUT interface adds
            // 4 cables with one device per card and 8 otherwise, and each head adds 8, so 1 DUT IF
            // and 1 head with paired cards give 16 cables.
            conf.Hardware.Cables.Cable.Clear();
            for (int i = 0; i < numDutIfs; i++)
            {
                // One device per card gives a straight path: the odd UXM5G port goes to the odd
                // CIU LF TX connector and on to its IF connector, and the even port goes the same
                // way through LF RX.
                if (numDevicesPerChannelCard == 1)
                {
                    conf.Hardware.Cables.Cable.AddRange(new List<Configuration.HardwareSpec.CablesSpec.CableSpec>
                    {
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm tx - ciu lf
                        {
                            Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 1),
                            Connector2 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.TX),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm rx - ciu lf
                        {
                            Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 2),
                            Connector2 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.RX),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // ciu lf tx - ciu if
                        {
                            Connector1 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.TX),
                            Connector2 = EnumsAndConverters.GetCiuIfConnectorId(2*i + 1),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // ciu lf rx - ciu if
                        {
                            Connector1 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.RX),
                            Connector2 = EnumsAndConverters.GetCiuIfConnectorId(2*i + 2),
                            file = "Empty"
                        }
                    });
                }
                else
                {
                    // With paired cards, each UXM5G port is cabled to both LF connectors of the
                    // pair: the odd port to the TX sides and the even port to the RX sides. Each
                    // of the four LF connectors then goes to the IF connector of its index, which
                    // CreateCiuConnectors declares as TXRX in this mode. For i = 0: UXM 1 goes to
                    // LF1 TX and LF2 TX, and UXM 2 goes to LF1 RX and LF2 RX.
                    conf.Hardware.Cables.Cable.AddRange(new List<Configuration.HardwareSpec.CablesSpec.CableSpec>
                    {
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm tx - ciu lf
                        {
                            Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 1),
                            Connector2 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.TX),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm tx - ciu lf
                        {
                            Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 1),
                            Connector2 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.TX),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm rx - ciu lf
                        {
                            Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 2),
                            Connector2 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.RX),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm rx - ciu lf
                        {
                            Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 2),
                            Connector2 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.RX),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // ciu lf tx - ciu if
                        {
                            Connector1 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.TX),
                            Connector2 = EnumsAndConverters.GetCiuIfConnectorId(2*i + 1),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // ciu lf rx - ciu if
                        {
                            Connector1 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.RX),
                            Connector2 = EnumsAndConverters.GetCiuIfConnectorId(2*i + 1),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // ciu lf tx - ciu if
                        {
                            Connector1 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.TX),
                            Connector2 = EnumsAndConverters.GetCiuIfConnectorId(2*i + 2),
                            file = "Empty"
                        },
                        new Configuration.HardwareSpec.CablesSpec.CableSpec // ciu lf rx - ciu if
                        {
                            Connector1 = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.RX),
                            Connector2 = EnumsAndConverters.GetCiuIfConnectorId(2*i + 2),
                            file = "Empty"
                        }
                    });
                }
            }
            // Head cables start their UXM5G ports after the 2 × numDutIfs used above, e.g. with 2
            // DUT IFs head 0 uses ports 5 and 6, while its MMW indexes stay 2i + 1 and 2i + 2 with
            // no offset. Each port goes to both the In and the Out connector of its MMW index, and
            // both of those go to that index's connector with no orientation, matching the
            // connectors CreateHeads declares.
            for (int i = 0; i < numHeads; i++)
            {
                conf.Hardware.Cables.Cable.AddRange(new List<Configuration.HardwareSpec.CablesSpec.CableSpec>
                {
                    new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm tx - mmw input
                    {
                        Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 1 + numDutIfs*2),
                        Connector2 = EnumsAndConverters.GetMmwConnectorId(2*i + 1, ConnectorOrientation.In),
                        file = "Empty"
                    },
                    new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm rx - mmw output
                    {
                        Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 1 + numDutIfs*2),
                        Connector2 = EnumsAndConverters.GetMmwConnectorId(2*i + 1, ConnectorOrientation.Out),
                        file = "Empty"
                    },
                    new Configuration.HardwareSpec.CablesSpec.CableSpec // mmw LF input - mmw
                    {
                        Connector1 = EnumsAndConverters.GetMmwConnectorId(2*i + 1, ConnectorOrientation.In),
                        Connector2 = EnumsAndConverters.GetMmwConnectorId(2*i + 1, ConnectorOrientation.None),
                        file = "Empty"
                    },
                    new Configuration.HardwareSpec.CablesSpec.CableSpec // mmw LF output - mmw
                    {
                        Connector1 = EnumsAndConverters.GetMmwConnectorId(2*i + 1, ConnectorOrientation.Out),
                        Connector2 = EnumsAndConverters.GetMmwConnectorId(2*i + 1, ConnectorOrientation.None),
                        file = "Empty"
                    },
                    new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm tx - mmw input
                    {
                        Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 2 + numDutIfs*2),
                        Connector2 = EnumsAndConverters.GetMmwConnectorId(2*i + 2, ConnectorOrientation.In),
                        file = "Empty"
                    },
                    new Configuration.HardwareSpec.CablesSpec.CableSpec // uxm rx - mmw output
                    {
                        Connector1 = EnumsAndConverters.GetUxmConnectorId(2*i + 2 + numDutIfs*2),
                        Connector2 = EnumsAndConverters.GetMmwConnectorId(2*i + 2, ConnectorOrientation.Out),
                        file = "Empty"
                    },
                    new Configuration.HardwareSpec.CablesSpec.CableSpec // mmw LF input - mmw
                    {
                        Connector1 = EnumsAndConverters.GetMmwConnectorId(2*i + 2, ConnectorOrientation.In),
                        Connector2 = EnumsAndConverters.GetMmwConnectorId(2*i + 2, ConnectorOrientation.None),
                        file = "Empty"
                    },
                    new Configuration.HardwareSpec.CablesSpec.CableSpec // mmw LF output - mmw
                    {
                        Connector1 = EnumsAndConverters.GetMmwConnectorId(2*i + 2, ConnectorOrientation.Out),
                        Connector2 = EnumsAndConverters.GetMmwConnectorId(2*i + 2, ConnectorOrientation.None),
                        file = "Empty"
                    }
                });
            }
        }

        private void CreateCiuConnectors()
        {
            // Cleared first; entries below are appended for DUT interfaces, then for heads.
            conf.Hardware.Ciu.Finalciu.Connectors.Connector.Clear();
            // With no DUT interfaces and no heads the list gets this one LF TX connector instead
            // of none, and the loops below then add nothing.
            if (numDutIfs == 0 && numHeads == 0)
            {
                conf.Hardware.Ciu.Finalciu.Connectors
                    .Connector.Add(new Configuration.HardwareSpec.ConnectorSpec
                    {
                        name = ConnectorId.CIU1_1A_TX,
                        type = ConnectorType.LF,
                        direction = Direction.TX
                    });
            }
            // Only a value of exactly 1 takes this branch; every other value uses the paired
            // layout below.
            if (numDevicesPerChannelCard == 1)
            {
                // Four connectors per DUT interface, the same ones the one-per-card cables link:
                // LF TX at the odd index, LF RX at the even index, and one IF per index, TX at the
                // odd one and RX at the even one.
                for (int i = 0; i < numDutIfs; i++)
                {
                    conf.Hardware.Ciu.Finalciu.Connectors.Connector.AddRange(new List<Configuration.HardwareSpec.ConnectorSpec>
                    {
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.TX),
                            type = ConnectorType.LF,
                            direction = Direction.TX
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.RX),
                            type = ConnectorType.LF,
                            direction = Direction.RX
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuIfConnectorId(2*i + 1),
                            type = ConnectorType.IF,
                            direction = Direction.TX,
                            external = "true",
                            spectrumInversion = true
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuIfConnectorId(2*i + 2),
                            type = ConnectorType.IF,
                            direction = Direction.RX,
                            external = "true",
                            spectrumInversion = true
                        }
                    });
                }
                // Each head gets an LF TX and LF RX pair at a single index placed after the DUT
                // interfaces, 2 × (numDutIfs + i) + 1, so with 1 DUT IF head 0 uses index 3 and
                // head 1 uses index 5.
                for (int i = 0; i < numHeads; i++)
                {
                    conf.Hardware.Ciu.Finalciu.Connectors.Connector.AddRange(new List<Configuration.HardwareSpec.ConnectorSpec>
                    {
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuLfConnectorId(2*(numDutIfs + i) + 1, Direction.TX),
                            type = ConnectorType.LF,
                            direction = Direction.TX
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuLfConnectorId(2*(numDutIfs + i) + 1, Direction.RX),
                            type = ConnectorType.LF,
                            direction = Direction.RX
                        }
                    });
                }
            }
            else
            {
                // Paired layout: six connectors per DUT interface, LF TX and RX at both indexes
                // plus one TXRX IF at each. Heads add no CIU connectors in this branch.
                for (int i = 0; i < numDutIfs; i++)
                {
                    conf.Hardware.Ciu.Finalciu.Connectors.Connector.AddRange(new List<Configuration.HardwareSpec.ConnectorSpec>
                    {
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.TX),
                            type = ConnectorType.LF,
                            direction = Direction.TX
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuLfConnectorId(2*i + 1, Direction.RX),
                            type = ConnectorType.LF,
                            direction = Direction.RX
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuIfConnectorId(2*i + 1),
                            type = ConnectorType.IF,
                            direction = Direction.TXRX,
                            external = "true",
                            spectrumInversion = true
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.TX),
                            type = ConnectorType.LF,
                            direction = Direction.TX
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuLfConnectorId(2*i + 2, Direction.RX),
                            type = ConnectorType.LF,
                            direction = Direction.RX
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            name = EnumsAndConverters.GetCiuIfConnectorId(2*i + 2),
                            type = ConnectorType.IF,
                            direction = Direction.TXRX,
                            external = "true",
                            spectrumInversion = true
                        }
                    });
                }
            }
        }

        private void CreateUxmConnectors()
        {
            // UXM5G ports are numbered consecutively: 1 to 2 × numDutIfs for DUT interfaces, then
            // two per head. With 2 DUT IFs and 1 head that is ports 1 to 4, then 5 and 6, the same
            // numbers CreateCables uses.
            conf.Hardware.UXM5G.Connectors.Connector.Clear();
            for (int i = 0; i < numDutIfs; i++)
            {
                conf.Hardware.UXM5G.Connectors.Connector.Add(
                    new Configuration.HardwareSpec.ConnectorSpec
                    {
                        name = EnumsAndConverters.GetUxmConnectorId(2*i + 1),
                        type = ConnectorType.LF
                    });
                conf.Hardware.UXM5G.Connectors.Connector.Add(
                    new Configuration.HardwareSpec.ConnectorSpec
                    {
                        name = EnumsAndConverters.GetUxmConnectorId(2*i + 2),
                        type = ConnectorType.LF
                    });
            }

            for (int i = 0; i < numHeads; i++)
            {
                conf.Hardware.UXM5G.Connectors.Connector.AddRange(new List<Configuration.HardwareSpec.ConnectorSpec>
                {
                    new Configuration.HardwareSpec.ConnectorSpec
                    {
                        name = EnumsAndConverters.GetUxmConnectorId(2*i + 1 + numDutIfs*2),
                        type = ConnectorType.LF
                    },
                    new Configuration.HardwareSpec.ConnectorSpec
                    {
                        name = EnumsAndConverters.GetUxmConnectorId(2*i + 2 + numDutIfs*2),
                        type = ConnectorType.LF
                    }
                });
            }
        }

        private void CreateHeads()
        {
            // Cleared first so running the step again does not duplicate heads.
            conf.Hardware.Heads.HeadP2.Clear();

            for (int i = 0; i < numHeads; i++)
            {
                // Six connectors per head, three for each MMW index 2i + 1 and 2i + 2: an MMW TXRX
                // connector with no orientation, an LF In connector as TX and an LF Out connector
                // as RX. CreateCables joins In and Out to the unoriented connector.
                var headConnectors = new Configuration.HardwareSpec.ConnectorsSpec
                {
                    Connector = new List<Configuration.HardwareSpec.ConnectorSpec>
                    {
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            direction = Direction.TXRX,
                            external = "true",
                            name =
                                        EnumsAndConverters.GetMmwConnectorId(2*i + 1,
                                            ConnectorOrientation.None),
                            spectrumInversion = true,
                            type = ConnectorType.MMW
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            direction = Direction.TX,
                            name =
                                        EnumsAndConverters.GetMmwConnectorId(2*i + 1,
                                            ConnectorOrientation.In),
                            type = ConnectorType.LF
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            direction = Direction.RX,
                            name =
                                        EnumsAndConverters.GetMmwConnectorId(2*i + 1,
                                            ConnectorOrientation.Out),
                            type = ConnectorType.LF
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            direction = Direction.TXRX,
                            external = "true",
                            name =
                                        EnumsAndConverters.GetMmwConnectorId(2*i + 2,
                                            ConnectorOrientation.None),
                            spectrumInversion = true,
                            type = ConnectorType.MMW
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            direction = Direction.TX,
                            name =
                                        EnumsAndConverters.GetMmwConnectorId(2*i + 2,
                                            ConnectorOrientation.In),
                            type = ConnectorType.LF
                        },
                        new Configuration.HardwareSpec.ConnectorSpec
                        {
                            direction = Direction.RX,
                            name =
                                        EnumsAndConverters.GetMmwConnectorId(2*i + 2,
                                            ConnectorOrientation.Out),
                            type = ConnectorType.LF
                        }
                    }
                };
                int ciuCardId;
                string ciuChannel;
                // Only exactly 2 devices per card pairs heads on a card; every other value, 1
                // included, gives each head a card of its own.
                if (numDevicesPerChannelCard == 2)
                {
                    // Head cards follow the DUT interface cards, which hold two DUT interfaces
                    // each, rounded up. With 3 DUT IFs and 3 heads that is 2 DUT IF cards, so
                    // heads 0 and 1 share card 3 with channel numbers 1 and 2, and head 2 takes
                    // card 4, matching the 4 cards Config derives.
                    var numDutIfChannelCards = (numDutIfs + 1)/2;
                    ciuCardId = (i/2 + 1) + numDutIfChannelCards;
                    ciuChannel = EnumsAndConverters.GetChannelLetter(i%2 + 1);
                }
                else
                {
                    // One card per head after one card per DUT interface, always on channel A;
                    // with 2 DUT IFs, head 0 gets card 3.
                    ciuCardId = i + 1 + numDutIfs;
                    ciuChannel = "A";
                }

                // The serial and CIU address are the same literals CreateFramework sets on the
                // CIU, and every head gets mode TwoPort; ciuCard is stored as text.
                conf.Hardware.Heads.HeadP2.Add(new Configuration.HardwareSpec.HeadsSpec.HeadP2Spec
                {
                    sn = "US12345678",
                    ciu = "10.168.0.90",
                    ciuCard = ciuCardId.ToString(),
                    ciuChannel = ciuChannel,
                    mode = "TwoPort",
                    Connectors = headConnectors
                });
            }
        }
    }
}
