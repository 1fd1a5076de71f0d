/*
 * Groups a server id and a user with an array of item infos; the array is stored by reference,
 * without copying.
 */
namespace com.renvonix.pdm
{

    public class PdmShelveInfo
    {
        public PdmShelveInfo(string serverId, string user, PdmItemInfo[] items)
        {
            ServerId = serverId;
            User = user;
            Items = items;
        }
        public string ServerId { get; set; }

        public string User { get; set; }

        public PdmItemInfo[] Items { get; set; }
    }
}
