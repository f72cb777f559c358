using System.Globalization;
using Tables;

namespace Tables
{
    /// <summary>
    /// Row model of the "Item" table: one racket of the merge board and the shop.
    /// </summary>
    public class ItemModel : BaseModel
    {
        public override void initModel(string[] tabledata)
        {
            int index = 1;
            itemID = int.Parse(tabledata[index++]);
            type = int.Parse(tabledata[index++]);
            mergeOrder = int.Parse(tabledata[index++]);
            itemName = tabledata[index++];
            iconPath = tabledata[index++];
            modelPath = tabledata[index++];
            maxHp = int.Parse(tabledata[index++]);
            recoveryInterval = float.Parse(tabledata[index++], CultureInfo.InvariantCulture);
            speed = float.Parse(tabledata[index++], CultureInfo.InvariantCulture);
            width = float.Parse(tabledata[index++], CultureInfo.InvariantCulture);
            length = float.Parse(tabledata[index++], CultureInfo.InvariantCulture);
        }

        public int itemID
        {
            get;
            private set;
        }

        /// <summary>
        /// PlayerEffectType value of the item.
        /// </summary>
        public int type
        {
            get;
            private set;
        }

        /// <summary>
        /// Merge level, from 1.
        /// </summary>
        public int mergeOrder
        {
            get;
            private set;
        }

        public string itemName
        {
            get;
            private set;
        }

        public string iconPath
        {
            get;
            private set;
        }

        public string modelPath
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

        public float speed
        {
            get;
            private set;
        }

        public float width
        {
            get;
            private set;
        }

        public float length
        {
            get;
            private set;
        }
    }
}
