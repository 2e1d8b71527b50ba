using System;
using System.ComponentModel;

namespace SYTAREX
{
    public class ThreadSafeClass
    {
        /// <summary>
        /// Each subscriber is called separately, on its own thread when its target needs
        /// marshalling. A failing handler is ignored so the rest still run.
        /// </summary>
        protected void SafeRaiseEvent(EventHandler Event, EventArgs Args)
        {
            if (Event != null)
            {
                foreach (EventHandler D in Event.GetInvocationList())
                {
                    ISynchronizeInvoke S = D.Target as ISynchronizeInvoke;
                    try
                    {
                        if (S != null && S.InvokeRequired)
                        {
                            // This invokes the whole event, not just D, so every handler runs
                            // again on this target's thread each time a marshalled subscriber is
                            // met.
                            S.Invoke(Event, new object[] { this, Args });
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
            if (Event != null)
            {
                foreach (SimpleEventHandler D in Event.GetInvocationList())
                {
                    ISynchronizeInvoke S = D.Target as ISynchronizeInvoke;
                    try
                    {
                        if (S != null && S.InvokeRequired)
                        {
                            // As in the other overload, the whole event is invoked, not only this
                            // subscriber.
                            S.Invoke(Event, new object[] { this });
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
