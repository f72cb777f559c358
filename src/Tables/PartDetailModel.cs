/*
 * Holds one part detail row, which initModel fills from columns 1 to 5 without reading column 0;
 * only partTypeID is parsed, and the other four stay strings.
 */
using Tables;

namespace Tables
{
    public class PartDetailModel : BaseModel
    {
        public override void initModel(string[] tabledata)
        {
            int index = 1;
            // int.Parse throws on a non-numeric cell, and a row with fewer than six fields throws
            // when indexed.
            partTypeID = int.Parse(tabledata[index++]);
            itemName = tabledata[index++];
            describe = tabledata[index++]; 
            iconPath = tabledata[index++]; 
            signPath = tabledata[index++]; 
        }

        public int partTypeID
        {
            get;
            private set;
        }

        public string itemName
        {
            get;
            private set;
        }

        public string describe
        {
            get;
            private set;
        }

        public string iconPath
        {
            get;
            private set;
        }

        public string signPath
        {
            get;
            private set;
        }

    }
}
