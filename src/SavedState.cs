/*
 * A storage entry of kind 5 that round-trips its code, expiry, retry count, limit and flag through
 * Base64-encoded UTF-8 JSON. It presents them either as a throttle summary or as an
 * expiring-status summary, depending on whether an expiry is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class SavedState : StorageEntry
{
	public int Code;

	public int Retries;

	public int Limit;

	public bool Enabled;

	public override int Kind
	{
		get
		{
			return 5;
		}
	}

	protected override string ReadPayload()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>
		{
			{
				ResourceStrings.GetString(160231),
				this.Code
			}
		};
		// Optional values are written only when set: expiry as DateTime.ToBinary, which keeps the
		// DateTimeKind, and the counts only when positive, so zeros and false are omitted.
		if (DateTime.MinValue != this.Expiry)
		{
			dictionary.Add(ResourceStrings.GetString(161472), this.Expiry.ToBinary());
		}
		if (this.Retries > 0)
		{
			dictionary.Add(ResourceStrings.GetString(161520), this.Retries);
		}
		if (this.Limit > 0)
		{
			dictionary.Add(ResourceStrings.GetString(161534), this.Limit);
		}
		if (this.Enabled)
		{
			dictionary.Add(ResourceStrings.GetString(161532), this.Enabled);
		}
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(dictionary)));
	}

	protected override void WritePayload(string payload)
	{
		// Invalid Base64 throws FormatException; every key is optional, and a missing key leaves
		// its field at its current value.
		JObject jobject = JsonConvert.DeserializeObject<JObject>(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
		JToken jtoken;
		if (jobject.TryGetValue(ResourceStrings.GetString(161530), out jtoken))
		{
			this.Code = (int)jtoken;
		}
		JToken jtoken2;
		if (jobject.TryGetValue(ResourceStrings.GetString(161509), out jtoken2))
		{
			this.Expiry = DateTime.FromBinary((long)jtoken2);
		}
		JToken jtoken3;
		if (jobject.TryGetValue(ResourceStrings.GetString(161507), out jtoken3))
		{
			this.Retries = (int)jtoken3;
		}
		JToken jtoken4;
		if (jobject.TryGetValue(ResourceStrings.GetString(161505), out jtoken4))
		{
			this.Limit = (int)jtoken4;
		}
		JToken jtoken5;
		if (jobject.TryGetValue(ResourceStrings.GetString(163783), out jtoken5))
		{
			this.Enabled = (bool)jtoken5;
		}
	}

	public override string Payload
	{
		get
		{
			// An expiry still at MinValue selects the throttle summary; any later expiry selects
			// ExpiringStatus with the same code.
			if (!(this.Expiry > DateTime.MinValue))
			{
				return new Throttle
				{
					IsEnabled = true,
					UnitKind = this.Code,
					RequestLimit = this.Retries,
					BurstLimit = this.Limit
				}.ActiveSummary;
			}
			return new ExpiringStatus
			{
				Status = this.Code,
				Deadline = this.Expiry
			}.Summary;
		}
	}

	public DateTime Expiry = DateTime.MinValue;
}
