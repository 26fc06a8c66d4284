/*
 * Tweens this object's scale up to multiplier over time seconds when the pointer enters, and back
 * to normal size when it leaves.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class HoverFuncitonality : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private float multiplier = 1.3f;
    [SerializeField] private float time = 0.5f;

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.DOScale(Vector3.one * multiplier, time);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(Vector3.one, time);
    }
}
