/*
 * Enumerations for account kinds, request signature versions and S3 addressing styles; each
 * includes Unknown = -1, and Sig values equal their version numbers.
 */
namespace cylelin.lib
{
    public enum AccountType
    {
        Default,
        Compatible,
        China,
        GovCloud,
        GovCloudFips = 33,
        Ec2Role = 4,
        AssumeRole = 44,
        GetSessionToken = 45,
        SSO = 46,
        EnvironmentVariables = 5,
        ConfigFile = 6,
        Unknown = -1
    }

    public enum Sig
    {
        V2 = 2,
        V4 = 4,
        Unknown = -1
    }

    public enum S3AddressingModel
    {
        Path,
        VirtualHost,
        Unknown = -1
    }
}
