/*
 * Event data holding one key string, sent with DoQuickFind component messages.
 */
using System;

namespace SYTAREX.Services
{
    public class SecondaryKeyEventArgs : EventArgs
    {
        public string Key;

        public SecondaryKeyEventArgs(string Key)
        {
            this.Key = Key;
        }
    }
}
