/*
 * Uploads a save data string to the server together with the current version number and an OS
 * string. It fills the shared WWWMana request dictionary and posts it with receive as the handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavePHP : MonoBehaviour {
    public CloudSaveLoadMana cloudSaveLoadMana;
    public void saveFunc(int lan, double id, string data) {
        int v = VerasionMana.currentVarInt;
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_SERVER_KEY");
        WWWMana.inst.tempDict.Add("s_gmail", "testuser@mail.example");
        WWWMana.inst.tempDict.Add("s_gid", "1111");
        WWWMana.inst.tempDict.Add("s_id", id + string.Empty);
        WWWMana.inst.tempDict.Add("s_var", v + string.Empty);
        WWWMana.inst.tempDict.Add("s_os", SystemData.GetOSStr());
        WWWMana.inst.tempDict.Add("s_mdata", data); 
        WWWMana.inst.POST(receive, TTKURL.url_Save, WWWMana.inst.tempDict, 0);
    }

    /// <summary>
    /// Any non-null reply counts as a success, since its contents are not checked.
    /// </summary>
    public void receive(Dictionary<string, string> dict) {
        if (dict != null) {
            cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(3); //成功
        } else {
            cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(4); //失敗
        }
    }
}
