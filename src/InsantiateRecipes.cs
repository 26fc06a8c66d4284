/*
 * Builds one codex recipe row by instantiating recipeItem entries under this transform: one or two
 * ingredient entries and one product entry. Only the x of each entry's anchored position is
 * changed, so the prefab's y is kept.
 */
using TMPro;
using UnityEngine;

public class InsantiateRecipes : MonoBehaviour
{
    [SerializeField] private GameObject recipeItem;
    [SerializeField] private float secondIngredientPositionX;
    [SerializeField] private float productPositionX;

    /// <summary>
    /// A null cardInfo2 selects the one-ingredient layout; cardAmount2 is used only when cardInfo2
    /// is set.
    /// </summary>
    public void SpawnRecipeItem(CardInfo cardInfo, CardInfo cardInfo2, CardInfo productInfo, 
        int cardAmount1, int cardAmount2, int amountOfProducts)
    {
        // With no second ingredient, the lone ingredient is centered between the two ingredient
        // slots, so a secondIngredientPositionX of 125 puts it at 62.5.
        if(cardInfo2 == null)
        {
            GameObject cardItem = Instantiate(recipeItem);
            // worldPositionStays false keeps the prefab's local layout under the row instead of
            // its world placement.
            cardItem.transform.SetParent(transform, false);
            cardItem.GetComponent<InitCard>().InitializeItem(cardInfo.name, cardAmount1, cardInfo.Image);

            var cardItemRect = cardItem.GetComponent<RectTransform>();
            var cardItemPos = cardItemRect.anchoredPosition;
            cardItemPos.x = secondIngredientPositionX / 2;
            cardItemRect.anchoredPosition = cardItemPos;

            GameObject result = Instantiate(recipeItem);
            result.GetComponent<InitCard>().InitializeItem(productInfo.name, amountOfProducts, productInfo.Image);
            result.transform.SetParent(transform, false);

            var resultRect = result.GetComponent<RectTransform>();
            var productPos = resultRect.anchoredPosition;
            productPos.x = productPositionX;
            resultRect.anchoredPosition = productPos;

            // Returns early so the two-ingredient entries below are not also created.
            return;
        }

        GameObject cardItem1 = Instantiate(recipeItem);
        GameObject cardItem2 = Instantiate(recipeItem);
        cardItem1.transform.SetParent(transform, false);
        cardItem2.transform.SetParent(transform, false);
        cardItem1.GetComponent<InitCard>().InitializeItem(cardInfo.name, cardAmount1, cardInfo.Image);
        cardItem2.GetComponent<InitCard>().InitializeItem(cardInfo2.name, cardAmount2, cardInfo2.Image);

        var firstCardRect = cardItem1.GetComponent<RectTransform>();
        var secondCardRect = cardItem2.GetComponent<RectTransform>();
        var firstCardPos = firstCardRect.anchoredPosition;
        // Two ingredients sit at 0 and at secondIngredientPositionX, and in both layouts the
        // product sits at productPositionX.
        firstCardPos.x = 0;
        firstCardRect.anchoredPosition = firstCardPos;
        var secondCardPos = secondCardRect.anchoredPosition;
        secondCardPos.x = secondIngredientPositionX;
        secondCardRect.anchoredPosition = secondCardPos;

        GameObject product = Instantiate(recipeItem);
        product.GetComponent<InitCard>().InitializeItem(productInfo.name, amountOfProducts, productInfo.Image);
        product.transform.SetParent(transform, false);

        var productRect = product.GetComponent<RectTransform>();
        var prodctPos = productRect.anchoredPosition;
        prodctPos.x = productPositionX;
        productRect.anchoredPosition = prodctPos;
    }
}
