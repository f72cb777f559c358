namespace Tables
{
    public enum TableFileExceptionType
    {
        HeadLineNull,
        MetaLineNull,
    }
}
