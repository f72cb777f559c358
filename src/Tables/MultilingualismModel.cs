/*
 * Holds one text table row: initModel skips column 0, parses column 1 as id and keeps columns 2
 * and 3 as strings, so a row needs four fields.
 */
using Tables;

namespace Tables
{
    public class MultilingualismModel : BaseModel
    {
        public override void initModel(string[] tabledata)
        {
            int index = 1;
            id = int.Parse(tabledata[index++]);
            chinese = tabledata[index++];
            english = tabledata[index++]; 
        }

        public int id
        {
            get;
            private set;
        }

        public string chinese
        {
            get;
            private set;
        }

        public string english
        {
            get;
            private set;
        }

    }
}
