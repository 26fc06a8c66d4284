using UnityEngine;
using DG.Tweening;

public class SwitchCards : MonoBehaviour
{
    public void SwitchTheCards(GameObject cardObject)
    {
        // Turns edge-on, then back once the first turn has ended.
        transform.DORotate(new Vector3(0f, 90f, 0f), 0.5f, RotateMode.Fast)
            .OnComplete(() => transform.DORotate(Vector3.zero, 0.5f, RotateMode.Fast));
    }
}
