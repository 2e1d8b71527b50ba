/*
 * Builds string-keyed variable sets and renders them as a single Set command text. IWVariable
 * holds one name/value pair and converts it to and from "name = value" text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SYTAREX.Services
{
    public class IWDictionary : Dictionary<string,string> 
    {
        public IWDictionary(params string[] Variables)
        {
            // Arguments alternate key, value. An odd count throws, and a repeated key throws from
            // Dictionary.Add.
            if (Variables.Length % 2 != 0) { throw new Exception("Variable pairing mismatch."); }
            for (int i = 0; i < Variables.Length / 2; i++)
            {
                this.Add(Variables[i * 2], Variables[i * 2 + 1]);
            }
        }
        /// <summary>
        /// Returns the Send To IW formatted SET variables.
        /// </summary>
        /// <returns></returns>
        public string SetCommand(bool Response = false) 
        {
            StringBuilder sb = new StringBuilder();

            foreach (string key in this.Keys)
            {
                sb.Append(string.Format(", {0} = {1}", key, this[key]));
            }

            string strResponse = "";
            if (!Response) { strResponse = "/nr"; }
            // For A=1, B=2 with Response false the result is "{Set /nr, A = 1, B = 2}", and an
            // empty set gives "{Set /nr}". The doubled braces are literal braces in the format
            // string.
            return string.Format("{{Set {1}{0}}}", sb, strResponse);
        }

        public void Debug() 
        {
            int maxlength = 0;
            foreach(string key in this.Keys)
            {
                if (key.Length > maxlength) { maxlength = key.Length; }
            }

            foreach (string key in this.Keys)
            {
            }
        }
    }
    
    public class IWVariable
    {
        public string Name;
        public string Value;

        public IWVariable()
        {
            Name = "";
            Value = "";
        }

        public IWVariable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Join()
        {
            return Name + " = " + Value;
        }

        public void Split(string item)
        {
            int pos = item.IndexOf("=");

            // The text is split at the first '='. The check pos > 0 requires a non-empty name, so
            // text with no '=', or text that starts with one, leaves both fields unchanged. "Speed
            // = 10" gives Speed and 10.
            if (pos > 0)
            {
                Name = item.Substring(0, pos).Trim();
                Value = item.Substring(pos + 1).Trim();
            }
        }
    }
}
