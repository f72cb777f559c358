using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Base of the CSV tables: Init parses the file bytes once; skipNumber header rows (after blank,
/// '#' and '//' rows) are not data.
/// </summary>
public abstract class ManagerCsv
{
    protected bool inited;
    protected int skipNumber = 1;

    public abstract void Init(byte[] file, string source_encoding);

    /// <summary>
    /// The file's data rows: blank, '#' and '//' rows dropped, then skipNumber header rows.
    /// </summary>
    protected IEnumerable<string[]> DataRows(byte[] file, string source_encoding)
    {
        using (CsvReader reader = new CsvReader(new MemoryStream(file), Encoding.GetEncoding(source_encoding)))
        {
            foreach (string[] values in reader.RowEnumerator)
            {
                if (string.IsNullOrEmpty(values[0]) || values[0].StartsWith("#") || values[0].StartsWith("//"))
                    continue;

                if (skipNumber > 0)
                {
                    skipNumber--;
                    continue;
                }

                yield return values;
            }
        }
    }
}
