static class StringUtil
{
};
