/*
 * Window with the player's league, today's top floor and percentile, the expected reward and the
 * best result. openWindow shows it and refreshes the league and best result through visiUPD.
 * rankUpdate_fast fills placeholders while the score is being sent, and rankUpdate_fromNet
 * replaces them once the rank is known.
 */
using UnityEngine;
using UnityEngine.UI;

//時間制限バトルの報酬と今日の順位のウィンドウ
public class TimeRankingWindow_housyu : MonoBehaviour
{
    public TimeRankingMana mana;
    public Text leagueText;
    public Text floorText;
    public Text zyuniText;
    public Text housyuText;
    public Text bestText;
    //結果を受け取れる時に出す
    public GameObject leagueUpMark;

    public void openWindow()
    {
        gameObject.SetActive(true);
        AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_close);
        visiUPD();
    }

    //送信中、順位はまだわからない　floor:-1は階もわからない
    public void rankUpdate_fast(int floor)
    {
        // Any floor of 0 or below shows a dash.
        floorText.text = L.g("最上階") + " : " + (floor > 0 ? floor + string.Empty : "-");
        zyuniText.text = L.g("順位") + " : ...";
        housyuText.text = string.Empty;
    }

    public void rankUpdate_fromNet(int floor, int zyuni)
    {
        floorText.text = L.g("最上階") + " : " + floor;
        zyuniText.text = L.g("順位") + " : " + L.g("上位[0]%").Replace("[0]", zyuni + string.Empty);
        // Uses the same getHousyuCrystal table as the result window, with mana.myLeague as the
        // league index.
        housyuText.text = L.g("報酬") + " : " + L.g("クリスタル") + " x " + SelectOneWindow_HousyuKakutokuWindow.getHousyuCrystal(mana.myLeague, zyuni);
    }

    public void visiUPD()
    {
        leagueText.text = mana.getLeaguStr();
        // The best line appears only when a best floor above 0 exists.
        bestText.text = mana.best10Floor > 0 ? L.g("ベスト") + " : " + mana.best10Floor + " (" + L.g("上位[0]%").Replace("[0]", mana.best10Rank + string.Empty) + ")" : string.Empty;
        // The mark follows whether mana reports a result ready for the current UTC day number.
        leagueUpMark.SetActive(mana.isResOK(TRankTool.getDayID(GALBETIATime.getNowTime())));
    }

    public void BUTTON_close()
    {
        AudioMana.ok();
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        gameObject.SetActive(false);
    }
}
