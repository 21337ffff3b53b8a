// RetrievalPrices: what restoring an archived S3 object costs, per GB and per 1,000 restore requests, by archive class and restore tier.
internal static class RetrievalPrices
{
    // Amazon S3 list prices in USD (US East, N. Virginia); tiers: 0 Expedited, 1 Standard, 2 Bulk.
    // Glacier Flexible Retrieval (and the Archive Access tier of Intelligent-Tiering).
    private static readonly float[] glacierPerGigabyte = { 0.03f, 0.01f, 0f };
    private static readonly float[] glacierPerThousand = { 10.00f, 0.05f, 0f };
    // Glacier Deep Archive (and the Deep Archive Access tier); it has no Expedited tier.
    private static readonly float[] deepArchivePerGigabyte = { 0f, 0.02f, 0.0025f };
    private static readonly float[] deepArchivePerThousand = { 0f, 0.10f, 0.025f };

    // kind: Category.Narrow for Deep Archive, otherwise Glacier Flexible Retrieval.
    public static float PerGigabyte(Category kind, int tier)
    {
        return Lookup(Category.Narrow == kind ? deepArchivePerGigabyte : glacierPerGigabyte, tier);
    }

    public static float PerThousandRequests(Category kind, int tier)
    {
        return Lookup(Category.Narrow == kind ? deepArchivePerThousand : glacierPerThousand, tier);
    }

    private static float Lookup(float[] prices, int tier)
    {
        return tier >= 0 && tier < prices.Length ? prices[tier] : 0f;
    }
}
