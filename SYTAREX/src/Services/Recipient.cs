using System;
using static SYTAREX.Services.MapiMailMessage.MAPIHelperInterop;
using RecipientType = SYTAREX.Services.MapiMailMessage.RecipientType;

namespace SYTAREX.Services
{
    /// <summary>
    /// Represents an MAPI recipient for a MailMessage.
    /// </summary>
    public class Recipient
    {
        //
        // FIELDS
        //

        /// <summary>
        /// The e-mail address of the recipient.
        /// </summary>
        public string Address;
        /// <summary>
        /// The recipient's full display name.
        /// </summary>
        public string DisplayName;
        /// <summary>
        /// Whether this recipient is the primary recipient, CC, or BCC of the message.
        /// </summary>
        public RecipientType RecipientType = RecipientType.To;

        //
        // CONSTRUCTORS
        //

        /// <summary>
        /// Creates a new Recipient with the given e-mail address.
        /// </summary>
        /// <param name="address">The e-mail address of the recipient.</param>
        public Recipient(string address)
        {
            Address = address;
        }
        /// <summary>
        /// Creates a new Recipient with the given e-mail address and display name.
        /// </summary>
        /// <param name="address">The e-mail address of the recipient.</param>
        /// <param name="displayName">The display name of the recipient.</param>
        public Recipient(string address, string displayName)
        {
            Address = address;
            DisplayName = displayName;
        }
        /// <summary>
        /// Creates a new Recipient with the given e-mail address and recipient type.
        /// </summary>
        /// <param name="address">The e-mail address of the recipient.</param>
        /// <param name="recipientType">Whether this recipient is in the To, CC, or BCC fields.</param>
        public Recipient(string address, RecipientType recipientType)
        {
            Address = address;
            RecipientType = recipientType;
        }
        /// <summary>
        /// Creates a new Recipient with the given e-mail address, display name, and recipient type.
        /// </summary>
        /// <param name="address">The e-mail address of the recipient.</param>
        /// <param name="displayName">The display name of the recipient.</param>
        /// <param name="recipientType">Whether this recipient is in the To, CC, or BCC fields.</param>
        public Recipient(string address, string displayName, RecipientType recipientType)
        {
            Address = address;
            DisplayName = displayName;
            RecipientType = recipientType;
        }

        internal MapiRecipDesc GetInteropRepresentation()
        {
            MapiRecipDesc interopRecipDesc = new MapiRecipDesc();
            if (DisplayName == null)
                interopRecipDesc.Name = Address;
            else
            {
                interopRecipDesc.Name = DisplayName;
                interopRecipDesc.Address = Address;
            }
            interopRecipDesc.RecipientClass = (int)RecipientType;
            return interopRecipDesc;
        }
    }

    /// <summary>
    /// Defines a strongly typed collection of Recipients.
    /// </summary>
    public class RecipientCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Gets the item at the given index in the collection.
        /// </summary>
        public Recipient this[int index] { get { return (Recipient)List[index]; } }

        /// <summary>
        /// Adds the given Recipient to the collection.
        /// </summary>
        /// <param name="value">Recipient to be added to the collection.</param>
        public void Add(Recipient value)
        {
            List.Add(value);
        }

        /// <summary>
        /// Adds a new Recipient with the given e-mail address to the collection.
        /// </summary>
        /// <param name="address">The e-mail address of the recipient.</param>
        public void Add(string address)
        {
            Add(new Recipient(address));
        }

        /// <summary>
        /// Adds a new Recipient with the given e-mail address and display name to the collection.
        /// </summary>
        /// <param name="address">The e-mail address of the recipient.</param>
        /// <param name="displayName">The display name of the recipient.</param>
        public void Add(string address, string displayName)
        {
            Add(new Recipient(address, displayName));
        }

        /// <summary>
        /// Adds a new Recipient with the given e-mail address and recipient type to the collection.
        /// </summary>
        /// <param name="address">The e-mail address of the recipient.</param>
        /// <param name="recipientType">Whether this recipient is in the To, CC, or BCC fields.</param>
        public void Add(string address, RecipientType recipientType)
        {
            Add(new Recipient(address, recipientType));
        }

        /// <summary>
        /// Adds a new Recipient with the given e-mail address, display name, and recipient type to the collection.
        /// </summary>
        /// <param name="address">The e-mail address of the recipient.</param>
        /// <param name="displayName">The display name of the recipient.</param>
        /// <param name="recipientType">Whether this recipient is in the To, CC, or BCC fields.</param>
        public void Add(string address, string displayName, RecipientType recipientType)
        {
            Add(new Recipient(address, displayName, recipientType));
        }

        internal InteropRecipientCollection GetInteropRepresentation()
        {
            return new InteropRecipientCollection(this);
        }

        //
        // SAFE UNMANAGED INTEROP
        //
        internal struct InteropRecipientCollection : IDisposable
        {
            private IntPtr _handle;
            private int _count;

            public InteropRecipientCollection(RecipientCollection outer)
            {
                _count = outer.Count;
                if (_count == 0)
                {
                    _handle = IntPtr.Zero;
                    return;
                }
                int iMarshalSize =
                    System.Runtime.InteropServices.Marshal.SizeOf(typeof(MapiRecipDesc));
                _handle = System.Runtime.InteropServices.Marshal.AllocHGlobal(_count * iMarshalSize);
                long currentOffset = (long)_handle;

                foreach (object r in outer)
                {
                    System.Runtime.InteropServices.Marshal.StructureToPtr(
                        ((Recipient)r).GetInteropRepresentation(), (IntPtr)currentOffset, false);
                    currentOffset = currentOffset + iMarshalSize;
                }
            }

            public IntPtr Handle
            {
                get
                {
                    return _handle;
                }
            }

            public void Dispose()
            {
                if (_handle == IntPtr.Zero) return;

                Type structureType = typeof(MapiRecipDesc);
                int iMarshalSize =
                    System.Runtime.InteropServices.Marshal.SizeOf(structureType);

                long currentOffset = (long)_handle;
                for (int i = 0; i < _count; i++)
                {
                    System.Runtime.InteropServices.Marshal.DestroyStructure(
                        (IntPtr)currentOffset, structureType);
                    currentOffset = currentOffset + iMarshalSize;
                }

                System.Runtime.InteropServices.Marshal.FreeHGlobal(_handle);
                _handle = IntPtr.Zero;
                _count = 0;
            }
        }
    }
}
