/*
 * During this object's Awake, calls awakeInit on two referenced components, the loading screen
 * first.
 */
using UnityEngine;

public class AwakeInitMana : MonoBehaviour
{
    public AllLoadingScreen allLoadingScreen;
    public SelectOneWindow_HousyuKakutokuWindow selectOneWindow_HousyuKakutokuWindow;


    private void Awake()
    {
        allLoadingScreen.awakeInit();
        selectOneWindow_HousyuKakutokuWindow.awakeInit();
    }

}
