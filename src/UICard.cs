/*
 * Card that runs a timed progress bar while a Player-type card is stacked on it, and raises
 * OnProgressEnd when progressTime passes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICard : Card
{
    public UnityEvent OnProgressEnd;
    public Slider slider;
    private float currTime = 0;
    public float progressTime;
    private bool InProgress = false;

    protected override void Awake()
    {
        base.Awake();
        slider.gameObject.SetActive(false);
    }

    public override void OnPileChange()
    {
        // currTime is not reset here, so another pile change with a Player child keeps the elapsed
        // time.
        if (_childCard && _childCard.GetInfo().CardType == CardType.Player)
        {
            slider.value = 0;
            slider.gameObject.SetActive(true);
            InProgress = true;
        }
        else
        {
            currTime = 0;
            slider.value = 0;
            slider.gameObject.SetActive(false);
            InProgress = false;
            currTime = 0;
        }
    }

    void Update()
    {
        if (InProgress)
        {
            currTime += Time.deltaTime;
            slider.value = currTime / progressTime;
            // Completion resets and hides the bar; the bar does not restart until the next pile
            // change with a Player child.
            if (currTime >= progressTime)
            {
                currTime = 0;
                slider.value = 0;
                slider.gameObject.SetActive(false);
                InProgress = false;
                currTime = 0;
                OnProgressEnd.Invoke();
            }
        }

    }
}
