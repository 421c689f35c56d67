using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace HeadConfigurator
{
    /// <summary>
    /// Writes one device entry per head controller, one per distinct LO, and one head entry per
    /// controller.
    /// </summary>
    public class UCiuHeadConfigurator
    {
        private readonly string configFilePath;
        private readonly XmlSerializer serializer;

        public UCiuHeadConfigurator(string configFilePath)
        {
            this.configFilePath = configFilePath;
            serializer = new XmlSerializer(typeof (S9100_CiuConfiguration));
        }

        public void Config(IEnumerable<HeadController> devices)
        {
            modules = devices.ToList();
            conf = new S9100_CiuConfiguration();
            PopulateConfiguration();
            Serialize();
        }

        private void PopulateConfiguration()
        {
            var deviceCollection = new List<S9100_CiuConfigurationDevice>();
            var headCollection = new List<S9100_CiuConfigurationHead>();
            BuildConnectors();

            var loIndex = 0;
            var loIdTest = "";
            var loConfigCounter = new Dictionary<string, int>();
            S9100_CiuConfigurationHead c;
            S9100_CiuConfigurationDevice d;
            S9100_CiuConfigurationDevice d2;
            for (var i = 0; i < modules.Count; i++)
            {
                var head = modules[i];
                var headIdTest = string.Format("{0}_{1}", head.Model, i);
                d = new S9100_CiuConfigurationDevice
                {
                    Index = i,
                    Id = headIdTest,
                    Model = head.Model,
                    VisaResource = head.VisaAddress
                };
                deviceCollection.Add(d);

                // Looks up the LO by VISA address among devices already listed, so an LO shared by
                // several heads is listed once.
                if (!deviceCollection.Exists(s => s.VisaResource == head.Lo.VisaAddress))
                {
                    loIdTest = string.Format("{0}_{1}", head.Lo.Model, loIndex);
                    d2 = new S9100_CiuConfigurationDevice
                    {
                        Index = loIndex,
                        Id = loIdTest,
                        Model = head.Lo.Model,
                        VisaResource = head.Lo.VisaAddress
                    };
                    deviceCollection.Add(d2);
                    loIndex++;
                    // A first-seen LO starts at channel 1; each later head on the same LO takes
                    // the next channel.
                    loConfigCounter.Add(head.Lo.VisaAddress, 1);
                }

                c = new S9100_CiuConfigurationHead();
                c.Id = String.Format("Head{0}", i);
                c.CiuModule = new S9100_CiuConfigurationHeadCiuModule
                {
                    Id = headIdTest
                };
                c.LoModule = new S9100_CiuConfigurationHeadLoModule
                {
                    Channel = loConfigCounter[head.Lo.VisaAddress]++,
                    Id = deviceCollection.Find(s => s.VisaResource == head.Lo.VisaAddress).Id
                };
                c.Connectors = new[]
                {
                    new S9100_CiuConfigurationHeadConnector
                    {
                        // Each head takes two MMW connectors numbered by its list position, e.g.
                        // head 1 gets MMW3 and MMW4.
                        ConnectorId = String.Format("MMW{0}", 2*i + 1),
                        ConnectorType = "MMW"
                    },
                    new S9100_CiuConfigurationHeadConnector
                    {
                        ConnectorId = String.Format("MMW{0}", 2*i + 2),
                        ConnectorType = "MMW"
                    }
                };

                headCollection.Add(c);
            }
            conf.DeviceCollection = deviceCollection.ToArray();
            conf.HeadCollection = headCollection.ToArray();
        }

        private void BuildConnectors()
        {
            var mmw = new S9100_CiuConfigurationConnector
                {
                    Type = "MMW",
                    FrequencyMax = 43600,
                    FrequencyMin = 22700,
                    PowerMax = 20,
                    PowerMin = -50
                };
            conf.ConnectorConnection = new[]
            {mmw};
        }

        private void Serialize()
        {
            File.Delete(configFilePath);

            using (var sw = new StreamWriter(configFilePath, false))
            {
                serializer.Serialize(sw, conf);
            }
        }
        private S9100_CiuConfiguration conf;
        private List<HeadController> modules;
    }
}
