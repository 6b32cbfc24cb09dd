using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Almevan.Tests
{
    /// <summary>
    /// Runs what background work posts back on the test's thread (Mono's WindowsFormsSynchronizationContext, which
    /// every new control installs, posts to the first thread that made one, and the tests' forms live on several threads).
    /// </summary>
    internal class TestThreadContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> _posted = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            _posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
        }

        public void RunPosted()
        {
            KeyValuePair<SendOrPostCallback, object> posted;
            while (_posted.TryDequeue(out posted))
            {
                posted.Key(posted.Value);
            }
        }
    }
}
