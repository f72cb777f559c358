using System.Collections.Generic;

namespace GS2.Tables
{
    /// <summary>
    /// The unit-config data file's root.
    /// </summary>
    public class UnitConfigTable
    {
        public List<UnitConfigData> units = new List<UnitConfigData>();
    }
}
