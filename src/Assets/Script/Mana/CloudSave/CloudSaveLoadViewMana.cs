/*
 * Shows a dimmed backdrop with an animated status text while a cloud backup or restore runs, and
 * turns numeric state codes into log messages and popup dialogs. startState fades in the backdrop
 * and sets textType, which Update reads to cycle dots on the label. backWallEnd hides the backdrop
 * and resets textType to 0, which stops the animation; it is either the popups' close button
 * callback or, after a restore, called directly. loginState, saveState and loadState each branch
 * on a code: 0 starts, 3 succeeds, 4 fails, 44 fails with a connection hint, and loadState also
 * handles 6, 9, 20 and 33. A successful backup or restore records the current time in slot 0 or 1
 * of the array saved under "cslt".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CloudSaveLoadViewMana : MonoBehaviour
{
    public TitlePopWindow titlePopWindow;
    public Image backWall;
    public Text backWallText;

    /// <summary>
    /// 0 means idle with no animation; 1 is backup and 2 is restore, set by startState.
    /// </summary>
    int textType = 0;
    /// <summary>
    /// Seconds gathered since the last text refresh.
    /// </summary>
    float textAnimeTime = 0;
    /// <summary>
    /// Current frame of the dot cycle, always 0 to 3.
    /// </summary>
    float textAnimeNum = 0;
    private void Update()
    {
        if (textType != 0)
        {
            textAnimeTime += Time.deltaTime;
            // A refresh comes once just over 0.3 seconds have passed, so the four-frame cycle
            // repeats about every 1.2 seconds.
            if (textAnimeTime > 0.3f)
            {
                // Resetting to 0 rather than subtracting 0.3 drops the leftover time, so each
                // interval starts fresh.
                textAnimeTime = 0;

                textAnimeNum += 1;
                if (textAnimeNum >= 4)
                {
                    textAnimeNum = 0;
                }

                // The header is rebuilt on each refresh from the label picked by textType plus a
                // three-character suffix, so the text width stays the same across frames.
                string header = string.Empty;
                if (textType == 1)
                {
						header += L.g("バックアップ中"); 
                }
                else
                {
						header += L.g("復元中"); 
                }
                if(textAnimeNum == 0)
                {
                        header += ".  ";
                }
                else if (textAnimeNum == 1)
                {
                        header += ".. ";
                }
                else if (textAnimeNum == 2)
                {
                        header += "...";
                }
                else if (textAnimeNum == 3)
                {
                        // Frame 3 shows blanks, so the dots vanish for one step before the cycle
                        // restarts.
                        header += "   ";
                }
                backWallText.text = header;
            }
        }
    }

    public void startState(int num)//---------------------------------------------------0------------------------------
    {
        backWall.gameObject.SetActive(true);
        // Alpha is forced to 0 before the fade to 0.5 over 0.5 seconds, so each start fades in
        // from transparent even if an earlier run left the backdrop dimmed.
        backWall.setColorA(0);
        backWall.DOFade(0.5f, 0.5f);
        // Any other num leaves textType unchanged, so the backdrop shows but the text is not set
        // here.
        if (num == 0)
        {
            textType = 1;
            backWallText.text = L.g("バックアップ中");
        }
        else if (num == 1)
        {
            textType = 2;
            backWallText.text = L.g("復元中");
        }
    }

    public void loginState(int num, string error = "")//---------------------------------------------------0------------------------------
    {
        // Only code 4 opens a popup; -1, 0 and 3 only log, and other codes do nothing.
        if (num == -1)//エラー
        {
            Debug.Log("loginState:num=-1:" + error);
        }
        else if (num == 0)//Login
        {
            Debug.Log("loginState:ログイン開始");
        }
        else if (num == 3)
        {
            Debug.Log("loginState:ログイン成功");
        }
        else if (num == 4)
        {
            Debug.Log("loginState:ログイン失敗");
            // The close button runs backWallEnd, which hides the backdrop opened by startState.
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            titlePopWindow.setumei("Google Play:" + L.g("サインイン失敗"));
        }
    }

    public void saveState(int num)//---------------------------------------------------0------------------------------
    {
        if (num == -1)//エラー
        {

        }
        else if (num == 0)//Save
        {
            Debug.Log("saveState:Save処理開始");
        }
        else if (num == 3)
        {
            Debug.Log("saveState:Save成功");
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            titlePopWindow.setumei(L.g("バックアップが完了しました。"));

            // last[0] takes the backup time while loadState writes last[1], so both timestamps
            // share one stored array and each write keeps the other slot.
            double[] last = ES2Load.LoadDoubleArray(2, "cslt");
            last[0] = GALBETIATime.getNowTime();
            ES2Load.Save<double>(last, "cslt");
        }
        else if (num == 4)
        {
            Debug.Log("saveState:Save失敗");
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            // On iPhone the message gains an iCloud error line; other platforms get the plain
            // message.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                titlePopWindow.setumei(L.g("バックアップが失敗しました。\niCloud:Error"));
            }
            else
            {
                titlePopWindow.setumei(L.g("バックアップが失敗しました。"));
            }
        }
        else if (num == 44)
        {
            Debug.Log("saveState:Save失敗");
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            titlePopWindow.setumei(L.g("バックアップが失敗しました。") + "\n" + L.g("インターネットに接続して"));
        }
    }

    public void loadState(int num)//---------------------------------------------------0------------------------------
    {
        if (num == -1)//エラー
        {

        }
        else if (num == 0)//Load
        {
            Debug.Log("loadState:Load処理開始");
        }
        else if (num == 3)
        {
            Debug.Log("loadState:Load成功");
            // A successful restore closes the backdrop at once, with no popup.
            backWallEnd();

            double[] last = ES2Load.LoadDoubleArray(2, "cslt");
            last[1] = GALBETIATime.getNowTime();
            ES2Load.Save<double>(last, "cslt");
        }
        else if (num == 33)
        {
            Debug.Log("loadState:Load成功後に復元中止");
            backWallEnd();
        }
        else if (num == 4)
        {
            Debug.Log("loadState:Load失敗");
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                titlePopWindow.setumei(L.g("復元に失敗。\niCloud:Error"));
            }
            else
            {
                titlePopWindow.setumei(L.g("復元に失敗"));
            }
        }
        else if (num == 44)
        {
            Debug.Log("loadState:Load失敗");
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            titlePopWindow.setumei(L.g("復元に失敗") + "\n" + L.g("インターネットに接続して"));
        }
        else if (num == 6)
        {
            Debug.Log("loadState:データなし");
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                titlePopWindow.setumei(L.g("バックアップデータがありません。\niCloud:Error"));
            }
            else
            {
                titlePopWindow.setumei(L.g("バックアップデータがありません。"));
            }
        }
        else if (num == 9)
        {
            Debug.Log("loadState:データが壊れている");
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            titlePopWindow.setumei(L.g("データが壊れています。") + "\n" + L.g("もう一度バックアップしてください。"));
        }
        else if (num == 20)
        {
            // Code 20 opens a popup without logging.
            titlePopWindow.init(true, 400, false);
            titlePopWindow.button(L.g("閉じる"), backWallEnd, true);
            titlePopWindow.setumei(L.g("アプデして"));
        }
    }

    /// <summary>
    /// After this runs, startState must be called again before the backdrop and text animation
    /// return.
    /// </summary>
    void backWallEnd()
    {
        titlePopWindow.closeButonON();
        backWall.gameObject.SetActive(false);
        textType = 0;
    }
}
