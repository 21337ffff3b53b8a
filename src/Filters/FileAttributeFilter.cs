// FileAttributeFilter: a rule condition (kind 2) on the attributes of a local file: has / has not the given attributes.
using System;
using System.IO;

internal sealed class FileAttributeFilter : Condition
{
    private readonly FileAttributes attributes;

    public override int[] SupportedOperators
    {
        get
        {
            return new int[] { 2, 3 };
        }
    }

    public override string Value
    {
        get
        {
            return ((int)this.attributes).ToString();
        }
    }

    public override string DisplayValue
    {
        get
        {
            return this.attributes.ToString();
        }
    }

    public FileAttributeFilter(bool isEnabled, int operatorCode, string value) : base(isEnabled, 2, operatorCode)
    {
        this.attributes = (FileAttributes)Enum.Parse(typeof(FileAttributes), value, true);
    }

    public override bool Matches(string path)
    {
        bool has = (LongPathFile.GetAttributes(path) & this.attributes) == this.attributes;
        switch (this.OperatorCode)
        {
            case 2:
                return has;
            case 3:
                return !has;
            default:
                Logger.LogWarning("Unknown operator of the attribute condition: " + this.OperatorCode.ToString());
                break;
        }

        return true;
    }
}
