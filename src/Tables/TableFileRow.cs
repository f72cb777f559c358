namespace Tables
{
    /// <summary>
    /// One data line of a table file, split into cells (column 0 included).
    /// </summary>
    public class TableFileRow
    {
        /// <summary>Line number among the data rows, from 1.</summary>
        public int RowNumber;
        public string[] Values;
    }
}
