/*
 * Holds the editor-set data for one kind of card as a ScriptableObject asset: type, sprite,
 * health, damage, movability and a link to the card asset for its other side.
 */
using UnityEngine;

[System.Serializable]
[UnityEngine.CreateAssetMenu(fileName = "Card", menuName = "ScriptableObjects/Card")]
public class CardInfo : ScriptableObject
{
    [field:SerializeField] public CardType CardType { get; private set; }
    [field:SerializeField] public Sprite Image { get; private set; }
    [field:SerializeField] public int Health { get; private set; }
    [field:SerializeField] public int Damage { get; private set; } = -1;
    [field:SerializeField] public bool IsMovable { get; private set; } = true;
    
    [field:SerializeField] public CardInfo OtherSide { get; private set; }
    
    public bool HasHealth => Health > 0;
    /// <summary>
    /// Damage of -1 is the "none" marker, so a card with zero damage still counts as having damage.
    /// </summary>
    public bool HasDamage => Damage > -1;
}
