/*
 * Holds one shop row, which initModel reads from columns 1 to 8, skipping column 0. Six columns
 * are parsed as integers while maskRes and currencyAmount stay raw strings, so a row needs nine
 * fields.
 */
using Tables;

namespace Tables
{
    public class ShopModel : BaseModel
    {
        public override void initModel(string[] tabledata)
        {
            int index = 1;
            // A non-integer cell among the parsed ones makes int.Parse throw, leaving the
            // properties after it unset.
            id = int.Parse(tabledata[index++]);
            goodsPage = int.Parse(tabledata[index++]); 
            itemID = int.Parse(tabledata[index++]); 
            maskRes = tabledata[index++]; 
            currencyType = int.Parse(tabledata[index++]); 
            // Kept as text, so this cell is held to no numeric format.
            currencyAmount = tabledata[index++]; 
            buyAmount = int.Parse(tabledata[index++]); 
            maxBuyAmount = int.Parse(tabledata[index++]); 
        }

        public int id
        {
            get;
            private set;
        }

        public int goodsPage
        {
            get;
            private set;
        }

        public int itemID
        {
            get;
            private set;
        }

        public string maskRes
        {
            get;
            private set;
        }

        public int currencyType
        {
            get;
            private set;
        }

        public string currencyAmount
        {
            get;
            private set;
        }

        public int buyAmount
        {
            get;
            private set;
        }

        public int maxBuyAmount
        {
            get;
            private set;
        }

    }
}
