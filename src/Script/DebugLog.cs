/*
 * Static helpers that write Unity console messages, each prefixed with a coloured category tag and
 * gated by its own flag on DebugMana.inst. Every method has [Conditional("TDEBUG")], so in builds
 * without that symbol the calls and their argument expressions are removed entirely.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DebugLog
{
    /// <summary>
    /// Prints with no flag check, so it shows whenever TDEBUG is defined and can be used to confirm
    /// the symbol is set.
    /// </summary>
    [Conditional("TDEBUG")]
    static public void CheckTDEBUG()
    {
        Debug.Log("<color=#F42>TDEBUG: ON</color>");
    }

    [Conditional("TDEBUG")]
    static public void GameInit(string t)
    {
        // Reads DebugMana.inst directly, so that instance must already be assigned before any of
        // these methods is called.
        if (DebugMana.inst.isDebugLogGameInit == false)
        {
            return;
        }

        Debug.Log("<color=#4FF>[ゲーム初期化]</color> " + t);
    }

    [Conditional("TDEBUG")]
    static public void Save(string t)
    {
        if (DebugMana.inst.isDebugLogSave == false)
        {
            return;
        }

        Debug.Log("<color=#484>[保存]</color> " + t);
    }

    [Conditional("TDEBUG")]
    static public void WWW(string t)
    {
        if (DebugMana.inst.isDebugLogWWW == false)
        {
            return;
        }

        Debug.Log("<color=#66F>[WWW]</color> " + t);
    }

    [Conditional("TDEBUG")]
    static public void ReWWW(string t)
    {
        if (DebugMana.inst.isDebugLogReWWW == false)
        {
            return;
        }

        Debug.Log("<color=#49F>[ReWWW]</color> " + t);
    }

    [Conditional("TDEBUG")]
    static public void KAKIN(string t)
    {
        if (DebugMana.inst.isDebugLogKAKIN == false)
        {
            return;
        }

        // When the sandbox purchase flag is on, a reminder is appended to the message itself,
        // before the category tag is added.
        if (DebugMana.inst.isDebugKAKIN_SandBox)
        {
            t += " <color=#E44>サンドボックス購入(※端末がサンドボックスか確認する※)</color>";
        }

        Debug.Log("<color=#4E4>[課金]</color> " + t);
    }

    [Conditional("TDEBUG")]
    static public void AD(string t)
    {
        if (DebugMana.inst.isDebugLogAD == false)
        {
            return;
        }

        Debug.Log("<color=#E94>[広告]</color> " + t);
    }

    [Conditional("TDEBUG")]
    static public void UpdOrTime(string t)
    {
        if (DebugMana.inst.isDebugLogUpdOrTime == false)
        {
            return;
        }

        Debug.Log("<color=#EE4>[アップデートor時間取得]</color> " + t);
    }

    [Conditional("TDEBUG")]
    static public void Other(string t)
    {
        if (DebugMana.inst.isDebugLogOther == false)
        {
            return;
        }

        Debug.Log("<color=#D6D>[その他]</color> " + t);
    }

    [Conditional("TDEBUG")]
    static public void ScreenLog(string t)
    {
        // ScreenLog and Warning have no flag of their own and reuse isDebugLogOther; ScreenLog
        // writes the text without any tag.
        if (DebugMana.inst.isDebugLogOther == false)
        {
            return;
        }

        Debug.Log(t);
    }

    [Conditional("TDEBUG")]
    static public void Warning(string t)
    {
        if (DebugMana.inst.isDebugLogOther == false)
        {
            return;
        }

        Debug.Log("<color=#FF0>[警告]</color> " + t);
    }
}
