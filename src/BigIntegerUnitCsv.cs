using System.Collections.Generic;
using System.Numerics;

/// <summary>
/// Money text over the unit table (rows: ID, Unit, Power of ten). Big2Str writes an amount of a
/// thousand or more with the largest unit that fits and every digit kept ("1234567" is "1.234567M"),
/// so Str2Big(Big2Str(x)) == x; smaller amounts are plain digits.
/// </summary>
public class BigIntegerUnitCsv : ManagerCsv
{
    private static BigIntegerUnitCsv inst;

    public static BigIntegerUnitCsv instance
    {
        get { return inst ?? (inst = new BigIntegerUnitCsv()); }
    }

    public BigIntegerUnitCsv()
    {
        inst = this;
    }

    /// <summary>Units by ascending power.</summary>
    private List<string> unitList = new List<string>();
    private Dictionary<string, int> unitPowers = new Dictionary<string, int>();

    public override void Init(byte[] file, string source_encoding)
    {
        if (inited)
            return;

        foreach (string[] values in DataRows(file, source_encoding))
        {
            unitPowers[values[1]] = int.Parse(values[2]);
            unitList.Add(values[1]);
        }
        unitList.Sort((a, b) => unitPowers[a].CompareTo(unitPowers[b]));
        inited = true;
    }

    /// <summary>
    /// "" or null is 0; digits may carry a fraction and a unit ("1.5K" is 1500).
    /// </summary>
    public BigInteger Str2Big(string str)
    {
        if (string.IsNullOrEmpty(str))
            return BigInteger.Zero;

        int end = str.Length;
        while (end > 0 && char.IsLetter(str[end - 1]))
            end--;
        int power = end < str.Length ? unitPowers[str.Substring(end)] : 0;

        string[] parts = str.Substring(0, end).Split('.');
        BigInteger value = BigInteger.Parse(parts[0]) * BigInteger.Pow(10, power);
        if (parts.Length > 1 && power > 0)
        {
            string fraction = parts[1].PadRight(power, '0').Substring(0, power);
            value += BigInteger.Parse(fraction);
        }
        return value;
    }

    public string Big2Str(BigInteger big)
    {
        for (int i = unitList.Count - 1; i >= 0; i--)
        {
            BigInteger unit = BigInteger.Pow(10, unitPowers[unitList[i]]);
            if (big < unit)
                continue;

            BigInteger rest;
            BigInteger whole = BigInteger.DivRem(big, unit, out rest);
            string text = whole.ToString();
            if (!rest.IsZero)
                text += "." + rest.ToString().PadLeft(unitPowers[unitList[i]], '0').TrimEnd('0');
            return text + unitList[i];
        }
        return big.ToString();
    }
}
