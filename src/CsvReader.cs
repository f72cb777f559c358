using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Reads CSV rows: cells split on commas outside quotes, "" inside quotes is one quote, and a
/// quoted cell may run over several lines. A blank line gives one empty cell.
/// </summary>
public class CsvReader : IDisposable
{
    private StreamReader reader;

    public CsvReader(Stream stream, Encoding encoding)
    {
        reader = new StreamReader(stream, encoding);
    }

    public IEnumerable RowEnumerator
    {
        get
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                List<string> cells = new List<string>();
                StringBuilder cell = new StringBuilder();
                bool quoted = false;
                for (int i = 0; ; i++)
                {
                    if (i == line.Length)
                    {
                        // A quote still open at the end of the line goes on with the next line.
                        string next = quoted ? reader.ReadLine() : null;
                        if (next == null)
                            break;
                        cell.Append('\n');
                        line = next;
                        i = -1;
                        continue;
                    }
                    char c = line[i];
                    if (quoted)
                    {
                        if (c != '"')
                            cell.Append(c);
                        else if (i + 1 < line.Length && line[i + 1] == '"')
                            cell.Append(line[++i]);
                        else
                            quoted = false;
                    }
                    else if (c == '"')
                        quoted = true;
                    else if (c == ',')
                    {
                        cells.Add(cell.ToString());
                        cell.Length = 0;
                    }
                    else
                        cell.Append(c);
                }
                cells.Add(cell.ToString());
                yield return cells.ToArray();
            }
        }
    }

    public void Dispose()
    {
        reader.Dispose();
    }
}
