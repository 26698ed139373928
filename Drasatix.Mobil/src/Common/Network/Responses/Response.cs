/*
 * Common base for app replies: a message, a ResponseStatus, and an optional WebExceptionStatus and
 * Exception; ErrorResponse adds nothing, ApiResponse adds a Boolean result.
 */
using System;
using System.Net;

namespace Drasatix.Mobil.Common.Network.Responses
{
    public abstract class Response
    {
        public string Message;
        public ResponseStatus Status;
        public WebExceptionStatus? WebExceptionStatus;
        public Exception Exception;
    }

    public class ErrorResponse : Response
    {

    }

    public class ApiResponse : Response
    {
        public bool Result;
    }
}
