// Stand-in for the device-side class com.telvarel.unity.Unity2Android, which can't be had here:
// test2 answers with a status JSON made from its argument and the clock.
using System;
using System.Text.Json;

namespace com.telvarel.unity
{
    public class Unity2Android
    {
        public string test2(string argument) => JsonSerializer.Serialize(new
        {
            ret = string.IsNullOrEmpty(argument) ? -1 : 1,
            msg = string.IsNullOrEmpty(argument) ? "no argument" : "ok",
            result = argument,
            severTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()
        });
    }
}
