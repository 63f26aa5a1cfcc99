/*
 * Handlers for debug-menu buttons that trigger test actions: a time fetch, opening the video
 * reward window, a network test POST, and toggling the public isHeroMugenSyutugen flag. The
 * time-fetch and video handlers do nothing unless DebugMana.inst.isDebugLogALL is on.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugFuncMana : MonoBehaviour
{
    public DebugFuncMana()
    {
    }

    public bool isHeroMugenSyutugen;

    public void BUTTON_debug_okaneup()
    {
    }

    public void BUTTON_debug_okaneup2()
    {
    }

    public void BUTTON_debug_GetTimeTest()
    {
        if (DebugMana.inst.isDebugLogALL)
        {
            GetTIME.inst.StartFunc(GetTimeTest2);
        }
    }

    public void BUTTON_debug_DougaHousyuGet()
    {
        if (DebugMana.inst.isDebugLogALL)
        {
            // The wrapper value is set first, and only then is the window opened with true.
            DataVIro81Wrapper.dougaGetMati = 1;
            MainGame.inst.windowUIMana.dougaGetWindowStart(true);
        }
    }

    void GetTimeTest2(int mode, double realTime)
    {
        if (mode == 1)
        {
        }
    }

    public void BUTTON_Debug_NetDebugTest()
    {
        // tempDict is a dictionary shared through WWWMana.inst, so it is cleared first to keep
        // entries from an earlier request out of this POST.
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_S_KEY");
        WWWMana.inst.POST(NetDebugTestReceive, TTKURL.url_NetDebugTest, WWWMana.inst.tempDict, 1);
    }

    public void NetDebugTestReceive(Dictionary<string, string> dict)
    {
        // A null dictionary is treated as a connection failure; otherwise the reply contents are
        // dumped with GALBETIALog.dict.
        if (dict != null)
        {
            GALBETIALog.dict(dict);
        }
        else
        {
            Debug.Log("ネット接続エラー");
        }
    }

    public void BUTTON_Debug_HeroMugenSyutugen()
    {
        isHeroMugenSyutugen = !isHeroMugenSyutugen;
    }
}
