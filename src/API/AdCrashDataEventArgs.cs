/*
 * Carries the value and key strings raised with the adCrashData event, in public fields.
 */
using System;

namespace PrideDex.Unity.AdControl2.API
{
    public class AdCrashDataEventArgs : EventArgs
    {
        public string value;
        public string key;

        public AdCrashDataEventArgs(string v, string k)
        {
            value = v;
            key = k;
        }
    }
}
