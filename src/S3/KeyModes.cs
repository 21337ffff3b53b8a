// How the AWS KMS key of SSE-KMS encryption is given: the AWS managed key, a key chosen from the account's keys, or a key ARN.
using System;
using System.Collections.Generic;

internal sealed class KeyModes : CaseInsensitiveMap<int>
{
    private static readonly Lazy<KeyModes> instance = new Lazy<KeyModes>(() => new KeyModes());

    public static KeyModes Instance => instance.Value;

    private KeyModes()
        : base(new Dictionary<int, string>
        {
            [0] = "AWS managed key (aws/s3)",
            [1] = "Choose from your AWS KMS keys",
            [2] = "Enter AWS KMS key ARN"
        }, 0, "AWS managed key (aws/s3)")
    {
    }
}
