/*
 * Tests the E7770 configurator by writing a file for given counts of heads, DUT interfaces and
 * devices per channel card, then reading it back into Configuration through XmlFile. One test
 * fixes the full layout for one head and one DUT interface. The other shows how the counts change
 * card choice, connector counts and cable counts, and which counts throw.
 */
using System;
using System.Linq;
using Glen;
using Xunit;

namespace HeadConfigurator.Tests
{
    public class E7770HeadConfiguratorTests
    {
        /// <summary>
        /// If Config throws, XmlFile still deletes the temporary file and the exception reaches the
        /// caller without a read.
        /// </summary>
        private static Configuration ConfigAndRead(int numHeads, int numDutIfs, int numDevicesPerChannelCard)
        {
            return XmlFile.WriteAndRead<Configuration>(path => new E7770HeadConfigurator(path).Config(numHeads, numDutIfs, numDevicesPerChannelCard));
        }

        [Fact]
        public void OneHeadOneDutIfFileReadsBack()
        {
            var conf = ConfigAndRead(1, 1, 1);

            var head = Assert.Single(conf.Hardware.Heads.HeadP2);
            Assert.Equal("2", head.ciuCard);
            Assert.Equal("A", head.ciuChannel);
            Assert.Equal(new[]
                {
                    ConnectorId.MMW1, ConnectorId.MMW1_In, ConnectorId.MMW1_Out,
                    ConnectorId.MMW2, ConnectorId.MMW2_In, ConnectorId.MMW2_Out
                },
                head.Connectors.Connector.Select(c => c.name));
            Assert.Equal(new[] {"1:2", "1:1"}, conf.Hardware.Ciu.Finalciu.ChannelCards.channelcard.Select(c => c.loSourceId));
            var uxm = conf.Hardware.UXM5G.Connectors.Connector;
            Assert.Equal(new[] {ConnectorId.C1, ConnectorId.C2, ConnectorId.C3, ConnectorId.C4}, uxm.Select(c => c.name));
            Assert.Equal(Direction.TXRX, uxm[0].direction);
            Assert.Equal(12, conf.Hardware.Cables.Cable.Count);
        }

        [Fact]
        public void CountsChooseCardsConnectorsAndErrors()
        {
            var shared = ConfigAndRead(2, 2, 2);
            // With two devices on each channel card, both heads share card 2 and use channels A
            // and B.
            Assert.Equal(new[] {"2", "2"}, shared.Hardware.Heads.HeadP2.Select(h => h.ciuCard));
            Assert.Equal(new[] {"A", "B"}, shared.Hardware.Heads.HeadP2.Select(h => h.ciuChannel));
            // Six CIU connectors for each DUT interface and none for the heads.
            Assert.Equal(2*6, shared.Hardware.Ciu.Finalciu.Connectors.Connector.Count);
            // With two heads and two DUT interfaces, 32 cables are expected, written as eight per
            // head plus eight per DUT interface.
            Assert.Equal(2*8 + 2*8, shared.Hardware.Cables.Cable.Count);

            // An odd number of DUT interfaces and heads still gives each head's card an entry.
            var odd = ConfigAndRead(1, 1, 2);
            Assert.Equal("2", Assert.Single(odd.Hardware.Heads.HeadP2).ciuCard);
            // Channel card ids start at 1 and come back in order.
            Assert.Equal(new[] {1, 2}, odd.Hardware.Ciu.Finalciu.ChannelCards.channelcard.Select(c => c.id));
            Assert.Equal(2, odd.Hardware.Ciu.Finalciu.LoCards.locard.Count);

            // With no heads and no DUT interfaces, the file still holds exactly one CIU connector.
            var empty = ConfigAndRead(0, 0, 1);
            Assert.Equal(ConnectorId.CIU1_1A_TX, Assert.Single(empty.Hardware.Ciu.Finalciu.Connectors.Connector).name);

            // The test expects these exact exception types: IndexOutOfRangeException for three
            // heads on two DUT interfaces, and ArgumentException for four heads on one.
            Assert.Throws<IndexOutOfRangeException>(() => ConfigAndRead(3, 2, 1));
            Assert.Throws<ArgumentException>(() => ConfigAndRead(4, 1, 2));
        }
    }
}
