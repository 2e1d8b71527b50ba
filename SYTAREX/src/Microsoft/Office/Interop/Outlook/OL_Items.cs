namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Local COM declarations of the Outlook application and mail item (the rest of this stand-in
    /// is in OL_Parse.cs). `new Application()` creates Outlook.Application through COM; where
    /// Outlook or COM is missing (as under Mono, which has no ole32), that throws inside the
    /// caller's try, and OutlookHelper shows the message to the user. Calls go through IDispatch
    /// by DispId, so only the members used need declaring.
    /// </summary>
    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass)), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10a)]
        object CreateItem([In] OlItemType ItemType);
    }

    /// <summary>
    /// The Outlook.Application coclass.
    /// </summary>
    [ComImport, Guid("0006F03A-0000-0000-C000-000000000046"), ClassInterface(ClassInterfaceType.None)]
    public class ApplicationClass
    {
    }

    /// <summary>
    /// A mail item, as CreateItem(olMailItem) returns it.
    /// </summary>
    [ComImport, Guid("00063034-0000-0000-C000-000000000046")]
    public interface MailItem : _MailItem
    {
    }

    /// <summary>
    /// An attachment, as Attachments.Add returns it; no member of it is used.
    /// </summary>
    [ComImport, Guid("00063007-0000-0000-C000-000000000046")]
    public interface Attachment
    {
    }

    /// <summary>
    /// Outlook's recipient kinds; a Recipient's Type takes them as int.
    /// </summary>
    public enum OlMailRecipientType
    {
        olOriginator = 0,
        olTo = 1,
        olCC = 2,
        olBCC = 3
    }

    /// <summary>
    /// Outlook's attachment kinds; Attachments.Add takes them as its Type.
    /// </summary>
    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }
}
