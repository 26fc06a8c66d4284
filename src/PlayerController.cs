/*
 * Singleton for the PlayerCursor on the same GameObject. Cursor works only after this Awake has
 * run.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;
    private PlayerCursor _cursor;

    public static PlayerCursor Cursor => Instance._cursor;

    private void Awake()
    {
        Instance = this;
        _cursor = GetComponent<PlayerCursor>();
    }
}
