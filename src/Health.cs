/*
 * Tracks a card's current and maximum health and raises the OnHealthChange and OnDeath events.
 * IsDeath starts true, so damage is ignored until InitHealth runs.
 */
using UnityEngine;
using UnityEngine.Events;

public class Health : MonoBehaviour
{
    [field: SerializeField] public int CurrHealth { get; private set; }
    public int MaxHealth { get; private set; }
    [field: SerializeField]
    public UnityEvent<int, int> OnHealthChange { get; private set; }
    [field: SerializeField] 
    public UnityEvent OnDeath { get; private set; }

    public bool IsDeath { get; private set; } = true;
    
    public void InitHealth(int amount)
    {
        CurrHealth = amount;
        MaxHealth = amount;
        IsDeath = false;
        OnHealthChange.Invoke(CurrHealth, MaxHealth);
    }

    public void InvokeOnHealthChange()
    {
        OnHealthChange.Invoke(Mathf.Max(CurrHealth, 0), MaxHealth);
    }

    public void DealDamage(int amount)
    {
        if (amount <= 0 || IsDeath)
        {
            return;
        }
        CurrHealth -= amount;
        // Reported health is clamped at zero: 3 health hit for 5 stores -2 but reports 0.
        OnHealthChange.Invoke(Mathf.Max(CurrHealth, 0), MaxHealth);
        // A dead card ignores further hits, so OnDeath fires once.
        if(CurrHealth <= 0)
        {
            IsDeath = true;
            OnDeath.Invoke();
        }
    }

    /// <summary>
    /// Resets to zero and marks the card dead without raising either event.
    /// </summary>
    internal void Clear()
    {
        CurrHealth = 0;
        MaxHealth = 0;
        IsDeath = true;
    }
}
