/*
 * Turns a RequestResult into a typed ParseResult. Parse checks in order: a non-empty Error fails
 * with that text, a NoContent status succeeds with no object, and a supplied custom deserializer
 * receives the raw response text. Otherwise the text goes through JSON deserialization.
 * TryParseJson catches any deserializer exception and returns its message instead of throwing. A
 * separate exception type carries an invalid-arguments reason and a service time string.
 */
using System;
using ZalveLix.MobileApi.V2;
using Newtonsoft.Json;

namespace ConnectionBase
{
    public class ParseResult
    {
        public bool Successful { get; set; }
        public string Error { get; set; }
    }

    public class ParseResult<T> : ParseResult where T : class
    {
        public T ParsedObject { get; set; }
    }

    public enum MediaTypeFormat
    {
        Json,
        Xml
    }

    public static class ParseService
    {
        public static ParseResult<T> Parse<T>(this Services.RequestResult result, MediaTypeFormat messageTypeFormat, Func<string, ParseResult<T>> customDeserializer = null) 
            where T : class
        {
            if (!String.IsNullOrEmpty(result.Error))
            {
                return new ParseResult<T> { Successful = false, Error = result.Error};
            }
            // NoContent is checked before any deserializer runs, so a successful result here has a
            // null ParsedObject.
            if (result.ResponseCode == System.Net.HttpStatusCode.NoContent)
            {
                return new ParseResult<T> { Successful = true };
            }

            if (customDeserializer != null)
            {
                return customDeserializer(result.ResponseMessage);
            }

            switch (messageTypeFormat)
            {
                case MediaTypeFormat.Json :
                    return TryParseJson<T>(result.ResponseMessage);
                case MediaTypeFormat.Xml :
                default:
                    return TryParseJson<T>(result.ResponseMessage);
            }
        }

        public static ParseResult<T> TryParseJson<T>(string source) where T : class
        {
            try
            {
                var deserialized = JsonConvert.DeserializeObject<T>(source);
                return new ParseResult<T> { Successful = true, ParsedObject = deserialized };
            }
            catch (Exception ex)
            {
                return new ParseResult<T> { Successful = false, Error = ex.Message };
            }
        }
    }

    /// <summary>
    /// ConnectionService throws this when a response body names a reservation error. ServiceTime is
    /// null or empty depending on which error matched.
    /// </summary>
    public class InvalidArgumentsException : Exception
    {
        public InvalidRequestArgumentsReason Reason { get; private set; }

        public string ServiceTime { get; private set; }

        public InvalidArgumentsException(InvalidRequestArgumentsReason reason, string serviceTime)
        {
            this.Reason = reason;
            this.ServiceTime = serviceTime;
        }
    }
}
