// The AWS GovCloud account kinds: DefaultHandler (standard endpoints) and FallbackHandler (FIPS endpoints).
using System.Collections.Generic;

internal class DefaultHandler : ConfigItem3
{
    private readonly CompositeKey[] entries = new CompositeKey[]
    {
        new CompositeKey { Version = 4, Label = "AWS GovCloud (US-West)", Key = "us-gov-west-1" },
        new CompositeKey { Version = 4, Label = "AWS GovCloud (US-East)", Key = "us-gov-east-1" }
    };

    public override int Kind => 3;

    public override bool IsComposite => false;

    public override bool IsExclusive => false;

    public override string ElementName => "AWS GovCloud";

    

    public override CompositeKey[] Entries => this.entries;

    public override string WrapTag(string bucket) => "arn:aws-us-gov:s3:::" + bucket;

    public override bool DiffersFrom(string value) => true;

    public override string Lookup(string value) => this.isOptional ? this.JoinFormatted("s3.{0}.amazonaws.com", value) : this.BuildPair("s3.{0}.amazonaws.com", value);

    public override string Encode(string value) => this.BuildPair("s3-website.{0}.amazonaws.com", value);
}

internal sealed class FallbackHandler : DefaultHandler
{
    public override int Kind => 33;

    public override string ElementName => "AWS GovCloud (FIPS)";

    public override string Lookup(string value) => this.isOptional ? this.JoinFormatted("s3-fips.{0}.amazonaws.com", value) : this.BuildPair("s3-fips.{0}.amazonaws.com", value);
}
