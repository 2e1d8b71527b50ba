/*
 * Sends mail over SMTP with System.Net.Mail, using settings held in fields that the properties
 * expose. Each public Send overload builds a new MailMessage with InitMailMessage, which copies
 * sender, subject, body and the HTML flag from those fields. It then sets the recipients and hands
 * the message to the protected Send. That method creates a new SmtpClient from the server fields
 * and sends either synchronously or with SendAsync. Settings must therefore be in place before
 * Send is called. A true result only means the send call did not throw.
 */
#pragma warning disable CS0618

using System;
using System.Net.Mail;

#pragma warning disable CS0168

namespace SYTAREX.Services
{
    public class SMTPMail
    {
        /// <summary>
        /// Used as both the sender address and the sender display name in InitMailMessage.
        /// </summary>
        protected string _strFrom = "maildb@mailer.example";
        string _strTo = "";
        string _strSubject = "";
        string _strBody = "";

        protected string _strSMTPServer = "smtpout.secureserver.net";
        protected int _intSMTPPort = 25;
        protected string _strSMTPUsername = "maildb@mailer.example";
        protected string _strSMTPPassword = "<smtp-password>";
        protected bool _blnSMTPSSL = false;
        /// <summary>
        /// True by default. A send then returns as soon as SendAsync has started, and a later
        /// delivery failure does not change the returned value.
        /// </summary>
        bool _blnSendAsync = true;
        bool _blnTryAgianOnFailure = true;
        int _intTryAgainDelayTime = 10000; // miliseconds
        /// <summary>
        /// Send() refuses to send when the recipient equals this value and no debugger is attached.
        /// </summary>
        protected string _strCurrentUserEmail = "";
        public bool DebugOn = true;
        bool _blnHTMLBody = false;

        #region Setter/Getter
        public string MailFrom { get { return _strFrom; } set { _strFrom = value; } }
        public string MailTo { get { return _strTo; } set { _strTo = value; } }
        public string MailSubject { get { return _strSubject; } set { _strSubject = value; } }
        public string MailBody { get { return _strBody; } set { _strBody = value; } }
        public string SMTPServer { get { return _strSMTPServer; } set { _strSMTPServer = value; } }
        public int SMTPPort { get { return _intSMTPPort; } set { _intSMTPPort = value; } }
        public string SMTPUsername { get { return _strSMTPUsername; } set { _strSMTPUsername = value; } }
        public string SMTPPassword { get { return _strSMTPPassword; } set { _strSMTPPassword = value; } }
        public bool SMTPSSL { get { return _blnSMTPSSL; } set { _blnSMTPSSL = value; } }
        public bool SendAsync { get { return _blnSendAsync; } set { _blnSendAsync = value; } }
        public bool TryAgianOnFailure { get { return _blnTryAgianOnFailure; } set { _blnTryAgianOnFailure = value; } }
        public int TryAgainDelayTime { get { return _intTryAgainDelayTime; } set { _intTryAgainDelayTime = value; } }
        public bool HTMLBody { get { return _blnHTMLBody; } set { _blnHTMLBody = value; } }
        #endregion
        #region Send
        /// <summary>
        /// Outside a debugger, a recipient equal to _strCurrentUserEmail returns false without
        /// sending. An empty or malformed MailTo throws from To.Add, because only the final send
        /// call sits inside a try.
        /// </summary>
        public bool Send()
        {
            System.Net.Mail.MailMessage Message = InitMailMessage();

            if (!System.Diagnostics.Debugger.IsAttached && _strTo == _strCurrentUserEmail)
            {
                return false;
            }

            Message.To.Add(_strTo);
            return Send(Message);
        }
        /// <summary>
        /// Each address gets its own message and its own client. The result of each send is ignored
        /// and the method always returns true, including for an empty array.
        /// </summary>
        public bool Send(string[] MailTo)
        {
            System.Net.Mail.MailMessage Message = InitMailMessage();
            foreach (string Address in MailTo)
            {
                // A fresh message object is built for every address, so a send still in progress
                // keeps its own recipient list.
                Message = InitMailMessage();
                Message.To.Clear();
                Message.To.Add(Address);
                Send(Message);
            }
            return true;
        }
        /// <summary>
        /// While a debugger is attached, the message goes to an address built from the current
        /// Windows user name instead of MailTo.
        /// </summary>
        public bool Send(string MailTo)
        {
            System.Net.Mail.MailMessage Message = InitMailMessage();
            Message.To.Clear();
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Message.To.Add(System.Environment.UserName + "@company.example");
            }
            else
            {
                Message.To.Add(MailTo);
            }

            return Send(Message);
        }
        /// <summary>
        /// An empty MailTo returns false before a message is built. Subject and Message override
        /// the field values for this message only.
        /// </summary>
        public bool Send(string MailTo, string Subject, string Message)
        {
            if (MailTo.Length == 0)
            {
                return false;
            }

            System.Net.Mail.MailMessage Mail = InitMailMessage();
            Mail.Subject = Subject;
            Mail.Body = Message;
            Mail.To.Clear();
            Mail.To.Add(MailTo);
            return Send(Mail);
        }
        /// <summary>
        /// Takes the address from the first column of each row. As with the array overload, it
        /// always returns true.
        /// </summary>
        public bool Send(System.Data.DataTable Table)
        {
            System.Net.Mail.MailMessage Message = InitMailMessage();
            foreach (System.Data.DataRow rw in Table.Rows)
            {
                Message = InitMailMessage();
                Message.To.Clear();
                Message.To.Add(rw[0].ToString());
                Send(Message);
            }
            return true;
        }

        #endregion
        #region Initialization
        /// <summary>
        /// A new client is built for every message, so changes to the server settings apply from
        /// the next send onward.
        /// </summary>
        private System.Net.Mail.SmtpClient InitSmtpClient()
        {
            return new System.Net.Mail.SmtpClient()
            {
                Host = _strSMTPServer,
                Port = _intSMTPPort,
                Credentials = new System.Net.NetworkCredential(_strSMTPUsername, _strSMTPPassword),
                EnableSsl = _blnSMTPSSL
            };
        }
        protected System.Net.Mail.MailMessage InitMailMessage()
        {
            //From Message
            System.Net.Mail.MailMessage Message = new System.Net.Mail.MailMessage();
            System.Net.Mail.MailAddress From = new System.Net.Mail.MailAddress(_strFrom, _strFrom);
            Message.From = From;

            Message.Subject = _strSubject;
            Message.Body = _strBody;
            Message.IsBodyHtml = _blnHTMLBody;
            return Message;
        }
        #endregion

        #region Send Support

        /// <summary>
        /// Shared by every public overload; this is where the message is handed to a newly built
        /// client.
        /// </summary>
        protected bool Send(System.Net.Mail.MailMessage Message)
        {
            System.Net.Mail.SmtpClient Client = InitSmtpClient();
            return Send(Client, Message);
        }
        /// <summary>
        /// Returns false only when Send or SendAsync throws at the time of the call. The empty
        /// userState is passed to SendAsync as its state object.
        /// </summary>
        private bool Send(System.Net.Mail.SmtpClient Client, System.Net.Mail.MailMessage Message)
        {
            bool ReturnValue = true;
            try
            {
                String userState = "";
                if (_blnSendAsync)
                {
                    Client.SendAsync(Message, userState);
                }
                else
                {
                    Client.Send(Message);
                }
            }
            catch (Exception)
            {
                ReturnValue = false;
            }
            return ReturnValue;
        }
        private void HandleSendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs asyncCompletedEventArgs)
        {
        }
        #endregion

        #region Windows Helpers
        /// <summary>
        /// Tries three conversions in turn: a direct unboxing cast, then bool.Parse of the text
        /// ("True" or "false"), then an integer test where any nonzero value is true. For example
        /// "1" gives true, "0" gives false, and "yes" falls through every step and gives false. A
        /// null value fails the cast and the ToString calls, and also returns false.
        /// </summary>
        protected bool CBool(object value)
        {
            try
            {
                return (bool)value;
            }
            catch { }
            try
            {
                return bool.Parse(value.ToString());
            }
            catch { }
            try
            {
                return int.Parse(value.ToString()) != 0;
            }
            catch
            {

            }
            return false;
        }
        #endregion

    }
}
