/*
 * Plain carriers for server error details: a numeric code with text, an exception holding an
 * invalid-state reason, and a typed error payload with string parameters.
 */
using ZalveLix.MobileApi.V2;
using System;

namespace ConnectionBase.Entities
{
    public class ErrorMessage
    {
        public int ErrorCode;

        public string ErrorText;
    }

    public class InvallidStateException : Exception
    {
        public InvalidStateReason Reason { get; private set; }

        public InvallidStateException(InvalidStateReason reason)
        {
            this.Reason = reason;
        }
    }

    public class ApiExceptionInfo
    {
        public string Type { get; set; }

        public Object Data { get; set; }

        public string[] Parameters {get; set;}
    }
}
