/*
 * Runs one-time setup of four components in fixed order, either from Awake or on demand through
 * StaticInit, which looks up the object named InitMana; a static flag blocks repeat runs.
 */
using UnityEngine;

public class InitInstMana : MonoBehaviour
{
    public UnityIAP_Mediator _UnityIAP_Mediator;
    public LoadBackCanvas _LoadBackCanvas;
    public DebugMana _DebugMana;
    public StaticMana _StaticMana;

    static bool isInit = false;

    // Use this for initialization
    void Awake()
    {
        Init();
    }

    public static void StaticInit() {
        if( !isInit ) {
            var init = GameObject.Find("InitMana").GetComponent<InitInstMana>();
            init.Init();
        }
    }

    void Init() {
        if (!isInit) {
            isInit = true;

            _UnityIAP_Mediator.InitInst();
            _LoadBackCanvas.InitInst();
            _DebugMana.InitInst();
            _StaticMana.InitInst();
        }
    }
}
