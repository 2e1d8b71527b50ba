using SYTAREX.Services;
using System;
using System.Data;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    /// <summary>
    /// Allows sending status messages to top level windows that can
    /// show them on a status bar.
    /// </summary>
    public class MessageBroker
    {
        /// <summary>
        /// Gates SQL command logging and execution-time logging only; plain DiagLog calls ignore
        /// it.
        /// </summary>
        public bool EnableCommandLogging { get; set; } = true;
        public delegate void DiagLogEventHandler(string Text);
        public event DiagLogEventHandler DiagLogEvent;
        public event DiagLogEventHandler DiagLogExecutionTimeEvent;

        public delegate void StatusMessageHandler(string Message);
        public event StatusMessageHandler StatusMessage;
        public event StatusMessageHandler BarMessage;

        public delegate void ProgressHandler(int Percent);
        public event ProgressHandler ProgressMessage;

        public delegate string ComponentMessageHandler(Object sender, string message, EventArgs args);
        public event ComponentMessageHandler ComponentMessage;

        public delegate Form GetParentFormHandler();
        public event GetParentFormHandler GetParentForm;

        /// <summary>
        /// Sends the fixed message "DoQuickFind" with the key wrapped in SecondaryKeyEventArgs.
        /// </summary>
        public void SendComponentMessageQuickFind(Object sender, string Key)
        {
            if (ComponentMessage != null)
                ComponentMessage(sender, "DoQuickFind", new SecondaryKeyEventArgs(Key));
        }

        /// <summary>
        /// Fires the Component message event
        /// </summary>
        /// <param name="message">The message to pass to the listeners</param>
        public void SendComponentMessage(Object sender, string message, EventArgs args = null)
        {
            // A null sender drops the message without calling any listener.
            if (ComponentMessage == null || sender == null)
                return;

            ComponentMessage(sender, message, args);
        }

        /// <summary>
        /// Broadcasts a formatted status message.
        /// </summary>
        /// <param name="Format">Format of the message to send.</param>
        public void SendStatusMessage(string Format, params object[] Args)
        {
            SendStatusMessage(string.Format(Format, Args));
        }

        /// <summary>
        /// Broadcasts a status message.
        /// </summary>
        /// <param name="Message">Message to send.</param>
        public void SendStatusMessage(string Message = "")
        {
            if (StatusMessage != null)
                StatusMessage(Message);
        }

        /// <summary>
        /// Send a progress message with a percentage value indicator.
        /// Send a value between 0-100.
        /// </summary>
        /// <param name="Percent"></param>
        public void SendProgressMessage(int Percent)
        {
            // Only the upper end is clamped, so negative values reach listeners unchanged.
            if (Percent > 100)
                Percent = 100;

            if (ProgressMessage != null)
                ProgressMessage(Percent);
        }


        /// <summary>
        /// Send a progress message with a percentage value indicator.
        /// Calculates the index of the specified row in the specified table
        /// </summary>
        public void SendProgressMessage(DataRow row)
        {
            // IndexOf is zero-based, so the last of 4 rows reports 3/4 = 75%, never 100%. A row
            // not in its table gives -1.
            SendProgressMessage(row.Table.Rows.IndexOf(row), row.Table.Rows.Count);
        }

        /// <summary>
        /// Send a progress message with a percentage value indicator.
        /// Provide an item to calculate progress for, and a maximum value for the total number of items.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="ofMax"></param>
        public void SendProgressMessage(float item, float ofMax)
        {
            // With ofMax of zero the quotient is infinity or NaN; infinity clamps to 100, while
            // NaN gets past the clamp.
            SendProgressMessage((float)(item / ofMax));
        }

        /// <summary>
        /// Send a progress message with a percentage value indicator.
        /// Send a decimal between 0.0 - 1.0.
        /// </summary>
        /// <param name="Percent"></param>
        public void SendProgressMessage(float Percent)
        {
            // Clamped to 1.0 so the int overload never gets more than 100; 0.456 is truncated to
            // 45.
            if (Percent > 1.0f)
                Percent = 1.0f;

            if (ProgressMessage != null)
                ProgressMessage((int)(Percent * 100.0f));
        }

        /// <summary>
        /// Adds a message to the message box bar
        /// </summary>
        /// <param name="Message"></param>
        public void AddMessageBar(string Message)
        {
            if (BarMessage != null)
                BarMessage(Message);
        }

        // Diagnostic logging routines
        private bool raiseMessage = true;

        /// <summary>
        /// Wraps and logs the query and parameters used by a SqlCommand before it executes
        /// </summary>
        /// <param name="cmd">Command to be executed after logging</param>
        public void DiagLog(System.Data.SqlClient.SqlCommand cmd)
        {
            if (!EnableCommandLogging)
                return;

            System.Text.StringBuilder output = new System.Text.StringBuilder(cmd.CommandText);
            output.AppendLine();
            foreach (System.Data.SqlClient.SqlParameter p in cmd.Parameters)
            {
                // Each parameter goes on its own indented line; a null Value prints as empty.
                output.AppendLine(string.Format("   {0} = {1}", p.ParameterName, p.Value));
            }

            DiagLog(DiagLogLevel.Information, output.ToString());
        }

        /// <summary>
        /// Logs a message to the diagnostic log manager
        /// </summary>
        /// <param name="Format">Message to log. Can contain a format string with replacable tokens</param>
        public void DiagLog(DiagLogLevel level, string Format, params object[] Args)
        {
            // The text is formatted before the level check, so braces in a message with no args
            // still throw FormatException.
            DiagLog(level, string.Format(Format, Args));
        }

        /// <summary>
        /// Logs a message to the diagnostic log manager
        /// </summary>
        /// <param name="Text">Message to log.</param>
        public void DiagLog(DiagLogLevel level, string Text)
        {
            // Levels greater than the global setting are dropped; a lower value means a more
            // severe message.
            if (level > GlobalUnits.DiagLogLevel)
                return;

            if (raiseMessage && DiagLogEvent != null)
                DiagLogEvent(string.Format("\n\n{0}", Text));
        }

        /// <summary>
        /// Sends a TimeSpan message to the log to display performance and SQL stats
        /// </summary>
        /// <param name="time">TimeSpan (Stopwatch.Elapsed) to append to the log message</param>
        /// <param name="operation">Optional string to identify the operation the TimeSpan was measuring</param>
        public void DiagLogExecutionTime(TimeSpan time, string operation = "")
        {
            if (!EnableCommandLogging)
                return;

            // Minutes are total minutes, so 1h2m prints 62. The third field shows milliseconds in
            // four digits, e.g. 3.5 s prints "00:03:0500".
            var message = string.Format("{3} - Execution Time: {0:00}:{1:00}:{2:0000}", (int)time.TotalMinutes, time.Seconds, time.Milliseconds, operation);
            DiagLog(DiagLogLevel.Information, message);
        }

        /// <summary>
        /// With a caption, the caption and the exception message go out as two separate Error
        /// entries.
        /// </summary>
        public void DiagLogError(Exception err, string Caption = "")
        {
            if (!string.IsNullOrEmpty(Caption))
            {
                DiagLog(DiagLogLevel.Error, string.Format("ERROR : {0}", Caption));
                DiagLog(DiagLogLevel.Error, string.Format("        {0}", err.Message));
            }
            else
                DiagLog(DiagLogLevel.Error, string.Format("ERROR : {0}", err.Message));
        }

        public Form ParentForm
        {
            get
            {
                // Returns the form from the first attached handler, or null when none is attached.
                if (GetParentForm != null)
                    return (Form)GetParentForm();

                return null;
            }
        }
    }
}
