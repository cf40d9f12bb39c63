/*
 * Holds a character's item list and shows it across a fixed array of item slots. InitItem stores
 * the list, clears every slot, fills the slots in order and then asks the info table to recompute
 * stats.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


public class CharacterInventory : MonoBehaviour
{
    [SerializeField]
    private CharacterItem[] characterItems;

    [SerializeField]
    private CharacterInfoViewTable infoTable;

    public List<ItemInfo> HoldItems { get; protected set; }

    public void InitItem(List<ItemInfo> infos)
    {
        int targetIndex = 0;
        // The full list is kept even when it has more items than there are slots, so stats still
        // count every item.
        HoldItems = infos;

        foreach (CharacterItem item in characterItems)
        {
            // Every slot is cleared first, so slots left over from a longer earlier list end up
            // empty.
            item.SetInfo(null);
        }

        if(infos == null)
        {
            // A null list returns before the info table refresh, so the displayed stats are not
            // recomputed in that case.
            return;
        }

        foreach (ItemInfo info in infos)
        {
            // Items beyond the slot count are skipped. With 3 slots and 5 items, only the first 3
            // are shown.
            if(characterItems.Length>0 && targetIndex<characterItems.Length)
            {
                characterItems[targetIndex].SetInfo(info);

                ++targetIndex;
            }
        }

        if(infoTable!= null)
        {
            infoTable.RefreshView();
        }
    }
}
