/*
 * ScriptableObject asset, created from the editor menu, that holds the list of crafting recipes.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "Recipes", menuName = "ScriptableObjects/Recipes")]
public class CardRecepies : ScriptableObject
{
    [field: SerializeField]
    public List<CardRecipe> Recipes { get; private set; }
}
