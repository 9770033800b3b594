/*
 * An exception that carries only the message the caller passes in.
 */
using System;

namespace Beacons.Core.Common
{
    public class ProxyServerException : Exception
    {
        public ProxyServerException(string message) : base(message)
        {
        }
    }
}
