/*
 * Swaps between an exploration AudioSource and a combat AudioSource on TimeManager's day and night
 * events, using DOTween. The outgoing track fades to 0 and then stops, while the incoming one
 * starts and fades up to maxMusicVolume over crossFadeDuration. The game begins with only
 * exploration audible.
 */
using DG.Tweening;
using UnityEngine;

public class CrossFade : MonoBehaviour
{
    [SerializeField]
    AudioSource explorationTrack;
    [SerializeField]
    AudioSource combatTrack;

    [SerializeField, Range(0,1)]
    private float maxMusicVolume = 0.5f;
    [SerializeField]
    float crossFadeDuration;


    void Start()
    {
        explorationTrack.volume = maxMusicVolume;
        combatTrack.volume = 0;
        TimeManager.Instance.OnNightStart.AddListener(CrossfadeToCombat);
        TimeManager.Instance.OnDayStart.AddListener(CrossfadeToExploration);
    }
    private void CrossfadeToExploration()
    {
        combatTrack.DOFade(0, crossFadeDuration).OnComplete(combatTrack.Stop);

        explorationTrack.Play();
        explorationTrack.DOFade(maxMusicVolume, crossFadeDuration);
    }
    private void CrossfadeToCombat()
    {
        explorationTrack.DOFade(0, crossFadeDuration).OnComplete(explorationTrack.Stop);

        // Play restarts the incoming track before it fades in from its current volume, which is 0
        // after a full fade-out.
        combatTrack.Play();
        combatTrack.DOFade(maxMusicVolume, crossFadeDuration);
    }

    private void OnDestroy()
    {
        TimeManager.Instance.OnNightStart.RemoveListener(CrossfadeToCombat);
        TimeManager.Instance.OnDayStart.RemoveListener(CrossfadeToExploration);

    }

    public void PauseMusic()
    {
        explorationTrack.Pause();
        combatTrack.Pause();
    }

    public void PlayMusic()
    {
        // Both tracks resume, and their current volumes decide which one is heard.
        explorationTrack.Play();
        combatTrack.Play();
    }
}
