/*
 * Draws a card's name, image, damage, health and background from its CardInfo, and later recolors
 * the health text and scales the card for highlighting.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CardVizualizer : MonoBehaviour
{
    [SerializeField] private TextMeshPro _name;
    [SerializeField] private TextMeshPro _damage;
    [SerializeField] private TextMeshPro _healt;
    [SerializeField] private SpriteRenderer _image;
    [SerializeField] private SpriteRenderer _bg;
    [SerializeField] private GameObject _damageIcon;
    [SerializeField] private GameObject _healthIcon;
    [SerializeField] private List<Sprite> _bgSprites;
    public void InitVisual(CardInfo info)
    {
        // A null or destroyed info leaves the current visuals unchanged.
        if (!info)
        {
            return;
        }

        _name.text = info.name;
        _image.sprite = info.Image;
        _damageIcon.SetActive(info.HasDamage);
        _healthIcon.SetActive(info.HasHealth);
        _damage.text = info.Damage.ToString();
        _healt.text = info.Health.ToString();
        // The enum value is used as a list index, so _bgSprites must follow the CardType order.
        _bg.sprite = _bgSprites[(int)info.CardType];
    }

    public void UpdateHealth(int currHealth, int maxHealth)
    {
        _healt.text = currHealth.ToString();
        // Red marks any health other than the maximum, e.g. 2 of 5; white returns when health is
        // back at full.
        if (currHealth != maxHealth)
        {
            _healt.color = Color.red;
        }
        else
        {
            _healt.color = Color.white;
        }
    }

    public void SetHighlight(bool IsHighlighted)
    {
        if (IsHighlighted)
        {
            transform.localScale = Vector3.one * 1.1f;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }
}
