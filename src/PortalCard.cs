/*
 * The portal card, which collects required cards stage by stage. SetInfo loads a stage's
 * requirements and zeroes the collected counts. When a stacked child card is still needed,
 * UpdateRequirements counts it, sends it away through PortalDestroy and refreshes the display.
 * ControlFaze advances the stage once every count equals its target.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortalCard : Card
{
    public static PortalCard Instance;
    private List<RequireItems> _requirements;
    [SerializeField] private List<int> _collectedRequirements;
    private List<Card> addedCards;

    protected override void Awake()
    {
        base.Awake();
        // Set without a duplicate check; enemy cards read it in their Start.
        Instance = this;
        addedCards = new List<Card>();
        // A CardInfo assigned in the scene is applied at once.
        if (_info)
        {
            SetInfo(_info);
        }
    }

    public override void SetInfo(CardInfo info)
    {
        base.SetInfo(info);
        PortalCardInfo portalInfo = info as PortalCardInfo;
        // Non-portal data skips the requirement setup and leaves the previous requirements in
        // place.
        if (!portalInfo)
        {
            return;
        }

        _requirements = portalInfo.RequireItems;

        _collectedRequirements.Clear();
        if (_requirements != null)
        {
            for (int i = 0; i < _requirements.Count; i++)
            {
                _collectedRequirements.Add(0);
            }
        }

        (_vizualizer as PortalVizualizer).UpdateRequiredItems(_requirements, _collectedRequirements);
    }

    public bool IsRequired(CardInfo info)
    {
        // Only the first requirement entry for this item is checked, and a full entry returns
        // false.
        for (int i = 0; i < _requirements.Count; i++)
        {
            if (info == _requirements[i].Item)
            {
                if (_collectedRequirements[i] < _requirements[i].Num)
                {
                    return true;
                }

                return false;
            }
        }

        return false;
    }

    public override void OnPileChange()
    {
        // addedCards keeps the same child from being counted twice across pile changes.
        if (_childCard && IsRequired(_childCard.GetInfo()) && !addedCards.Contains(_childCard))
        {
            UpdateRequirements(_childCard);
        }
    }

    public void UpdateRequirements(Card card)
    {
        for (int i = 0; i < _requirements.Count; i++)
        {
            if (card.GetInfo() ==  _requirements[i].Item)
            {
                if (_collectedRequirements[i] < _requirements[i].Num)
                {
                    addedCards.Add(_childCard);
                    _collectedRequirements[i]++;
                    (_vizualizer as PortalVizualizer).UpdateRequiredItems(this._requirements, this._collectedRequirements);
                    card.PortalDestroy();
                    ControlFaze();
                    return;
                }
            }
        }
    }

    private void ControlFaze()
    {
        for (int i = 0; i < _requirements.Count; i++)
        {
            // Any count below its target ends the check; for example, with targets 3 and 2 and
            // collected counts 3 and 1, nothing happens.
            if (_collectedRequirements[i] != _requirements[i].Num)
            {
                return;
            }
        }
        PortalCardInfo portalInfo = _info as PortalCardInfo;
        TimeManager.Instance.IncreaseStage();
        // Without a next stage the win screen loads; otherwise the portal becomes the next stage.
        if(!portalInfo.NextFaze)
            UIScriptManu.Instance.LoadWin();
        else
            SetInfo(portalInfo.NextFaze);
    }
}
