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
            // float.Parse follows the current culture, so a comma-decimal locale can misread
            // "0.5".
            rate = float.Parse(tabledata[index++]); 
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
