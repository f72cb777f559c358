using System.Globalization;
using Tables;

namespace Tables
{
    public class rateModel : BaseModel
    {
        /// <summary>
        /// Reads columns 1 and 2; column 0 is not used.
        /// </summary>
        public override void initModel(string[] tabledata)
        {
            int index = 1;
            id = int.Parse(tabledata[index++]);
            // The table writes decimals with a point, so they are read the same in every culture.
            rate = float.Parse(tabledata[index++], CultureInfo.InvariantCulture); 
        }

        public int id
        {
            get;
            private set;
        }

        public float rate
        {
            get;
            private set;
        }

    }
}
