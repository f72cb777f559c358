namespace Tables
{
    /// <summary>
    /// Load-error handler of a table file.
    /// </summary>
    public delegate void TableFileExceptionDelegate(TableFileExceptionType type);
}
