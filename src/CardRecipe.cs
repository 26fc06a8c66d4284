/*
 * Serializable recipe entry holding the input cards, the produced cards and the crafting time in
 * seconds, which is -1 unless set in the asset.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CardRecipe
{
    [field: SerializeField]
    public List<CardInfo> RequiredCards { get; private set; }
    [field: SerializeField] 
    public List<CardInfo> ResultCards { get; private set; }
    [field: SerializeField] 
    public float ProcessTime { get; private set; } = -1;
}
