/*
 * Outcome of one HTTP call as filled by ConnectionService: success flag, error text, cancel reason
 * and status code. It also holds the body as a string, stream and bytes, which are set only on
 * success, plus content headers, cookies and Location.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace ConnectionBase.Services
{
    public enum RequestCancelReason 
    {
        None,
        ConnectionFailed,
        Timeout,
        Manual,
        ProxyFailed
    }

    public class RequestResult
    {
        public bool Succeeded { get; set; }

        public string Error { get; set; }

        public bool RequestCanceled { get; set; }

        public RequestCancelReason RequestCancelReason { get; set; }

        public HttpStatusCode ResponseCode { get; set; }

        public string ResponseMessage { get; set; }

        public Stream ResponseMessageAsStream { get; set; }

        public byte[] ResponseMessageAsByteArray { get; set; }

        public Dictionary<string, IEnumerable<string>> ResponseHeaders { get; set; }

        public Dictionary<string, string> Cookies { get; set; }

        public Uri Location { get; set; }
    }
}
