/*
 * Runs one crafting job for a pile of cards. SetCrafting looks up a recipe for the pile, and
 * Update advances a timer and a progress slider until the recipe's ProcessTime passes. It then
 * spawns the result cards, destroys the input cards and tells the first input card that its pile
 * changed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Crafting : MonoBehaviour
{
    [SerializeField] private Slider _slider;
    public bool IsRunning { get; private set; }
    public CardRecipe CurrRecipe { get; private set; }
    private List<Card> _currCard;
    private float _currTime;

    private void Awake()
    {
        _slider.gameObject.SetActive(false);
    }

    public void SetCrafting(List<Card> cards)
    {
        if (cards == null)
        {
            StopCrafting();
            return;
        }

        var info = new List<CardInfo>();
        cards.ForEach(c => info.Add(c.GetInfo()));
        _currCard = cards;
        CardRecipe recipe = CardRecepiesManager.GetCardRecipe(info);
        if (recipe == null)
        {
            StopCrafting();
            return;
        }

        // Finding the same recipe again keeps the timer running instead of restarting it.
        if (recipe == CurrRecipe)
        {
            return;
        }

        _currTime = 0;
        CurrRecipe = recipe;
        _slider.value = 0;
        _slider.gameObject.SetActive(true);
        AudioManager.ActiveInstance.Play("Production");
        IsRunning = true;
    }

    public void StopCrafting()
    {
        IsRunning = false;
        _slider.value = 0;
        _slider.gameObject.SetActive(false);
        CurrRecipe = null;
    }

    void Update()
    {
        if (IsRunning)
        {
            _currTime += Time.deltaTime;
            // The slider shows the elapsed fraction, e.g. 2.5 s into a 5 s recipe gives 0.5.
            _slider.value = _currTime / CurrRecipe.ProcessTime;
            if (_currTime >= CurrRecipe.ProcessTime)
            {
                // Kept before the inputs are destroyed so it can still be notified afterwards; the
                // Unity null check skips it if it is gone.
                Card card = _currCard[0];
                IsRunning = false;
                _currTime = 0;

                for (int i = 0; i < CurrRecipe.ResultCards.Count; i++)
                {
                    // Result i is placed i units to the left of this object.
                    CardSpawner.Instance.SpawnCard(CurrRecipe.ResultCards[i], transform.position + Vector3.left * i);
                }

                _currCard.ForEach(c => c.DestroyCard());
                AudioManager.ActiveInstance.Play("ProductFinished");
                _slider.gameObject.SetActive(false);
                CurrRecipe = null;
                if(card) card.OnPileChange();
            }
        }
    }
}
