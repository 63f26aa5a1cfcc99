/*
 * Exposes four UI icon sprites through a static instance that is set in Awake.
 */
using UnityEngine;

public class IcoGraMana : MonoBehaviour
{
    public static IcoGraMana inst;

    public Sprite icoBikkuri;
    public Sprite icoDougaGetWindow;
    public Sprite icoHoutiCoinWindow;
    public Sprite icoOnInterAdBeforWindow;
    void Awake()
    {
        inst = this;
    }
}
