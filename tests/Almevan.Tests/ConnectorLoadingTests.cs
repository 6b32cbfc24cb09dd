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
            InstallBuiltConnectors();

            List<LogEventArgs> errors = new List<LogEventArgs>();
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
                Assert.True(connectors.ContainsKey(typeof(ISpecificationDefinitionImporterConnector)));
                Assert.Contains("Almevan.Connectors.MessagingWorkbench.MessagingWorkbenchProvider",
                    connectors[typeof(ISpecificationDefinitionImporterConnector)].Select(t => t.FullName));
            }
            finally
            {
                ConnectorUtil.Log -= handler;
            }
        }

        /// <summary>
        /// ConnectorUtil scans Application.StartupPath/Connectors, the folder of the program that runs; under the
        /// xunit console runner that is the runner's own folder. The plug-ins built into bin/Connectors are put there
        /// as an installation puts them beside the program (replaced by rename, so a run that has them loaded is not disturbed).
        /// </summary>
        private static void InstallBuiltConnectors()
        {
            string builtFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin", "Connectors"));
            string startupFolder = Path.Combine(Application.StartupPath, "Connectors");
            Directory.CreateDirectory(startupFolder);

            foreach (FileInfo plugIn in new DirectoryInfo(builtFolder).GetFiles("Almevan.Connectors.*.dll"))
            {
                FileInfo installed = new FileInfo(Path.Combine(startupFolder, plugIn.Name));
                if (!installed.Exists || installed.Length != plugIn.Length || installed.LastWriteTimeUtc != plugIn.LastWriteTimeUtc)
                {
                    string temporary = installed.FullName + "." + Guid.NewGuid().ToString("N");
                    plugIn.CopyTo(temporary);
                    if (installed.Exists)
                    {
                        File.Replace(temporary, installed.FullName, null);
                    }
                    else
                    {
                        File.Move(temporary, installed.FullName);
                    }
                }
            }
        }
    }
}
