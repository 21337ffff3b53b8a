// Constants of S3 paths: the folder separator of keys.
internal static class Constant
{
    public const char S3_FOLDER_SEPARATOR_C = '/';
    public const string S3_FOLDER_SEPARATOR = "/";
}
