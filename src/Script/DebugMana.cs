/*
 * Holds the debug switches set in the inspector and applies them once when InitInst is called.
 * InitInst publishes the component through the static inst field, logs the version, turns off the
 * default Unity logger unless isDebugLogALL is set, and removes the console server component, the
 * FPS object and the shortcut button object when their switches are off. Other scripts read the
 * switches through DebugMana.inst, so InitInst must run before them.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class DebugMana : MonoBehaviour
{
    /// <summary>
    /// Stays null until InitInst runs.
    /// </summary>
    public static DebugMana inst;

    [Sirenix.OdinInspector.InfoBox("ログ", Sirenix.OdinInspector.InfoMessageType.Info)]

    public bool isDebugLogALL;
    public bool isDebugLogGameInit;
    public bool isDebugLogSave;
    public bool isDebugLogWWW;
    public bool isDebugLogReWWW;
    public bool isDebugLogKAKIN;
    public bool isDebugLogAD;
    public bool isDebugLogUpdOrTime;
    public bool isDebugLogOther;

    [Sirenix.OdinInspector.InfoBox("機能", Sirenix.OdinInspector.InfoMessageType.Info)]

    public bool isDebugKAKIN_SandBox;
    public bool isDebugDisabledCheat;
    public bool isDebugOutPutPlayerData;
    public bool isDebugConsolePro;
    public bool isDebugDisabledSyutugen;
    public bool isDebugFPS;
    public bool isDebugShortcutButton;
    public bool isDebugScreenShotFunc;
    [Sirenix.OdinInspector.InfoBox("他のセーブデータを使うときは必ずONにする", Sirenix.OdinInspector.InfoMessageType.Info)]

    public bool isDebugDisabledNet;

    [SerializeField] GameObject FPSObj;
    [SerializeField] GameObject ShortcutButtonObj;

    public void InitInst()
    {
        //グローバル変数
        inst = this;

        UnityEngine.Debug.Log("<color=#4CE>TDEBUG : OFF</color>");
        UnityEngine.Debug.Log("Ver:" + MainParameMana.currentVar);

        if (isDebugDisabledNet)
        {
            UnityEngine.Debug.Log("<color=#F42>サーバ : OFF</color>");
        }

        // The version lines above are written first so they still appear; from here on every
        // Debug.Log call through the default logger is silenced, in all scripts.
        if (isDebugLogALL == false)
        {
            UnityEngine.Debug.Log("<color=#4CE>--- LogStop ---</color>");
            UnityEngine.Debug.logger.logEnabled = false;
        }

        if (isDebugConsolePro == false)
        {
            UnityEngine.Object.Destroy(this.gameObject.GetComponent<FlyingWormConsole3.ConsoleProRemoteServer>());
        }

        if (isDebugFPS)
        {
            FPSObj.SetActive(true);
        }
        else
        {
            // Destroyed rather than hidden, so the object is gone for the rest of the session.
            Destroy(FPSObj);
        }

        if (isDebugShortcutButton)
        {
            ShortcutButtonObj.SetActive(true);
        }
        else
        {
            Destroy(ShortcutButtonObj);
        }
    }

    /// <summary>
    /// Clears every switch but does not touch FPSObj or ShortcutButtonObj, so it only has an effect
    /// if InitInst runs afterwards.
    /// </summary>
    [Sirenix.OdinInspector.Button("全てOFF")]
    void AllOFF()
    {
        isDebugLogALL = false;
        isDebugLogGameInit = false;
        isDebugLogSave = false;
        isDebugLogWWW = false;
        isDebugLogReWWW = false;
        isDebugLogKAKIN = false;
        isDebugLogAD = false;
        isDebugLogUpdOrTime = false;
        isDebugLogOther = false;

        isDebugKAKIN_SandBox = false;
        isDebugDisabledCheat = false;
        isDebugOutPutPlayerData = false;
        isDebugConsolePro = false;
        isDebugDisabledSyutugen = false;
        isDebugFPS = false;
        isDebugShortcutButton = false;
        isDebugScreenShotFunc = false;

        isDebugDisabledNet = false;
    }

    /// <summary>
    /// Shows the FPS object whatever isDebugFPS says.
    /// </summary>
    public void OnFPS()
    {
        FPSObj.SetActive(true);
    }
}
