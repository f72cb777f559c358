/*
 * Holds one upgrade row. initModel skips column 0 and reads columns 1 to 13 in order: four
 * integers, four floats, the upgradeCost string, then four display floats, so a row needs fourteen
 * fields. Each property is set as soon as its cell parses, so a failing cell leaves the later
 * properties at their defaults.
 */
using System.Globalization;
using Tables;

namespace Tables
{
    public class UpgradeModel : BaseModel
    {
        public override void initModel(string[] tabledata)
        {
            int index = 1;
            // Integer cells use int.Parse with the current culture, so a blank cell or a decimal
            // such as 2.5 throws FormatException.
            ID = int.Parse(tabledata[index++]);
            level = int.Parse(tabledata[index++]); 
            type = int.Parse(tabledata[index++]); 
            maxHp = int.Parse(tabledata[index++]); 
            // The float columns are read culture-free: the table writes decimals with a point.
            recoveryInterval = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
            width = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
            speed = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
            length = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
            // upgradeCost is the only column kept as text, at index 9 between the raw floats and
            // the display floats.
            upgradeCost = tabledata[index++]; 
            // The display columns, at indices 10 to 13, follow the same order as the four raw
            // floats.
            recoveryIntervalDisplay = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
            widthDisplay = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
            speedDisplay = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
            lengthDisplay = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
        }

        public int ID
        {
            get;
            private set;
        }

        public int level
        {
            get;
            private set;
        }

        public int type
        {
            get;
            private set;
        }

        public int maxHp
        {
            get;
            private set;
        }

        public float recoveryInterval
        {
            get;
            private set;
        }

        public float width
        {
            get;
            private set;
        }

        public float speed
        {
            get;
            private set;
        }

        public float length
        {
            get;
            private set;
        }

        public string upgradeCost
        {
            get;
            private set;
        }

        public float recoveryIntervalDisplay
        {
            get;
            private set;
        }

        public float widthDisplay
        {
            get;
            private set;
        }

        public float speedDisplay
        {
            get;
            private set;
        }

        public float lengthDisplay
        {
            get;
            private set;
        }

    }
}
