// Stand-in of Plugin.KeyChain: the keys are kept in memory for the app's process.
using System.Collections.Concurrent;

namespace Plugin.KeyChain
{
    public class KeyChainImplementation
    {
        static readonly ConcurrentDictionary<string, string> keys = new ConcurrentDictionary<string, string>();

        internal static void Reset() => keys.Clear();

        public string GetKey(string key) => keys.TryGetValue(key, out var v) ? v : null;
        public bool SetKey(string key, string value) { keys[key] = value; return true; }
        public bool DeleteKey(string key) => keys.TryRemove(key, out _);
    }
}
