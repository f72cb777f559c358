using Tables;

namespace Tables
{
    public class UpgradeModel : BaseModel
    {
        /// <summary>
        /// Needs fourteen cells; column 0 is ignored and thirteen fields are read in this exact
        /// order.
        /// </summary>
        public override void initModel(string[] tabledata)
        {
            int index = 1;
            ID = int.Parse(tabledata[index++]);
            level = int.Parse(tabledata[index++]); 
            type = int.Parse(tabledata[index++]); 
            maxHp = int.Parse(tabledata[index++]); 
            // The float columns use culture-dependent parsing; decimal points in the table must
            // match the runtime culture.
            recoveryInterval = float.Parse(tabledata[index++]); 
            width = float.Parse(tabledata[index++]); 
            speed = float.Parse(tabledata[index++]); 
            length = float.Parse(tabledata[index++]); 
            // Cost stays raw text; only it among the later columns is not parsed, so the four
            // display floats follow it.
            upgradeCost = tabledata[index++]; 
            // The display columns come after the cost column, not next to their matching runtime
            // values.
            recoveryIntervalDisplay = float.Parse(tabledata[index++]); 
            widthDisplay = float.Parse(tabledata[index++]); 
            speedDisplay = float.Parse(tabledata[index++]); 
            lengthDisplay = float.Parse(tabledata[index++]); 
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
