/*
 * Loads every connector plug-in once and checks that loading logs no error and that each connector
 * interface found has at least one implementing type. It then checks that each expected plug-in
 * assembly supplied a type, and that the specification importer list includes the
 * MessagingWorkbench provider. The static ConnectorUtil.Log event is subscribed before loading and
 * unsubscribed in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.Connectors;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Util;
using Xunit;

namespace Almevan.Tests
{
    public class ConnectorLoadingTests
    {
        [Fact]
        public void LoadConnectors_ReportsNoError()
        {
            List<LogEventArgs> errors = new List<LogEventArgs>();
            // Only Error entries are kept, so warnings or information logged while loading do not
            // fail the test.
            EventHandler<LogEventArgs> handler = (sender, e) => { if (e.LogType == LogType.Error) errors.Add(e); };
            ConnectorUtil.Log += handler;
            try
            {
                Dictionary<Type, List<Type>> connectors = ConnectorUtil.LoadConnectors();

                Assert.Empty(errors);
                foreach (KeyValuePair<Type, List<Type>> entry in connectors)
                {
                    Assert.NotEmpty(entry.Value);
                }
                // Simple assembly names of all loaded types, each listed once. A plug-in counts as
                // loaded when any one of its types was found.
                List<string> loaded = connectors.Values.SelectMany(p => p).Select(p => p.Assembly.GetName().Name).Distinct().ToList();
                foreach (string plugIn in new[] { "Mirth", "Mirth3", "Rhapsody", "BizTalk", "Ensemble", "MessagingWorkbench", "EGate", "Iguana" })
                {
                    Assert.Contains("Almevan.Connectors." + plugIn, loaded);
                }
                Assert.True(connectors.ContainsKey(typeof(ISpecificationDefinitionImporterConnector)));
                Assert.Contains("Almevan.Connectors.MessagingWorkbench.MessagingWorkbenchProvider",
                    connectors[typeof(ISpecificationDefinitionImporterConnector)].Select(t => t.FullName));
            }
            finally
            {
                // Log is static, so without this the handler would outlive the test and keep
                // collecting entries from later loads.
                ConnectorUtil.Log -= handler;
            }
        }
    }
}
