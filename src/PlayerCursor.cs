/*
 * Tracks the mouse in world space each frame, clamped to the rectangle between Boundery1 (the low
 * corner) and Boundery2 (the high corner). It also holds at most one card. Card uses it to decide
 * hover, pick-up and dragging.
 */
using UnityEngine;

public class PlayerCursor : MonoBehaviour
{
   public Vector2 CursorPosition;
   public Vector2 RealCursorPosition;
   public Vector2 OffsetCursorPosition;
   private Card HeldCard;

   private Camera MainCamera;

    public Transform Boundery1;
    public Transform Boundery2;

   public bool HoldCard(Card card)
    {
        if (HeldCard)
        {
            Debug.LogError("Card is already held");
            return false;
        }
        HeldCard = card;
        
        Vector2 CardPosition = HeldCard.transform.position;
        // For a card at (2,2) grabbed with the cursor at (1,1), the offset is (1,1), and Card adds
        // it back while dragging.
        OffsetCursorPosition = CardPosition - CursorPosition;

        return true;
    }

    public void ReleaseCard()
    {
        HeldCard = null;
    }

    public bool IsCardHeld()
    {
        return HeldCard != null;
    }

    public bool IsSameCard(Card card)
    {
        return HeldCard && card == HeldCard;
    }


    private void Awake()
    {
        MainCamera = Camera.main;
    }

    private void Update()
    {
        Vector3 worldPosition = MainCamera.ScreenToWorldPoint(Input.mousePosition);
        // The viewport position is left unclamped, in 0-to-1 screen fractions.
        RealCursorPosition = MainCamera.ScreenToViewportPoint(Input.mousePosition);

        // With corners (-5,-3) and (5,3), a mouse at (7,1) clamps to (5,1).
        worldPosition.x = Mathf.Max(Boundery1.position.x, Mathf.Min(Boundery2.position.x, worldPosition.x));
        worldPosition.y = Mathf.Max(Boundery1.position.y, Mathf.Min(Boundery2.position.y, worldPosition.y));

        CursorPosition = worldPosition;
    }
}
