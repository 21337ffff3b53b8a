// AWSBilling: the keys of the S3 price tables of a Region (storage classes and the retrieval operations priced per class).
namespace cylelin.lib
{
    public static class AWSBilling
    {
        /// <summary>The priced retrieval operations (restore tiers).</summary>
        public enum Operation
        {
            Expedited,
            Standard,
            Bulk
        }

        public static class AWSs3
        {
            /// <summary>The S3 storage classes with retrieval prices.</summary>
            public enum Storage
            {
                Glacier,
                DeepArchive,
                GlacierInstantRetrieval
            }
        }
    }
}
