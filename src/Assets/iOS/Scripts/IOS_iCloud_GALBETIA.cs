/*
 * Offers iCloud save and load methods to other code, but both method bodies are empty.
 */
using UnityEngine;

public class IOS_iCloud_GALBETIA : MonoBehaviour {

    public CloudSaveLoadMana cloudSaveLoadMana;

    private string savedata;
    private UnityEngine.Events.UnityAction<string> loadCompFunc;





    //外部から呼ばれる
    public void iCloudSaveStart(string savedata) {
    }
    public void iCloudLoadStart(UnityEngine.Events.UnityAction<string> f) {
    }
}
