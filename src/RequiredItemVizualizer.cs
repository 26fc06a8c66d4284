/*
 * One requirement slot: shows the item's image, its name and its progress as collected/needed
 * text, and hides itself when unused.
 */
using TMPro;
using UnityEngine;

public class RequiredItemVizualizer : MonoBehaviour
{
    [SerializeField] private TextMeshPro _name;
    [SerializeField] private TextMeshPro _number;
    [SerializeField] private SpriteRenderer _image;
    
    public void SetData(RequireItems requireItems, int collected)
    {
        // Reactivated on each update, since Hide may have turned it off.
        this.gameObject.SetActive(true);
        _image.sprite = requireItems.Item.Image;
        _name.text = requireItems.Item.name;
        _number.text = collected.ToString() + "/" + requireItems.Num.ToString();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
