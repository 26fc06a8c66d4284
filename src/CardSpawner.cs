/*
 * Scene singleton that instantiates a normal or enemy card prefab at a position with no rotation
 * and assigns its card data before returning it. A second instance destroys its own GameObject in
 * Awake.
 */
using UnityEngine;

public class CardSpawner : MonoBehaviour
{
    public static CardSpawner Instance;
    [SerializeField] private Card _cardPrefab;
    [SerializeField] private EnemyCard _enemyCardPrefab;
    
    private void Awake()
    {
        if (Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
    }

    public Card SpawnCard(CardInfo info, Vector3 pos)
    {
        Card card = Instantiate(_cardPrefab, pos, Quaternion.identity);
        card.SetInfo(info);
        return card;
    }

    public EnemyCard SpawnEnemyCard(MovementCardInfo info, Vector3 pos)
    {
        EnemyCard card = Instantiate(_enemyCardPrefab, pos, Quaternion.identity);
        card.SetInfo(info);
        return card;
    }
}
