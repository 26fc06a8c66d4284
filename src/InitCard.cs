/*
 * UI entry used in the codex recipe list; InitializeItem fills its name text, its count text and
 * its image sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InitCard : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI name;
    [SerializeField] private TextMeshProUGUI amount;
    [SerializeField] private Image image;

    public void InitializeItem(string name, int amount, Sprite image)
    {
        var pivot = GetComponent<RectTransform>().pivot;
        pivot.x = -0.2f;
        this.name.text = name;
        this.amount.text = amount.ToString();
        this.image.sprite = image;
    }
}
