/*
 * Tests the CIU configurator by passing HeadControllers and reading the written file back as
 * S9100_CiuConfiguration. The assertions fix device order, head ids, LO channel numbering, LO ids,
 * head connector names and the single connector limit entry.
 */
using System.Linq;
using Xunit;

namespace HeadConfigurator.Tests
{
    public class UCiuHeadConfiguratorTests
    {
        /// <summary>
        /// Every head gets model HC; only the VISA addresses and the LO model and address change
        /// between heads.
        /// </summary>
        private static HeadController Head(string visa, string loModel, string loVisa)
        {
            return new HeadController {Model = "HC", VisaAddress = visa, Lo = new Lo {Model = loModel, VisaAddress = loVisa}};
        }

        private static S9100_CiuConfiguration ConfigAndRead(params HeadController[] heads)
        {
            return XmlFile.WriteAndRead<S9100_CiuConfiguration>(path => new UCiuHeadConfigurator(path).Config(heads));
        }

        [Fact]
        public void HeadsAndTheirLosFileReadsBack()
        {
            var conf = ConfigAndRead(Head("H0", "LO", "L"), Head("H1", "LO", "L"));

            // Two heads on one LO list that LO only once, right after the first head that uses it.
            Assert.Equal(new[] {"H0", "L", "H1"}, conf.DeviceCollection.Select(d => d.VisaResource));
            Assert.Equal(new[] {"Head0", "Head1"}, conf.HeadCollection.Select(h => h.Id));
            // Heads that share an LO take channels 1 and 2 on it.
            Assert.Equal(new[] {1, 2}, conf.HeadCollection.Select(h => h.LoModule.Channel));
            Assert.All(conf.HeadCollection, h => Assert.Equal("LO_0", h.LoModule.Id));
            // Each head adds two MMW connectors, and the numbering continues across heads.
            Assert.Equal(new[] {"MMW1", "MMW2", "MMW3", "MMW4"},
                conf.HeadCollection.SelectMany(h => h.Connectors).Select(c => c.ConnectorId));
            var mmw = Assert.Single(conf.ConnectorConnection);
            Assert.Equal(22700, mmw.FrequencyMin);
            Assert.Equal(43600, mmw.FrequencyMax);

            // A head that comes back to an earlier LO takes that LO's id.
            conf = ConfigAndRead(Head("H0", "LOA", "A"), Head("H1", "LOB", "B"), Head("H2", "LOA", "A"));
            Assert.Equal(new[] {"H0", "A", "H1", "B", "H2"}, conf.DeviceCollection.Select(d => d.VisaResource));
            // The channel counts heads per LO, so H2 is second on LOA. The LO id adds the LO's
            // order of first appearance to its model, so LOA_0 and LOB_1.
            Assert.Equal(new[] {1, 1, 2}, conf.HeadCollection.Select(h => h.LoModule.Channel));
            Assert.Equal(new[] {"LOA_0", "LOB_1", "LOA_0"}, conf.HeadCollection.Select(h => h.LoModule.Id));
        }
    }
}
