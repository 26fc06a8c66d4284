using UnityEngine;
using DG.Tweening;

public class SwitchCards : MonoBehaviour
{
    public void SwitchTheCards(GameObject cardObject)
    {
        // Both tweens start at once on the same transform, so the second one overrides the first.
        transform.DORotate(new Vector3(0f, 90f, 0f), 0.5f, RotateMode.Fast);
        transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.Fast);
    }
}
