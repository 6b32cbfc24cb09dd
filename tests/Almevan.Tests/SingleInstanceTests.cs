using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using Almevan.Shared.UI.Util;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// A second start of Workgroup with a file hands the file to the first instance (SingleInstance, as Workgroup's
    /// Program uses it) and ends, between two processes.
    /// </summary>
    public class SingleInstanceTests
    {
        /// <summary>
        /// The identifier Workgroup's Program claims its instance with.
        /// </summary>
        private static readonly Guid WORKGROUP = new Guid("{D96AC2BB-998B-45f3-8B93-1FE654A18EA9}");

        [Fact]
        public void Workgroup_SecondStartWithAFile_HandsTheFileToTheFirstInstanceAndEnds()
        {
            string file = Path.Combine(Path.GetTempPath(), "library.cxl");
            var received = new BlockingCollection<string[]>();

            using (var first = new SingleInstance(WORKGROUP))
            {
                Assert.True(first.IsFirstInstance);
                first.ArgumentsReceived += (sender, e) => received.Add(e.Args);
                first.ListenForArgumentsFromSuccessiveInstances();

                string workgroup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Almevan.Workgroup.exe");
                using (Process second = Process.Start(new ProcessStartInfo("mono", "\"" + workgroup + "\" \"" + file + "\"") { UseShellExecute = false }))
                {
                    try
                    {
                        string[] args;
                        Assert.True(received.TryTake(out args, 30000));
                        Assert.Equal(new[] { file }, args);
                        Assert.True(second.WaitForExit(30000));
                    }
                    finally
                    {
                        if (!second.HasExited)
                        {
                            second.Kill();
                        }
                    }
                }
            }
        }
    }
}
