// Stand-in for Akavache (not served by any package registry): the two caches the view models use,
// each kept as one JSON file (written with Newtonsoft.Json) in a folder of the user's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Akavache
{
    public static class BlobCache
    {
        /// <summary>
        /// The folder that holds both caches' files; tests point it at a folder of their own.
        /// </summary>
        public static string Folder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HSMetaDetector");

        public static JsonFileCache UserAccount => new JsonFileCache(Path.Combine(Folder, "UserAccount.json"));
        public static JsonFileCache LocalMachine => new JsonFileCache(Path.Combine(Folder, "LocalMachine.json"));
    }

    public class JsonFileCache
    {
        private static readonly object fileLock = new object();
        private readonly string path;

        public JsonFileCache(string path)
        {
            this.path = path;
        }

        private class Entry
        {
            public JToken Value { get; set; }
            public DateTimeOffset? Expires { get; set; }
        }

        public Task<T> GetObject<T>(string key)
        {
            lock (fileLock)
            {
                if (!Read().TryGetValue(key, out var entry) || entry.Expires <= DateTimeOffset.Now)
                    return Task.FromException<T>(new KeyNotFoundException($"The key {key} isn't in the cache."));
                return Task.FromResult(entry.Value.ToObject<T>());
            }
        }

        public Task InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            lock (fileLock)
            {
                var entries = Read();
                entries[key] = new Entry { Value = value == null ? JValue.CreateNull() : JToken.FromObject(value), Expires = absoluteExpiration };
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(entries));
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns the stored copy while it has not expired; otherwise fetches, stores and returns.
        /// A fetch that throws stores nothing.
        /// </summary>
        public async Task<T> GetOrFetchObject<T>(string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null)
        {
            try
            {
                return await GetObject<T>(key);
            }
            catch (KeyNotFoundException)
            {
            }
            var value = await fetchFunc();
            await InsertObject(key, value, absoluteExpiration);
            return value;
        }

        private Dictionary<string, Entry> Read()
        {
            if (!File.Exists(path))
                return new Dictionary<string, Entry>();
            return JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(path)) ?? new Dictionary<string, Entry>();
        }
    }
}
