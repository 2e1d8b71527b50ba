/*
 * Event data carrying a UUIDList; the string constructor wraps one UUID in a new single-item list.
 */
using System;

namespace SYTAREX.Services
{
    public class UUIDListEventArgs : EventArgs
    {
        UUIDList _list = new UUIDList();

        public UUIDListEventArgs(UUIDList list)
        {
            _list = list;
        }

        public UUIDListEventArgs(string UUID)
        {
            _list = new UUIDList(new[] { UUID });
        }

        public UUIDList UUIDList { get => _list; set => _list = value; }
    }
}
