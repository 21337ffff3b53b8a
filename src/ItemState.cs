/*
 * Holds two flags, a version, a digest and a tick count for an item, with two persistence forms.
 * ToSerialString builds a delimited string that Parse reads back field by field, leaving absent
 * trailing fields at their defaults. A private converter handles JSON, writing only values that
 * differ from their defaults and never writing Version.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

[JsonConverter(typeof(ItemStateConverter))]
internal sealed class ItemState
{
    public bool PrimaryFlag;

    public bool SecondaryFlag;

    public int Version;

    public Digest Details = Digest.Empty;
    /// <summary>
    /// -1 marks ticks as unset; the JSON writer omits negative values.
    /// </summary>
    public long Ticks = -1L;

    public bool AnyFlag
    {
        get { return PrimaryFlag || SecondaryFlag; }
    }

    public bool OnlySecondary
    {
        get { return !PrimaryFlag && SecondaryFlag; }
    }

    /// <summary>
    /// Flags go through ByteBooleanMapping so Parse can read them back as bytes; the digest's hex
    /// and its algorithm travel as separate pieces.
    /// </summary>
    public string ToSerialString()
    {
        return string.Concat(new string[]
        {
            string.Format(ResourceStrings.GetString(191864), ByteBooleanMapping.Instance[PrimaryFlag]),
            string.Format(ResourceStrings.GetString(191864), ByteBooleanMapping.Instance[SecondaryFlag]),
            Details.Hex,
            ResourceStrings.GetString(191644),
            string.Format(ResourceStrings.GetString(191864), Ticks),
            string.Format(ResourceStrings.GetString(191864), Version),
            string.Format(ResourceStrings.GetString(191642), Details.Algorithm)
        });
    }

    public static ItemState Parse(string text)
    {
        ItemState retVal = new ItemState();
        // Fields map by position: 0 and 1 flags, 2 digest hex, 3 ticks, 4 version, 5 algorithm; a
        // text with three parts leaves Ticks at -1 and Version at 0.
        string[] parts = StringExtensions.SplitByString(text, ResourceStrings.GetString(191631));
        if (parts.Length > 0) retVal.PrimaryFlag = ByteBooleanMapping.Instance[byte.Parse(parts[0])];
        if (parts.Length > 1) retVal.SecondaryFlag = ByteBooleanMapping.Instance[byte.Parse(parts[1])];
        if (parts.Length > 2) retVal.Details = Digest.FromHex(-1, parts[2]);
        if (parts.Length > 3) retVal.Ticks = long.Parse(parts[3]);
        if (parts.Length > 4) retVal.Version = int.Parse(parts[4]);
        if (parts.Length > 5) retVal.Details.Algorithm = int.Parse(parts[5]);
        // An algorithm still at -1 once all parts are read causes Details to be repaired.
        if (-1 == retVal.Details.Algorithm) SettingExtensions.Repair(retVal.Details);
        return retVal;
    }

    private class ItemStateConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            ItemState state = (ItemState)value;
            writer.WriteStartObject();
            // False flags are skipped, relying on the reader's default of false.
            if (state.PrimaryFlag)
            {
                writer.WritePropertyName(ResourceStrings.GetString(185886));
                serializer.Serialize(writer, state.PrimaryFlag);
            }
            if (state.SecondaryFlag)
            {
                writer.WritePropertyName(ResourceStrings.GetString(185918));
                serializer.Serialize(writer, state.SecondaryFlag);
            }
            if (!state.Details.HasValidChecksum())
            {
                writer.WritePropertyName(ResourceStrings.GetString(185964));
                SettingExtensions.WriteJson(writer, serializer, state.Details);
            }
            // Version is not written here, so a JSON round trip resets it to 0.
            if (state.Ticks >= 0)
            {
                writer.WritePropertyName(ResourceStrings.GetString(185962));
                serializer.Serialize(writer, state.Ticks);
            }
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonObject = JObject.Load(reader);
            var retVal = new ItemState();
            // Missing properties keep the new instance's defaults: false flags, Digest.Empty and
            // Ticks of -1.
            if (jsonObject.TryGetValue(ResourceStrings.GetString(187257), out var v)) retVal.PrimaryFlag = v.ToObject<bool>();
            if (jsonObject.TryGetValue(ResourceStrings.GetString(186891), out v)) retVal.SecondaryFlag = v.ToObject<bool>();
            if (jsonObject.TryGetValue(ResourceStrings.GetString(186889), out v)) retVal.Details = SettingExtensions.FromJson(v);
            if (jsonObject.TryGetValue(ResourceStrings.GetString(183219), out v)) retVal.Ticks = v.ToObject<long>();
            return retVal;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(ItemState).IsAssignableFrom(objectType);
        }
    }
}
