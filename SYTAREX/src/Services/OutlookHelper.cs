/*
 * Opens a prefilled Outlook message window through Outlook COM interop, so the user can review and
 * send it. Each method creates its own Outlook application object and mail item, then sets the
 * recipient, subject and body, and in two cases a file attachment. It then calls Display(false),
 * which shows the window without blocking the caller. The methods share no state. Any exception,
 * such as Outlook being unavailable or a missing attachment file, is shown in a message box
 * instead of reaching the caller.
 */
using System;

namespace SYTAREX.Services
{
    public static class OutlookHelper
    {
        #region Outlook

        /// <summary>
        /// Adds the Cc address as a normal recipient and then switches its Type to CC. Body is
        /// treated as HTML markup, because it is joined onto HTMLBody rather than assigned to the
        /// plain-text Body.
        /// </summary>
        public static void NewEMailWithAttachment(string To, string Cc, string Subject, string Body, string AttachmentFileName)
        {
            try
            {
                var outlookApp = new Microsoft.Office.Interop.Outlook.Application();
                Microsoft.Office.Interop.Outlook.MailItem mailItem = (Microsoft.Office.Interop.Outlook.MailItem)(outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem));

                // An empty string skips the recipient. A null To or Cc throws on Length, and that
                // exception ends in the catch below.
                if (To.Length > 0)
                {
                    mailItem.Recipients.Add(To);
                }

                if (Cc.Length > 0)
                {
                    Microsoft.Office.Interop.Outlook.Recipient cc = mailItem.Recipients.Add(Cc);
                    cc.Type = (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olCC;
                }

                mailItem.Subject = Subject;

                string source = AttachmentFileName;


                string displayName = "Attachment";

                // Places the attachment just after the current plain-text body. For a new item
                // with an empty Body the position stays 1; a 10-character body would give position
                // 11.
                int position = 1;
                if (mailItem.Body != null)
                {
                    position = (int)mailItem.Body.Length + 1;
                }
                int attachType = (int)Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue;
                mailItem.Attachments.Add(source, attachType, position, displayName);

                // The item is shown before the body is written. Body is then put in front of
                // whatever HTML the item holds at that point, so that content is kept after the
                // passed text.
                mailItem.Display(false);
                mailItem.HTMLBody = Body + mailItem.HTMLBody;
                // Clearing the locals only drops the managed references; the displayed window
                // stays open for the user.
                mailItem = null;
                outlookApp = null;

            }
            catch (System.Exception ex)
            {
                // Reports the failure in a modal error box and returns normally, so callers cannot
                // tell whether the window opened.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Outlook", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// HTMLBody is assigned before the attachment position is worked out. The position is
        /// therefore counted from the item's Body after the HTML content is in place.
        /// </summary>
        public static void NewHTMLEMailWithAttachment(string To, string Subject, string HTMLBody, string AttachmentFileName)
        {
            try
            {
                var outlookApp = new Microsoft.Office.Interop.Outlook.Application();
                Microsoft.Office.Interop.Outlook.MailItem mailItem = (Microsoft.Office.Interop.Outlook.MailItem)(outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem));

                if (To.Length > 0)
                {
                    mailItem.Recipients.Add(To);
                }

                mailItem.Subject = Subject;
                mailItem.HTMLBody = HTMLBody;
                mailItem.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;

                string source = AttachmentFileName;

                string displayName = "Attachment";

                int position = 1;
                if (mailItem.Body != null)
                {
                    position = (int)mailItem.Body.Length + 1;
                }
                int attachType = (int)Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue;
                mailItem.Attachments.Add(source, attachType, position, displayName);

                mailItem.Display(false);
                mailItem = null;
                outlookApp = null;

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Outlook", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Plain-text variant with no attachment; the body goes into Body, not HTMLBody.
        /// </summary>
        public static void NewEMail(string To, string Subject, string Body)
        {
            // Create a new instance of the Outlook application
            try
            {
                var outlookApp = new Microsoft.Office.Interop.Outlook.Application();
                Microsoft.Office.Interop.Outlook.MailItem mailItem = (Microsoft.Office.Interop.Outlook.MailItem)(outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem));
                if (To.Length > 0) { mailItem.Recipients.Add(To); }
                mailItem.Subject = Subject;
                mailItem.Body = Body;

                mailItem.Display(false);
                mailItem = null;
                outlookApp = null;

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Outlook", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sets the HTML format, then the HTML content; no attachment is added.
        /// </summary>
        public static void NewHTMLEMail(string To, string Subject, string HTMLBody)
        {
            // Create a new instance of the Outlook application
            try
            {
                var outlookApp = new Microsoft.Office.Interop.Outlook.Application();
                Microsoft.Office.Interop.Outlook.MailItem mailItem = (Microsoft.Office.Interop.Outlook.MailItem)(outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem));
                if (To.Length > 0) { mailItem.Recipients.Add(To); }
                mailItem.Subject = Subject;
                mailItem.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
                mailItem.HTMLBody = HTMLBody;

                mailItem.Display(false);
                mailItem = null;
                outlookApp = null;

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Outlook", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        #endregion
    }



}
