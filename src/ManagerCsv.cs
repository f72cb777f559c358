/// <summary>
/// Base of the CSV tables: Init parses the file bytes once; skipNumber header rows (after blank,
/// '#' and '//' rows) are not data.
/// </summary>
public abstract class ManagerCsv
{
    protected bool inited;
    protected int skipNumber = 1;

    public abstract void Init(byte[] file, string source_encoding);
}
