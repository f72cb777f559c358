/*
 * Holds one slot item row: initModel skips column 0 and reads columns 1 to 4, parsing itemID and
 * num as integers and keeping picPath and content as strings.
 */
using Tables;

namespace Tables
{
    public class SlotItemModel : BaseModel
    {
        public override void initModel(string[] tabledata)
        {
            int index = 1;
            itemID = int.Parse(tabledata[index++]);
            picPath = tabledata[index++]; 
            // A row with fewer than five fields throws when indexed.
            num = int.Parse(tabledata[index++]); 
            content = tabledata[index++]; 
        }

        public int itemID
        {
            get;
            private set;
        }

        public string picPath
        {
            get;
            private set;
        }

        public int num
        {
            get;
            private set;
        }

        public string content
        {
            get;
            private set;
        }

    }
}
