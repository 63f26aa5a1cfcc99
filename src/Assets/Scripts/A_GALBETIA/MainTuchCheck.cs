/*
 * Decides whether a touch should reach the game or the menus by checking that no blocking window,
 * loading screen or registered overlay is active, and tracks whether the pointer is over a skill
 * button. Awake publishes the instance through the static inst field and wires every skill button,
 * so callers query it after that point. Other scripts register overlays with AddNotTouchObj and
 * RemoveNotTouchObj, and IsGameTouch checks that set before its fixed list of windows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MainTuchCheck : MonoBehaviour
{
    public GameObject optionWindow;
    public GameObject uiWallBackObj;
    public GameObject kakinLoadBackObj;
    public KuesutoMana kuestMana;
    /// <summary>
    /// Overlays that block game touches while they are active. Because this is a HashSet,
    /// registering the same object twice keeps a single entry.
    /// </summary>
    private readonly HashSet<GameObject> otherList = new HashSet<GameObject>();

    public static MainTuchCheck inst;

    [SerializeField]
    List<EventTrigger> skillButtonList;

    private bool isEnterSkillButton = false;
    
    public void AddNotTouchObj(GameObject obj)
    {
        otherList.Add(obj);
    }

    public void RemoveNotTouchObj(GameObject obj)
    {
        otherList.Remove(obj);
    }


    private void Awake()
    {
        inst = this;

        // The three entries are created once, and the same instances are added to every skill
        // button. Entering any button sets the flag, and leaving or releasing any button clears
        // it.
        var e1 = new EventTrigger.Entry();
        e1.eventID = EventTriggerType.PointerEnter;
        e1.callback.AddListener((x) => EnterSkillButton());

        var e2 = new EventTrigger.Entry();
        e2.eventID = EventTriggerType.PointerExit;
        e2.callback.AddListener((x) => ExitSkillButton());

        var e3 = new EventTrigger.Entry();
        e3.eventID = EventTriggerType.PointerUp;
        e3.callback.AddListener((x) => ExitSkillButton());

        for(int i = 0 ; i < skillButtonList.Count;i++)
        {
            // Clearing first removes any triggers set up in the Inspector, so only these three
            // handlers remain on each button.
            skillButtonList[i].triggers.Clear();
            skillButtonList[i].triggers.Add(e1);
            skillButtonList[i].triggers.Add(e2);
            skillButtonList[i].triggers.Add(e3);
        }

        isEnterSkillButton = false;
    }

    public bool IsMenuTouch()
    {
        // This reads the MainGame, OverloadWindowMana and LoadBackCanvas singletons rather than
        // the serialized fields that IsGameTouch uses, so those instances must exist before it is
        // called.
        return MainGame.inst.gameStartOn
                     && !MainGame.inst.windowUIMana.optionMana.optionBack.activeInHierarchy
                     && !OverloadWindowMana.inst.IsActiveComPopWindow()
                     && !MainGame.inst.windowUIMana.wallBackObj.activeInHierarchy
                     && !MainGame.inst.kuestMana.kuestuStartMati
                     && !LoadBackCanvas.inst.gameObject.activeInHierarchy;
    }

    public bool IsGameTouch()
    {
        if (otherList.Count != 0)
        {
            foreach (var item in otherList)
                if (item != null && item.activeInHierarchy)
                    return false;
            // This is reached only when every registered object is destroyed or inactive. The
            // whole set is then dropped, so an overlay that is shown again must be registered
            // again to keep blocking.
            otherList.Clear();
        }

        return !OverloadWindowMana.inst.IsActiveComPopWindow()
                      && !optionWindow.activeInHierarchy
                      && !uiWallBackObj.activeInHierarchy
                      && !kuestMana.kuestuStartMati
                      && !kakinLoadBackObj.activeInHierarchy
                      && !AllLoadingScreen.inst.isON;
    }

    public bool IsSkillButtonTouch()
    {
        return isEnterSkillButton;
    }

    private void EnterSkillButton()
    {
        isEnterSkillButton = true;
    }

    private void ExitSkillButton()
    {
        isEnterSkillButton = false;
    }
}
