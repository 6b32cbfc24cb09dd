using System;
using System.Collections.Generic;
using Almevan.Connectors;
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
            }
            finally
            {
                ConnectorUtil.Log -= handler;
            }
        }
    }
}
