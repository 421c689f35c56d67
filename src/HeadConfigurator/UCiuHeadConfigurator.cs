/*
 * Writes an S9100_CiuConfiguration XML file that describes a list of head controllers and the LO
 * devices they use. Config copies the heads into modules, starts a fresh conf, fills it in
 * PopulateConfiguration and then replaces the file through Serialize. Heads that share an LO VISA
 * address share one LO device entry and get successive LO channels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace HeadConfigurator
{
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
            // Sets ConnectorConnection to a single MMW entry before the device and head
            // collections are built.
            BuildConnectors();

            // loIndex numbers LO devices separately from heads, so a head and an LO can share an
            // Index value. loConfigCounter holds, for each LO VISA address, the next channel to
            // hand out.
            var loIndex = 0;
            var loConfigCounter = new Dictionary<string, int>();
            for (var i = 0; i < modules.Count; i++)
            {
                var head = modules[i];
                var headId = string.Format("{0}_{1}", head.Model, i);
                deviceCollection.Add(new S9100_CiuConfigurationDevice
                {
                    Index = i,
                    Id = headId,
                    Model = head.Model,
                    VisaResource = head.VisaAddress
                });

                // The check matches any device, head or LO, by VISA resource. An LO whose address
                // is already used by a head gets no counter entry, so the channel lookup below
                // throws KeyNotFoundException.
                if (!deviceCollection.Exists(s => s.VisaResource == head.Lo.VisaAddress))
                {
                    deviceCollection.Add(new S9100_CiuConfigurationDevice
                    {
                        Index = loIndex,
                        Id = string.Format("{0}_{1}", head.Lo.Model, loIndex),
                        Model = head.Lo.Model,
                        VisaResource = head.Lo.VisaAddress
                    });
                    loIndex++;
                    loConfigCounter.Add(head.Lo.VisaAddress, 1);
                }

                var headEntry = new S9100_CiuConfigurationHead();
                headEntry.Id = String.Format("Head{0}", i);
                headEntry.CiuModule = new S9100_CiuConfigurationHeadCiuModule
                {
                    Id = headId
                };
                // The post-increment hands out channels 1, 2, 3 in head order. For example, if
                // heads 0 and 1 use LO X and head 2 uses LO Y, the devices are H_0, X_0, H_1, H_2,
                // Y_1, and the heads get channels 1, 2 and 1.
                headEntry.LoModule = new S9100_CiuConfigurationHeadLoModule
                {
                    Channel = loConfigCounter[head.Lo.VisaAddress]++,
                    Id = deviceCollection.Find(s => s.VisaResource == head.Lo.VisaAddress).Id
                };
                headEntry.Connectors = new[]
                {
                    new S9100_CiuConfigurationHeadConnector
                    {
                        // Head i owns MMW connectors 2i + 1 and 2i + 2, e.g. MMW1 and MMW2 for
                        // head 0.
                        ConnectorId = String.Format("MMW{0}", 2*i + 1),
                        ConnectorType = "MMW"
                    },
                    new S9100_CiuConfigurationHeadConnector
                    {
                        ConnectorId = String.Format("MMW{0}", 2*i + 2),
                        ConnectorType = "MMW"
                    }
                };

                headCollection.Add(headEntry);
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
            // Any earlier file is deleted before writing, and the using block disposes the writer,
            // which closes the file.
            File.Delete(configFilePath);

            using (var sw = new StreamWriter(configFilePath, false))
            {
                serializer.Serialize(sw, conf);
            }
        }
        /// <summary>
        /// Both fields are set by Config before PopulateConfiguration reads them.
        /// </summary>
        private S9100_CiuConfiguration conf;
        private List<HeadController> modules;
    }
}
