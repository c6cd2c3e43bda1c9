/*
 * Carries the JSON string delivered with the logAdData event.
 */
using System;

namespace PrideDex.Unity.AdControl2.API
{
    public class AdDataEventArgs : EventArgs
    {
        public string json;

        public AdDataEventArgs(string s)
        {
            json = s;
        }
    }
}
