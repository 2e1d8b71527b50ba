using System;
using System.Runtime.InteropServices;

namespace SYTAREX.Services
{
    /// <summary>
    /// Simple MAPI (mapi32.dll) mail: the recipient kinds and the recipient record that Recipient
    /// and RecipientCollection marshal for it.
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>
        /// MAPI recipient classes (MAPI_TO, MAPI_CC, MAPI_BCC).
        /// </summary>
        public enum RecipientType : int
        {
            To = 1,
            CC = 2,
            BCC = 3
        }

        internal static class MAPIHelperInterop
        {
            /// <summary>
            /// Simple MAPI's MapiRecipDesc, field for field.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class MapiRecipDesc
            {
                public int Reserved;
                public int RecipientClass;
                public string Name;
                public string Address;
                public int eIDSize;
                public IntPtr EntryID;
            }
        }
    }
}
