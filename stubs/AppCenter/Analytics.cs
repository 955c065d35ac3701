// Stand-in for Microsoft.AppCenter.Analytics (not served by any package registry): the analytics
// service is not rebuilt; each event is written as one line on standard error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var details = properties == null ? "" : string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
            Console.Error.WriteLine($"[analytics] {name} {details}".TrimEnd());
        }
    }
}
