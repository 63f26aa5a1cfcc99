/*
 * Wraps Google Play saved games for cloud save and load. Each public entry point first asks
 * gp_SineIn_GALBETIA to connect and hands it the step to run once connected. A save keeps the
 * string in savedata, then a coroutine creates a snapshot, and a one-shot handler reports the
 * outcome through saveState. A load lists the available snapshots and opens the first; the
 * permanently subscribed ActionGameSaveLoaded then passes its string to the callback kept in
 * loadCompFunc. Progress and errors reach cloudSaveLoadMana.cloudSaveLoadViewMana as numeric
 * states.
 */
using UnityEngine;
using System.Collections;
using System;

public class GP_SavedGames_GALBETIA : MonoBehaviour {

    public CloudSaveLoadMana cloudSaveLoadMana;
    public GP_SineIn_GALBETIA gp_SineIn_GALBETIA;


    private string savedata;

    void Start() {
        // These two handlers stay subscribed for the component's whole life, unlike the list and
        // save-result handlers, which subscribe per request and remove themselves.
        GooglePlaySavedGamesManager.ActionNewGameSaveRequest += ActionNewGameSaveRequest;
        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
    }

    void OnDestroy() {
        // Unsubscribing here stops the static manager events from calling into a destroyed
        // component.
        GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= ActionNewGameSaveRequest;
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
    }



    #region 外向け

    //外向け
    public void playService_And_Save(string savedata) {
        // Kept in a field because pleyService_Save runs later as the connection callback and reads
        // it; a second call before then replaces the data.
        this.savedata = savedata;
        gp_SineIn_GALBETIA.playServiceConnect_SetCompFunc(pleyService_Save);
    }
    public void playService_And_Load(UnityEngine.Events.UnityAction<string> f) {
        // Read by ActionGameSaveLoaded, which hands it the snapshot string when the load finishes.
        loadCompFunc = f;
        gp_SineIn_GALBETIA.playServiceConnect_SetCompFunc(pleyService_Load);
    }


    


    //テスト用
    public void loadTestShowUI() {
        gp_SineIn_GALBETIA.playServiceConnect_SetCompFunc(ShowSavedGamesUI);
    }



    #endregion 外向け







    private void pleyService_Save() {


        nowState("Save開始");
        cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(0); 
        // Snapshot creation is deferred to a coroutine that waits for the end of the frame first.
        StartCoroutine(MakeScreenshotAndSaveGameData());      
    }

    private void pleyService_Load() { //確定
        nowState("Load開始");
        cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(0); 
        // Subscribed just before the request; the handler removes itself, so each load listens for
        // one listing result.
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
        GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
    }
    void ShowSavedGamesUI() { //テスト用
        int maxNumberOfSavedGamesToShow = 5;
        GooglePlaySavedGamesManager.Instance.ShowSavedGamesUI("See My Saves", maxNumberOfSavedGamesToShow, true, true);
    }
    void ActionAvailableGameSavesLoaded(GooglePlayResult res) {
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
        if (res.IsSucceeded) {
            nowState("保存されたデータの数 seveDataTimes" + GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count);
            if (GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count >= 1) {
                // Only the first entry is used; its title names the snapshot, and the loaded data
                // arrives in ActionGameSaveLoaded.
                GP_SnapshotMeta sm = GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0];
                
                GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(sm.Title);

            } else {
                // State 6 is used for an empty list and 4 for a failed listing; 4 is also what a
                // failed snapshot read reports.
                cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(6); 
                nowState("データがありません");
            } 
        } else { 
            cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(4); 
            nowState("ロードに失敗しました:" + res.Message+":" + res.ToString()); 
        }


    }

    void ActionNewGameSaveRequest() {
        Debug.Log("ShowUIからデータ保存処理開始");
    }

    private UnityEngine.Events.UnityAction<string> loadCompFunc;
    void ActionGameSaveLoaded(GP_SpanshotLoadResult result) { //確定

        Debug.Log("ActionGameSaveLoaded: " + result.Message);

        if (result.IsSucceeded) {
            loadCompFunc(result.Snapshot.stringData);
        } else {
            cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(4); 
        }

    }

    void ActionGameSaveResult(GP_SpanshotLoadResult result) { //保存後
        // Removed on arrival so each save, which subscribes again in
        // MakeScreenshotAndSaveGameData, gets exactly one result callback.
        GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;

        Debug.Log("ActionGameSaveResult: " + result.Message);
        if (result.IsSucceeded) {
            cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(3); //成功
        } else {
            cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(4);
        }
    }







    IEnumerator MakeScreenshotAndSaveGameData() {
        yield return new WaitForEndOfFrame();


        // A 1x1 RGB24 texture is passed as the snapshot image and destroyed right after the call.
        Texture2D ScreenShot = new Texture2D(1, 1, TextureFormat.RGB24, false);
        // The cast applies to the sum before multiplying, so fractions are dropped first: 12.7 +
        // 3.0 gives 15, then 15000.
        long playedTime = (long)(DataVIro81Wrapper.playTime + DataVIro81Wrapper.playTimeSum) * 1000;
        string s1 = "Tower-of-Hero";
        string s2 = "Modified data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");




        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(s1, s2, ScreenShot, savedata, playedTime);

        Destroy(ScreenShot);


    }



    void nowState(string t) {
        Debug.Log("nowState:" + t);
    }


}
