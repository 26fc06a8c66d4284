/*
 * Card asset for a portal, listing the required items as card assets with counts, plus the card
 * asset it names as its next phase.
 */
using System.Collections.Generic;

[System.Serializable]
[UnityEngine.CreateAssetMenu(fileName = "PortalCard", menuName = "ScriptableObjects/PortalCard")]
public class PortalCardInfo : CardInfo
{
    [field:UnityEngine.SerializeField] public List<RequireItems> RequireItems { get; private set; }
    [field:UnityEngine.SerializeField] public CardInfo NextFaze { get; private set; }
}

[System.Serializable]
public class RequireItems
{
    [field:UnityEngine.SerializeField] public CardInfo Item { get; private set; }
    [field:UnityEngine.SerializeField] public int Num { get; private set; }
}
