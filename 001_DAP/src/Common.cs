using System;
using System.Collections.Generic;

namespace NL.CMData
{
    /// <summary>
    /// A treasure box of the box table: its thaw time in seconds and the items it holds
    /// ("id=count;" — each drawn with 1 to count of it).
    /// </summary>
    public class NITreasureBox : IFRoot
    {
        public string id;
        public string name;
        public string icon;
        public string animFrames;
        public string openTime;
        public string rewardItem;
        public string description;
    }

    public static class Common
    {
        /// <summary>
        /// Now, in whole seconds since 1970 (UTC).
        /// </summary>
        public static int GetNowTime()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Draws a box's items: each item of its list with a random count from 1 to the listed
        /// count.
        /// </summary>
        public static BDItem[] RandomSomeItem(NITreasureBox _box)
        {
            List<BDItem> items = new List<BDItem>();
            if (_box == null)
                return items.ToArray();
            foreach (BDItem item in BDItemGroup.CreateFromStr(_box.rewardItem, ';').AsArry)
            {
                if (item.count > 0)
                    items.Add(new BDItem(item.itemid, UnityEngine.Random.Range(1, item.count + 1)));
            }
            return items.ToArray();
        }
    }
}
