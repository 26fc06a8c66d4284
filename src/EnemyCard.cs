/*
 * Enemy card that moves toward the portal, fights a card stacked on it, and attacks the portal on
 * contact. Stacking a card starts the Fighting coroutine: the child is disabled and movement stops
 * until FightLength seconds pass. Then both cards deal damage to each other and movement resumes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EnemyCard : Card
{
    private PeriodicMovement _periodicMovement;
    private float FightLength = 3;
    public CardInfo SpawnOnDeath;
    public Slider slider;
    private float currTime = 0;
    private bool IsFighting = false;

    protected override void Start()
    {
        _periodicMovement = GetComponent<PeriodicMovement>();
        // Requires PortalCard.Instance to be set and a PeriodicMovement on this object before
        // Start runs.
        _periodicMovement.Target = PortalCard.Instance.transform;
        base.Start();
    }

    public override void OnPileChange()
    {
        if (!_childCard)
        {
            return;
        }

        // An ongoing fight ignores further pile changes, so only one Fighting coroutine runs at a
        // time.
        if (IsFighting)
        {
            return;
        }

        currTime = 0;
        _childCard.Disable(true);
        IsFighting = true;
        _periodicMovement.StopMoving();
        StartCoroutine(Fighting());
    }

    IEnumerator Fighting()
    {
        slider.value = 0;
        slider.gameObject.SetActive(true);
        while (IsFighting)
        {
            yield return null;
            currTime += Time.deltaTime;
            slider.value = currTime / FightLength;
            if (currTime >= FightLength)
            {
                IsFighting = false;
                // Each card takes the Damage value from the other card's info, read before either
                // hit is applied.
                int damage = _info.Damage;
                Card childCard = _childCard;
                _health.DealDamage(childCard.GetInfo().Damage);
                childCard._health.DealDamage(damage);
                if (childCard)
                {
                    childCard.SetAsParent();
                    childCard.Disable(false);
                }
            }
        }

        slider.value = 1;
        slider.gameObject.SetActive(false);
        _periodicMovement.StartMoving();
    }

    public override void SetInfo(CardInfo info)
    {
        base.SetInfo(info);
        Vector3 pos = transform.position;
        // Moved to z = -99 and given a dynamic Rigidbody2D so physics can move it and report
        // collisions.
        pos.z = -99;
        transform.position = pos;
        _rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
    }

    protected override void OnDeath()
    {
        CardSpawner.Instance.SpawnCard(SpawnOnDeath, transform.position);
        AudioManager.ActiveInstance.Play((_info as MovementCardInfo).deathSound);
        base.OnDeath();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        PortalCard card = other.gameObject.GetComponent<PortalCard>();
        if (card)
        {
            // Reaching the portal costs the portal this enemy's damage and removes the enemy
            // through Destroy, without calling OnDeath, so nothing is spawned.
            card._health.DealDamage(_info.Damage);
            Destroy(this.gameObject);
        }
    }
}
