/*
 * Shows the league and offers two buttons that start a timed ranking run: 10 minutes passes mode 0
 * and 20 minutes passes mode 1 to mana.timeRankingStartPlay.
 */
using UnityEngine;
using UnityEngine.UI;

//時間制限バトル 10分か20分かを選ぶウィンドウ
public class TimeRankingWindow_select : MonoBehaviour
{
    public TimeRankingMana mana;
    public Text leagueText;
    //結果を受け取れる時に出す
    public GameObject leagueUpMark;

    public void Open()
    {
        gameObject.SetActive(true);
        AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_close);
        visiUPD();
    }

    public void visiUPD()
    {
        leagueText.text = mana.getLeaguStr();
        // The mark shows when mana reports a result ready for today's UTC day number.
        leagueUpMark.SetActive(mana.isResOK(TRankTool.getDayID(GALBETIATime.getNowTime())));
    }

    //10分
    public void BUTTON_10min()
    {
        AudioMana.ok();
        // Only the back-key handler is removed here; this script does not deactivate its own
        // object when a run starts.
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        mana.timeRankingStartPlay(0);
    }

    //20分
    public void BUTTON_20min()
    {
        AudioMana.ok();
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        mana.timeRankingStartPlay(1);
    }

    public void BUTTON_close()
    {
        AudioMana.ok();
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        mana.closeSelect();
    }
}
