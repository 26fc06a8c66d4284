/*
 * Fills the codex scroll list with one row per recipe in the asset. Start sizes this
 * RectTransform's height to fit all rows, then PopulateListView instantiates a panel per recipe,
 * groups its required cards into runs of the same CardInfo, and passes up to two ingredients with
 * their counts to that panel's InsantiateRecipes.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopulateList : MonoBehaviour
{
    [SerializeField] private CardRecepies cardRecepies;
    private float panelOffset = 150;
    private CardInfo currentCardType;
    private int currentAmount = 0;

    [SerializeField] private GameObject recipeItem;
    [SerializeField] private GameObject panelItem;
    [SerializeField] private float productPositionX = 320;
    [SerializeField] private float secondIngredientPositionX = 125;
    private int panelIndex;

    private void Start()
    {
        var rectTransform = GetComponent<RectTransform>();
        // The height is (recipes + 1) * 160, so 4 recipes give 800.
        var yPosition = (cardRecepies.Recipes.Count + 1) * Mathf.Abs(panelOffset + 10);

        var newSizeDelta = rectTransform.sizeDelta;
        newSizeDelta.y = yPosition;
        rectTransform.sizeDelta = newSizeDelta;
        PopulateListView();
    }

    public void PopulateListView()
    {
        foreach (var recipe in cardRecepies.Recipes)
        {
            // Per-recipe state is kept in shared fields, so it is reset before each row.
            cardInfo1 = null;
            cardInfo2 = null;
            currentCardType = null;
            currentAmount = 0;

            panel = Instantiate(panelItem);
            panel.transform.SetParent(transform);
            panel.transform.localScale = Vector3.one;

            for (int i = 0; i < recipe.RequiredCards.Count(); i++)
            {
                CardInfo card = recipe.RequiredCards[i];
                if (currentCardType == null || card != currentCardType)
                {
                    if (currentCardType != null)
                    {
                        // When the type changes, the first run is closed: for A, A, B it stores A
                        // with a count of 2, then counts B from zero.
                        if (cardInfo1 == null)
                        {
                            cardInfo1 = currentCardType;
                            cardAmount1 = currentAmount;
                            currentAmount = 0;
                            cardInfo2 = card;
                        }
                    }
                    currentCardType = card;
                    currentAmount += 1;
                }
                else
                {
                    currentAmount += 1;
                }
            }

            // If only one type was seen, the whole run becomes the first ingredient and cardInfo2
            // stays null.
            if(cardInfo1 == null)
            {
                cardInfo1 = currentCardType;
                cardAmount1 = currentAmount;
            }

            // currentAmount holds the count of every card after the first run; ResultCards[0] is
            // shown with the number of results as its count.
            panel.GetComponent<InsantiateRecipes>().SpawnRecipeItem(cardInfo1, cardInfo2, recipe.ResultCards[0], cardAmount1,
                currentAmount, recipe.ResultCards.Count());
        }
        
    }

    CardInfo cardInfo1;
    CardInfo cardInfo2;
    int cardAmount1;
    int cardAmount2;

    GameObject panel;
}
