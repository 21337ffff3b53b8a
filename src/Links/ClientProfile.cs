// ClientProfile: base of the account kinds whose presigned links are always signed with Signature Version 4.
internal abstract class ClientProfile : ConfigItem3
{
}
