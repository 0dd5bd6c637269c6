/*
 * Serializable item entry; Zero builds one for an item id and leaves quantity unassigned.
 */
using System;

namespace Garvora.Construct
{
    [Serializable]
    public class UserItemData
    {
        public TssSdtInt itemId;
        public TssSdtInt quantity;

        public static UserItemData Zero(int itemId)
        {
            var u = new UserItemData();
            u.itemId = itemId;
            return u;
        }
    }
}
