/*
 * Declares Outlook COM interop types that are embedded by type identity, covering just enough of a
 * mail item to set its subject, body and format, add recipients and attachments, and display it. A
 * caller reaches the Recipients and Attachments collections through _MailItem. It calls Add on
 * them and, for a recipient, sets Type on the returned object. Every member carries a DispId, and
 * that dispatch ID, not the member name or its position, is what binds the call to Outlook. The
 * enums travel to COM as plain integers.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// TypeIdentifier with ComImport and this Guid lets the runtime treat the interface as
    /// equivalent to any interface with the same GUID from another assembly. DefaultMember marks
    /// Item as the default member.
    /// </summary>
    [TypeIdentifier, ComImport, Guid("0006303C-0000-0000-C000-000000000046"), DefaultMember("Item")]
    public interface Attachments : IEnumerable
    {
        /// <summary>
        /// Source is passed as a VARIANT. Type, Position and DisplayName are Optional VARIANTs, so
        /// callers may leave them out.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)]
        Attachment Add([In, MarshalAs(UnmanagedType.Struct)] object Source, [MarshalAs(UnmanagedType.Struct), In, Optional] object Type, [MarshalAs(UnmanagedType.Struct), Optional, In] object Position, [MarshalAs(UnmanagedType.Struct), In, Optional] object DisplayName);
    }

    /// <summary>
    /// Identity here comes from the scope GUID and full type name given to TypeIdentifier, not from
    /// a Guid attribute.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlBodyFormat")]
    public enum OlBodyFormat
    {
        /// <summary>
        /// These numbers are what COM receives, so they must stay as they are. Declaration order
        /// differs from numeric order and does not matter.
        /// </summary>
        olFormatHTML = 2,
        olFormatPlain = 1,
        olFormatRichText = 3,
        olFormatUnspecified = 0
    }

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
    public enum OlItemType
    {
        /// <summary>
        /// Only the numeric values count toward COM. No member here uses 8 to 10.
        /// </summary>
        olAppointmentItem = 1,
        olContactItem = 2,
        olDistributionListItem = 7,
        olJournalItem = 4,
        olMailItem = 0,
        olMobileItemMMS = 12,
        olMobileItemSMS = 11,
        olNoteItem = 5,
        olPostItem = 6,
        olTaskItem = 3
    }

    [TypeIdentifier, ComImport, Guid("00063045-0000-0000-C000-000000000046")]
    public interface Recipient
    {
        /// <summary>
        /// Type is a raw int, not an enum, so callers must pass the number Outlook expects. The
        /// getter and setter share dispatch ID 0xc15.
        /// </summary>
        [DispId(0xc15)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc15)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc15)] [param: In] set; }
    }

    [TypeIdentifier, DefaultMember("Item"), Guid("0006303B-0000-0000-C000-000000000046"), ComImport]
    public interface Recipients : IEnumerable
    {
        /// <summary>
        /// The name is marshalled as a BSTR, and Add returns the new Recipient so its Type can be
        /// set afterward.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6f)]
        Recipient Add([MarshalAs(UnmanagedType.BStr), In] string Name);
    }

    /// <summary>
    /// Each property's getter and setter repeat the property's DispId, so both accessors dispatch
    /// to the same Outlook member.
    /// </summary>
    [TypeIdentifier, Guid("00063034-0000-0000-C000-000000000046"), ComImport]
    public interface _MailItem
    {
        [DispId(0xf815)]
        Attachments Attachments { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf815)] get; }

        [DispId(0x9100)]
        string Body { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x9100)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x9100)] [param: MarshalAs(UnmanagedType.BStr), In] set; }

        [DispId(0x37)]
        string Subject { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x37)] [param: MarshalAs(UnmanagedType.BStr), In] set; }

        /// <summary>
        /// Modal is an Optional VARIANT, so Display can be called with no argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf0a6)]
        void Display([MarshalAs(UnmanagedType.Struct), Optional, In] object Modal);

        /// <summary>
        /// HTMLBody is a separate property from Body, and BodyFormat picks among the OlBodyFormat
        /// values.
        /// </summary>
        [DispId(0xf404)]
        string HTMLBody { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xf404), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf404)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Recipients has only a getter, so recipients are added through the returned collection's
        /// Add rather than by assigning the property.
        /// </summary>
        [DispId(0xf814)]
        Recipients Recipients { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf814)] get; }

        [DispId(0xfa49)]
        OlBodyFormat BodyFormat { [DispId(0xfa49), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa49)] [param: In] set; }
    }
}
