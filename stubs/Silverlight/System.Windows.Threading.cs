// Stand-in of the Silverlight UI thread's dispatcher, which is also that thread's
// SynchronizationContext: work posted from any thread, or due later (a storyboard's end), runs on the
// thread that calls RunUntilIdle, with a layout pass of the root visual before each piece. An exception
// thrown by a piece goes to Application.UnhandledException, as in Silverlight.
using System;
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher : SynchronizationContext
    {
        private static readonly Dispatcher current = new Dispatcher();
        private readonly List<KeyValuePair<DateTime, Action>> queue = new List<KeyValuePair<DateTime, Action>>();
        private int pendingOperations;

        public static new Dispatcher Current
        {
            get { return current; }
        }

        /// <summary>
        /// Returns nothing, where Silverlight's Dispatcher.BeginInvoke returns a
        /// DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            Enqueue(TimeSpan.Zero, a);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Enqueue(TimeSpan.Zero, delegate { d(state); });
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            d(state);
        }

        public override void OperationStarted()
        {
            lock (queue)
            {
                pendingOperations++;
            }
        }

        public override void OperationCompleted()
        {
            lock (queue)
            {
                pendingOperations--;
                Monitor.PulseAll(queue);
            }
        }

        internal void Enqueue(TimeSpan delay, Action work)
        {
            lock (queue)
            {
                queue.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow + delay, work));
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>
        /// Runs the posted work until none is queued and no asynchronous operation is pending.
        /// </summary>
        public void RunUntilIdle()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Application application = Application.Current;
                if (application != null && application.RootVisual != null)
                {
                    application.RootVisual.UpdateLayout();
                }
                Action work = Next();
                if (work == null)
                {
                    return;
                }
                try
                {
                    work();
                }
                catch (Exception exception)
                {
                    if (application == null || !application.ReportUnhandledException(exception))
                    {
                        throw;
                    }
                }
            }
        }

        private Action Next()
        {
            lock (queue)
            {
                while (queue.Count > 0 || pendingOperations > 0)
                {
                    int first = -1;
                    for (int i = 0; i < queue.Count; i++)
                    {
                        if (first < 0 || queue[i].Key < queue[first].Key)
                        {
                            first = i;
                        }
                    }
                    if (first < 0)
                    {
                        Monitor.Wait(queue);
                        continue;
                    }
                    TimeSpan wait = queue[first].Key - DateTime.UtcNow;
                    if (wait <= TimeSpan.Zero)
                    {
                        Action work = queue[first].Value;
                        queue.RemoveAt(first);
                        return work;
                    }
                    Monitor.Wait(queue, wait);
                }
                return null;
            }
        }
    }
}
