/*
 * Collects messages that each carry a level, lets callers add them by text, and reports whether
 * any message is an actual error. It can also join the warnings into one string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SYTAREX.Services
{
    public class ErrorList : List<ErrorItem> 
    {
        public ErrorList()
        { 
            
        }
        
        public bool ContainsErrors 
        {
            get
            {
                foreach (ErrorItem item in this)
                {
                    // Only the Error level counts here, so a list that holds only warnings reports
                    // false.
                    if (item.Level == ErrorLevels.Error) { return true; }
                }
                return false;
            }
        }

        public bool IsEmpty 
        {
            get
            {
                return (this.Count == 0);
            }
        }

        public string ToStringWarnings()
        {
            StringBuilder sb = new StringBuilder();

            foreach (ErrorItem item in this)
            {
                if (item.Level == ErrorLevels.Warning)
                {
                    // A line break goes only between warnings, so there is no leading or trailing
                    // newline. With no warnings the result is an empty string.
                    if (sb.Length != 0) { sb.AppendLine(); }
                    sb.Append(item.Text);
                }
            }

            return  sb.ToString();
        }

        public ErrorItem Add(string text) 
        {
            ErrorItem item = new ErrorItem(text);
            this.Add(item);
            // Returning the stored item lets the caller change it after it has been added.
            return item;
        }

        public ErrorItem Add(ErrorLevels level, string text) 
        {
            ErrorItem item = new ErrorItem(level,text);
            this.Add(item);
            return item;
        }
    }

    public class ErrorItem 
    {
        public ErrorLevels Level;
        public string Text = "";

        public ErrorItem(ErrorLevels level, string text) 
        {
            this.Level = level;
            this.Text = text;
        }

        public ErrorItem(string text) 
        {
            // Level keeps the enum's default value.
            this.Text = text;
        }
    }
}
