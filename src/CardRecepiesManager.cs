/*
 * Scene singleton that looks up a crafting recipe for a set of cards in the recipes asset. Callers
 * use the static GetCardRecipe, which needs Instance to have been set by Awake first. FindRecipe
 * returns the first recipe whose required cards match exactly by count and order, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardRecepiesManager : MonoBehaviour
{
    public static CardRecepiesManager Instance;
    [SerializeField] private CardRecepies _recipes;

    private void Awake()
    {
        if (Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
    }

    public static CardRecipe GetCardRecipe(List<CardInfo> cards)
    {
        return Instance.FindRecipe(cards);
    }

    public CardRecipe FindRecipe(List<CardInfo> cards)
    {
        // Sorts the caller's list in place by name, so RequiredCards in the asset must be stored
        // in that same name order to match.
        cards.Sort(delegate (CardInfo left, CardInfo right) {
            return left.name.CompareTo(right.name);
        });
        for (int i = 0; i < _recipes.Recipes.Count; i++)
        {
            var requiredCards = _recipes.Recipes[i].RequiredCards;
            if (requiredCards.Count == cards.Count)
            {
                bool correct = true;
                for (int j = 0; j < requiredCards.Count; j++)
                {
                    if (requiredCards[j] != cards[j])
                    {
                        correct = false;
                        break;
                    }
                }
                if (correct)
                {
                    return _recipes.Recipes[i];
                }
            }

        }
        return null;

    }
}
