namespace Tables
{
    /// <summary>
    /// One data line of a table file, split into cells (column 0 included).
    /// </summary>
    public class TableFileRow
    {
        public string[] Values;
    }
}
