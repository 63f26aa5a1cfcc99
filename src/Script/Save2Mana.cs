/*
 * Debug save on a delay: dddStartFunc arms a 14-second countdown, Update subtracts frame time, and
 * once the countdown drops below zero dddSave writes 0 under the "crystal" key.
 */
using UnityEngine;

public class Save2Mana : MonoBehaviour
{
    public MainParameMana mainParaMana;
    public MyManager myMana;

    bool dddOn;
    float dddTime;
    
    public Save2Mana()
    {
    }

    //デバッグ用、開発用ツールでセーブする、セーブされてるか確認用
    public void dddStartFunc()
    {
        dddOn = true;
        dddTime = 14;
    }

    void dddSave()
    {
        ES2VarIro.Save(0, "crystal");
    }

    void Update()
    {
        if (dddOn)
        {
            dddTime -= Time.deltaTime;
            if (dddTime < 0)
            {
                // The flag is cleared before saving, so each arming produces exactly one save.
                // Calling dddStartFunc while armed restarts the countdown from 14.
                dddOn = false;
                dddTime = 0;
                dddSave();
            }
        }
    }
}
