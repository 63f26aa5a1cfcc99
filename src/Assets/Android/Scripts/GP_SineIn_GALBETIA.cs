/*
 * Signs the player into Google Play and then runs a callback once, reporting each step to a login
 * view reached through the saved-games component. Start subscribes to the connection events and
 * OnDestroy removes the same handlers. playServiceConnect_SetCompFunc stores the callback, then
 * either finishes at once when already connected or shows login state 0 and starts a connection.
 * OnConnectionResult later either finishes the same way or shows state 4 with the result code.
 */
using UnityEngine;

public class GP_SineIn_GALBETIA : MonoBehaviour {
    private UnityEngine.Events.UnityAction playServiceConnectCompFunc;
    //外から登録、データ登録ごとにハッテ
    public GP_SavedGames_GALBETIA _GP_SavedGames_GALBETIA;


    void Start() {
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;

    }

    void OnDestroy() {
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
    }





    /// <summary>
    /// The callback is stored before the state check so playServiceConnectOK can find it on either
    /// path.
    /// </summary>
    public void playServiceConnect_SetCompFunc(UnityEngine.Events.UnityAction f) {
        playServiceConnectCompFunc = f;
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            nowState("グーグルプレイにサインイン済み"); 
            playServiceConnectOK();
        } else {
            _GP_SavedGames_GALBETIA.cloudSaveLoadMana.cloudSaveLoadViewMana.loginState(0, string.Empty);
            nowState("グーグルプレイにサインイン中です…"); 
            GooglePlayConnection.Instance.Connect();
        }

    }


    void OnPlayerConnected() {
    }

    void OnPlayerDisconnected() {
    }

    void OnConnectionResult(GooglePlayConnectionResult result) {
        if (result.code == GP_ConnectionResultCode.RESULT_SUCCESS) {
            nowState("グーグルプレイにサインインしました");
            playServiceConnectOK();
        } else {
            // On failure the stored callback stays in place, so a later successful result still
            // runs it.
            _GP_SavedGames_GALBETIA.cloudSaveLoadMana.cloudSaveLoadViewMana.loginState(4, result.code.ToString());
            nowState("グーグルプレイにサインインが失敗しました");
        }
    }





    private void playServiceConnectOK() {

        _GP_SavedGames_GALBETIA.cloudSaveLoadMana.cloudSaveLoadViewMana.loginState(3, string.Empty);
        if(playServiceConnectCompFunc != null) playServiceConnectCompFunc();
        // Clearing after the call makes each registered callback run at most once, so a second
        // success result calls nothing.
        playServiceConnectCompFunc = null;
    }






    void nowState(string t) {

    }
}
