/*
 * Fetches save data from the server by POST and passes the returned "sdata" string to the caller's
 * callback. loadFunc stores the callback and sends the request with receive as the handler.
 * receive shows load state 6 when the key is missing and state 4 when there is no reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadPHP : MonoBehaviour {
    public CloudSaveLoadMana cloudSaveLoadMana;
    private UnityEngine.Events.UnityAction<string> loadCompFunc;

    public void loadFunc(int lan, double id, int v, UnityEngine.Events.UnityAction<string> f) {
        loadCompFunc = f;

        // The dictionary is shared with SavePHP, so it is cleared first and no earlier fields are
        // sent.
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_SERVER_KEY");
        WWWMana.inst.tempDict.Add("s_gmail", "testuser@mail.example");
        WWWMana.inst.tempDict.Add("s_gid", "1111");
        WWWMana.inst.tempDict.Add("s_id", id + string.Empty);

        WWWMana.inst.POST(receive, TTKURL.url_Load, WWWMana.inst.tempDict, 0);
    }

    public void receive(Dictionary<string, string> dict) {
        if (dict != null) {
            if (dict.ContainsKey("sdata")) {
                loadCompFunc(dict["sdata"]);
            } else {
                cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(6); //失敗
            }
        } else {
            cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(4); //失敗
        }
    }

}
