/*
 * Shows a timed battle's result and pays its crystals once, when the window opens. The league
 * index comes from the league text, and the amount from getHousyuCrystal. awakeInit must run
 * before any code reads inst.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//時間制限バトルの結果と報酬の受け取り
public class SelectOneWindow_HousyuKakutokuWindow : MonoBehaviour
{
    public static SelectOneWindow_HousyuKakutokuWindow inst;

    public Text timeText;
    public Text floorText;
    public Text zyuniText;
    public Text leagueText;
    public Text housyuText;

    public void awakeInit()
    {
        inst = this;
    }

    //報酬のクリスタル リーグが上ほど、上位ほど多い
    public static int getHousyuCrystal(int league, int zyuni)
    {
        // The top 10% get 10, the top 30% get 5, below 70% get 3, and all others get 1, times the
        // league index plus 1; 25% in league 2 pays 15.
        int housyu = 1;
        if (zyuni <= 10) housyu = 10;
        else if (zyuni <= 30) housyu = 5;
        else if (zyuni < 70) housyu = 3;
        return housyu * (league + 1);
    }

    //league : "D → C" のように参加したリーグから始まる
    public void openTimeRankingRes(string time, int floor, int zyuni, string league)
    {
        TimeRankingMana mana = MainGame.inst.mainParaMana.timeRankingMana;
        // Only the first character is matched; if it is not in leagueStr, the index is -1 and the
        // reward is 0.
        int cry = getHousyuCrystal(Array.IndexOf(mana.leagueStr, league.Substring(0, 1)), zyuni);

        timeText.text = time;
        floorText.text = L.g("最上階") + " : " + floor;
        zyuniText.text = L.g("順位") + " : " + L.g("上位[0]%").Replace("[0]", zyuni + string.Empty);
        leagueText.text = L.g("[0]リーグ").Replace("[0]", league);
        housyuText.text = L.g("報酬") + " : " + L.g("クリスタル") + " x " + cry;

        //結果はもうセーブしたので、報酬もここで渡す
        MainGame.inst.mainParaMana.addCrP(cry);

        gameObject.SetActive(true);
        AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_close);
    }

    public void BUTTON_close()
    {
        AudioMana.ok();
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        gameObject.SetActive(false);
    }
}
