/*
 * Stores StoredValue entries by string key in a dictionary that every access locks, and saves or
 * loads the whole cache as JSON through the nested converter. FromJson keeps a digest of the exact
 * text it was given. IsModified compares that digest with one taken from a fresh ToJson, so it
 * reports unchanged only when reserializing reproduces that text byte for byte.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[JsonConverter(typeof(StoreConverter))]
internal sealed class ObjectCache
{
    public StoredValue this[string _key]
    {
        get
        {
            lock (this._entries)
              return this._entries.TryGetValue(_key, out StoredValue _value) ? _value : null;
        }
        set
        {
            lock (this._entries)
                this._entries[_key] = value;
        }
    }

    public void RemoveEntry(string key)
    {
        lock (this._entries)
          this._entries.Remove(key);
    }

    public bool IsModified => !Digest.FromText(0, this.ToJson()).SameBytes(this._checksum);
    private Digest _checksum = Digest.Empty;
    private Dictionary<string, StoredValue> _entries = new Dictionary<string, StoredValue>();

    public string ToJson() => JsonConvert.SerializeObject(this, Formatting.Indented);

    public static ObjectCache FromJson(string json)
    {
        ObjectCache cache = JsonConvert.DeserializeObject<ObjectCache>(json);
        cache._checksum = Digest.FromText(0, json);
        return cache;
    }

    private class StoreConverter : JsonConverter
    {
      public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
      {
        ObjectCache cache = (ObjectCache) value;
        writer.WriteStartObject();
        Dictionary<string, StoredValue> entries = cache._entries;
        // The dictionary goes under a single property; ReadJson takes the property named by its
        // own resource key.
        writer.WritePropertyName(ResourceStrings.GetString(173184));
        lock (entries)
          serializer.Serialize(writer, (object) cache._entries);
        writer.WriteEndObject();
      }

      public override object ReadJson(
        JsonReader reader,
        Type objectType,
        object existingValue,
        JsonSerializer serializer)
      {
        return (object) new ObjectCache()
        {
          // This dictionary is also the lock object, so loading replaces both at once.
          _entries = JObject.Load(reader)[ResourceStrings.GetString(173216)].ToObject<Dictionary<string, StoredValue>>()
        };
      }

      public override bool CanConvert(Type objectType) => typeof (ObjectCache).IsAssignableFrom(objectType);
    }
}
