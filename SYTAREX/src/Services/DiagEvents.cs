/*
 * Declares a callback taking a file name, plus severity enums for diagnostic logging and errors.
 */
namespace SYTAREX.Services
{
    public delegate void OpenRecentFileHandler(string FileName);
    public enum DiagLogLevel { Error, Warning, Information, Debugging }
    public enum ErrorLevels { Warning, Error, Critical }
}
