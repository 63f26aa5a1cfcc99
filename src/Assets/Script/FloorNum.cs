/*
 * Component with four SpriteRenderer fields, serialized for inspector assignment; it has no
 * behaviour.
 */
using UnityEngine;

public class FloorNum : MonoBehaviour
{
    public SpriteRenderer a1;
    public SpriteRenderer a2;
    public SpriteRenderer a3;
    public SpriteRenderer a4;
}
