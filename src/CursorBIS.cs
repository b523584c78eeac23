/*
 * Swaps the mouse cursor for a software-rendered texture, with _hotSpot as the click point.
 */
using UnityEngine;

public class CursorBIS : MonoBehaviour
{
    public Texture2D _cursor;
    public Vector2 _hotSpot;
    void Start()
    {
        
        Cursor.SetCursor(_cursor, _hotSpot, CursorMode.ForceSoftware);
    }
}
