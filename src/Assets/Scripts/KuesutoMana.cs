/*
 * Tracks the guild quests. kuesutoStartHantei adds one to the quest count and copies the target
 * floor when bestFloor is at least 10. OpenStartKuesutoWindow then shows that target, with the
 * localized 歴戦のクエスト line on top from the tenth quest on. While the window is open, kuestuStartMati
 * stays true; the start button or ForceCloseKuestWindow clears it and removes the Android back-key
 * handler. The count and the floor are copied to and from DataVIro7.kuesutoOn on load and save.
 */
using TMPro;
using UnityEngine;

// ギルドのクエスト
// 新しいダンジョンに移動したとき（ギルド帽子のアニメの後）にクエスト開始ウインドウを出す
// ウインドウが開いている間は kuestuStartMati（タッチ・召喚・時間制限を止める）
// kuesutoOn[0]:受けたクエスト数 kuesutoOn[1]:目標の階
public class KuesutoMana : MonoBehaviour
{
    public GameObject kuestStartWindow;//クエスト開始ウインドウ
    public TextMeshProUGUI kuestText;//クエストの内容

    [HideInInspector]
    public bool kuestuStartMati;

    int kuestTimes;
    int kuestFloor;

    public void dataLoad_dataRefactoring()
    {
        kuestTimes = (int)DataVIro7.inst.kuesutoOn[0];
        kuestFloor = (int)DataVIro7.inst.kuesutoOn[1];
    }

    public void saveAllSaveFunc()
    {
        DataVIro7.inst.kuesutoOn[0] = kuestTimes;
        DataVIro7.inst.kuesutoOn[1] = kuestFloor;
    }

    //リセットの最初（階がリセットされる前）に呼ばれる 今のダンジョンで10階以上ならクエストを受ける
    public bool kuesutoStartHantei()
    {
        if (DataVIro81Wrapper.bestFloor < 10)
        {
            return false;
        }
        // Example: with bestFloor 12 and kuestTimes 9, the count becomes 10, so the next window
        // carries the 歴戦 line.
        kuestTimes++;
        kuestFloor = DataVIro81Wrapper.bestFloorOrBestFloorSum;
        return true;
    }

    //歴戦のクエスト（10回目から）
    public bool IsRekisenKuesuto()
    {
        return kuestTimes >= 10;
    }

    public void OpenStartKuesutoWindow()
    {
        kuestuStartMati = true;
        string s = L.gTMP("[0]階に到達せよ！").Replace("[0]", kuestFloor.ToString());
        if (IsRekisenKuesuto())
        {
            s = L.gTMP("歴戦のクエスト") + "\n" + s;
        }
        kuestText.text = s;
        kuestStartWindow.SetActive(true);
        AndroidEscapeFunc.AddEscapeFunc(kuestStartWindow, BUTTON_KuestStart);
    }

    //クエスト開始ボタン
    public void BUTTON_KuestStart()
    {
        AudioMana.ok();
        ForceCloseKuestWindow();
    }

    //他のウインドウを開くときに閉じる
    public void ForceCloseKuestWindow()
    {
        if (!kuestuStartMati)
        {
            return;
        }
        AndroidEscapeFunc.RemoveEscapeFunc(kuestStartWindow);
        kuestStartWindow.SetActive(false);
        kuestuStartMati = false;
    }
}
