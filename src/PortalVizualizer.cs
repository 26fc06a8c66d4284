/*
 * Shows a portal's requirements in its fixed row of item slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortalVizualizer : CardVizualizer
{
    [SerializeField] private List<RequiredItemVizualizer> _itemVizualizers;

    public void UpdateRequiredItems(List<RequireItems> requireItems, List<int> collected)
    {
        int i = 0;
        if (requireItems != null)
        {
            for (; i < requireItems.Count; i++)
            {
                _itemVizualizers[i].SetData(requireItems[i], collected[i]);
            }
        }

        // Slots past the requirement count are hidden: 2 requirements with 3 slots hide the third
        // slot, and null hides all of them.
        for (; i < _itemVizualizers.Count; i++)
        {
            _itemVizualizers[i].Hide();
        }
    }
}
