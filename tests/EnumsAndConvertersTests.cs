/*
 * Pins the mappings from port numbers to connector ids and the inputs that EnumsAndConverters
 * rejects with ArgumentException.
 */
using System;
using Glen;
using HeadConfigurators;
using Xunit;

namespace HeadConfigurator.Tests
{
    public class EnumsAndConvertersTests
    {
        [Fact]
        public void PortNumbersMapToConnectorIds()
        {
            // LF port 3 with TX maps to CIU1_2A_TX, and port 8 with RX maps to CIU1_4B_RX.
            Assert.Equal(ConnectorId.CIU1_2A_TX, EnumsAndConverters.GetCiuLfConnectorId(3, Direction.TX));
            Assert.Equal(ConnectorId.CIU1_4B_RX, EnumsAndConverters.GetCiuLfConnectorId(8, Direction.RX));
            // LF lookups reject TXRX as a direction and reject port 9.
            Assert.Throws<ArgumentException>(() => EnumsAndConverters.GetCiuLfConnectorId(3, Direction.TXRX));
            Assert.Throws<ArgumentException>(() => EnumsAndConverters.GetCiuLfConnectorId(9, Direction.TX));
            // IF port 5 maps to IF1_3A.
            Assert.Equal(ConnectorId.IF1_3A, EnumsAndConverters.GetCiuIfConnectorId(5));
            Assert.Equal(ConnectorId.MMW3_In, EnumsAndConverters.GetMmwConnectorId(3, ConnectorOrientation.In));
            // The MMW lookup also works without an orientation and gives the plain connector name.
            Assert.Equal(ConnectorId.MMW8, EnumsAndConverters.GetMmwConnectorId(8));
            Assert.Throws<ArgumentException>(() => EnumsAndConverters.GetUxmConnectorId(9));
            Assert.Throws<ArgumentException>(() => EnumsAndConverters.GetMmwConnectorId(9));
            Assert.Throws<ArgumentException>(() => EnumsAndConverters.GetChannelLetter(3));
        }
    }
}
