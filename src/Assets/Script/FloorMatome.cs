/*
 * Holds inspector-assignable references to one Transform, one SpriteRenderer and a FloorNum.
 */
using UnityEngine;

public class FloorMatome : MonoBehaviour
{
    public Transform kaidanTF;
    public SpriteRenderer kabeSR;

    public FloorNum floorNum;
}
