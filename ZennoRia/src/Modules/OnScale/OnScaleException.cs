/*
 * Carries failures from the console calls: the kind of failure, the command and its parameters,
 * and where known the parsed ApiError and the raw reply JSON. The static factories fix the
 * ErrorType and leave fields they don't take as null, and ToString lays everything out for logs.
 */
using System;
using ZennoRia.Modules.OnScale.Structures;
using Newtonsoft.Json.Linq;

namespace ZennoRia.Modules.OnScale
{
    public class OnScaleException : ApplicationException
    {
        public enum ErrorTypes
        {
            InternalError,
            ApiError,
            RemoteError,
            TimeoutError
        }

        public ErrorTypes ErrorType;
        public ApiError ApiError;
        public Newtonsoft.Json.Linq.JObject JsonObject;
        public APICommands Command;
        public string[] CommandParams;

        public OnScaleException(string message, ErrorTypes errorType, Newtonsoft.Json.Linq.JObject obj, ApiError error, APICommands command, string[] commandParams) :base(message)
        {
            ErrorType = errorType;
            ApiError = error;
            JsonObject = obj;
            Command = command;
            CommandParams = commandParams;
        }

        /// <summary>
        /// message defaults to empty, so an ApiError exception has an empty Message unless one is
        /// given; the details sit in ApiError and JsonObject.
        /// </summary>
        public static OnScaleException FromApiError(APICommands command, string[] commandParams, ApiError error, JObject obj=null,string message = "")
        { return new OnScaleException(message, ErrorTypes.ApiError, obj, error, command, commandParams ); }
        public static OnScaleException FromRemoteError(APICommands command, string[] commandParams, string message, JObject obj=null)
        { return new OnScaleException(message, ErrorTypes.RemoteError, obj, null, command, commandParams ); }
        public static OnScaleException FromTimeoutError(APICommands command, string[] commandParams, string message, JObject obj=null)
        { return new OnScaleException(message, ErrorTypes.TimeoutError, obj, null, command, commandParams ); }
        public static OnScaleException FromInternalError(APICommands command, string[] commandParams, string message, JObject obj=null)
        { return new OnScaleException(message, ErrorTypes.InternalError, obj, null, command, commandParams ); }
        /// <summary>
        /// Layout: error type, command, each parameter on its own line, a blank line, then ApiError
        /// and JSON, each followed by a blank line when present. Message and stack trace are left
        /// out, and parameters appear in full.
        /// </summary>
        public override string ToString()
        {
            string returnString = this.ErrorType.ToString() + "\n";
            returnString += this.Command.ToString() + "\n";
            if (this.CommandParams != null)
            {
                foreach (var param in this.CommandParams)
                {
                    returnString += param.ToString() + "\n";
                }
            }
            returnString += "\n";
            if (this.ApiError != null) returnString += this.ApiError.ToString() + "\n\n";
            if (this.JsonObject != null) returnString += this.JsonObject.ToString() + "\n\n";

            return returnString;
        }
    }
}
