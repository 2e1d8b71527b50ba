/*
 * Lets subclasses raise events so that a subscriber needing a thread switch runs on its own
 * thread. Both overloads walk the invocation list one delegate at a time. A delegate whose target
 * is an ISynchronizeInvoke reporting InvokeRequired is run through Invoke, which blocks until that
 * thread has run it; any other runs directly on the caller's thread.
 */
using System;
using System.ComponentModel;

namespace SYTAREX
{
    public class ThreadSafeClass
    {
        protected void SafeRaiseEvent(EventHandler Event, EventArgs Args)
        {
            if (Event != null)
            {
                foreach (EventHandler D in Event.GetInvocationList())
                {
                    ISynchronizeInvoke S = D.Target as ISynchronizeInvoke;
                    // Exceptions from one subscriber are discarded so the remaining subscribers
                    // still receive the event.
                    try
                    {
                        if (S != null && S.InvokeRequired)
                        {
                            // Only D is invoked, on this target's thread.
                            S.Invoke(D, new object[] { this, Args });
                        }
                        else
                        {
                            D(this, Args);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }


        protected void SafeRaiseEvent(SimpleEventHandler Event)
        {
            // Same walk as the EventHandler overload, for delegates that take only the sender.
            if (Event != null)
            {
                foreach (SimpleEventHandler D in Event.GetInvocationList())
                {
                    ISynchronizeInvoke S = D.Target as ISynchronizeInvoke;
                    try
                    {
                        if (S != null && S.InvokeRequired)
                        {
                            // As in the other overload, only this subscriber is invoked.
                            S.Invoke(D, new object[] { this });
                        }
                        else
                        {
                            D(this);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
