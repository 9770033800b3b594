/*
 * A flags enum that declares no named values.
 */
using System;

namespace ZalveLix.SyncApi
{
    [Flags]
    public enum Weekdays
    {
    }
}
