/*
 * Log level codes with explicit values; an unset ErrorLevel defaults to DebugInfo.
 */
namespace SeldaBex.Logging
{
    public enum ErrorLevel
    {
        DebugInfo = 0,
        ConnectionError = 1,
        ResponseError = 2,
        Error = 3,
        EmailSend = 4
    }
}
