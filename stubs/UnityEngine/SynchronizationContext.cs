// Engine stand-in (UnityEngine): the engine's SynchronizationContext on the main thread. What another thread posts to
// it (the completion of an async operation, such as SmtpClient.SendCompleted) runs on the main thread in the next
// frame, after the Updates.
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        internal static readonly UnitySynchronizationContext main = new UnitySynchronizationContext();
        readonly List<KeyValuePair<SendOrPostCallback, object>> posted = new List<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (posted) posted.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
        }

        internal void Run()
        {
            KeyValuePair<SendOrPostCallback, object>[] due;
            lock (posted)
            {
                due = posted.ToArray();
                posted.Clear();
            }
            foreach (var p in due) Engine.Guard<object>(null, () => { p.Key(p.Value); return null; }, null);
        }

        internal void Reset()
        {
            lock (posted) posted.Clear();
            SetSynchronizationContext(this);
        }
    }
}
