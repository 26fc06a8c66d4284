/*
 * Drags and zooms an orthographic camera from input. A Move press starts a drag unless the pointer
 * is over UI or a card is held, and release ends it. While dragging, Update pans by the cursor
 * delta and clamps the position inside the area between two boundary transforms. Scroll then steps
 * the orthographic size within MinZoom and MaxZoom.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CustomCamera : MonoBehaviour
{
   private GameInputs _inputs;
   public float       MaxZoom;
   public float       MinZoom;
   public Camera      currCamera;
   public bool        IsMoving;
   public Vector2     LastPos;
   public Vector2     BouderyOffset;

   void Awake()
   {
      _inputs = new GameInputs();
      _inputs.Map.Move.performed += _ =>
      {
         StartCoroutine(TryMove());
      };
      _inputs.Map.Move.canceled += _ => { EndMove(); };
   }

   void OnEnable()
   {
      _inputs.Enable();
   }

   void OnDisable()
   {
      _inputs.Disable();
   }

   private void EndMove()
   {
      IsMoving = false;
   }

   private System.Collections.IEnumerator TryMove()
   {
      yield return null;
      // Over UI or with a held card, IsMoving stays false, so this press never pans.
      if (EventSystem.current.IsPointerOverGameObject())
      {
         yield break;
      }

      if (PlayerController.Cursor.IsCardHeld())
      {
         yield break;
      }

      IsMoving  = true;
      LastPos   = PlayerController.Cursor.RealCursorPosition;
   }

   void Update()
   {
      if (IsMoving)
      {
         var mouseMove = LastPos - PlayerController.Cursor.RealCursorPosition;
         LastPos = PlayerController.Cursor.RealCursorPosition;
         // The cursor delta is scaled by twice the orthographic size, so the same cursor move pans
         // farther when zoomed out; z is zeroed to keep the camera's depth.
         var          move = (Vector3)(mouseMove * (currCamera.orthographicSize * 2));
         move.z = 0;
         var   dims = Vector2.zero;
         // These are twice the half extents of the view, so the clamp below keeps a margin of that
         // size inside the boundaries.
         dims.x = 2f * (currCamera.orthographicSize * Screen.width / Screen.height);
         dims.y = 2f * (currCamera.orthographicSize * Screen.height / Screen.width);

         Vector3 finalMove = currCamera.transform.position + move;
         // Example: Boundery1 x -10, Boundery2 x 10, offset 0, dims.x 4 keeps x within -6..6; if
         // the range inverts, Max is applied last, so the lower bound wins.
         finalMove.x = Mathf.Max(PlayerController.Cursor.Boundery1.position.x - BouderyOffset.x + dims.x, Mathf.Min(PlayerController.Cursor.Boundery2.position.x + BouderyOffset.x - dims.x, finalMove.x));
         finalMove.y = Mathf.Max(PlayerController.Cursor.Boundery1.position.y - BouderyOffset.y + dims.y, Mathf.Min(PlayerController.Cursor.Boundery2.position.y + BouderyOffset.y - dims.y, finalMove.y));
         currCamera.transform.position = finalMove;
      }

      // Over UI only zoom is skipped; the pan above has already run this frame.
      if (EventSystem.current.IsPointerOverGameObject())
      {
         return;
      }
      var size  = currCamera.orthographicSize;
      var scroll = _inputs.Map.Zoom.ReadValue<float>();
      // Zoom moves one unit per frame while there is scroll input: negative scroll widens the view
      // and positive narrows it, then the result is clamped.
      if (scroll < 0)
      {
         size++;
      }
      else if (scroll > 0)
      {
         size--;
      }

      size                       = Mathf.Max(MinZoom, Mathf.Min(MaxZoom, size));
      currCamera.orthographicSize = size;
   }
}
