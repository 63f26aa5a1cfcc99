/*
 * Sets TextMeshPro texts once at startup through L.getStr_FirstL_TMP, then destroys the component
 * so it does no further work.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

public class FirstL_TMP : MonoBehaviour
{
    /// <summary>
    /// Each entry pairs a lookup key and mode with the TextMeshProUGUI that receives the result.
    /// </summary>
    [Serializable]
    class TMPc
    {
        [SerializeField]
        internal string key;
        [SerializeField]
        internal TextMeshProUGUI tmp;
        [SerializeField]
        internal int mode;
    }
    [SerializeField]
    TMPc[] textsTMP;
   
    void Start()
    {
        if (textsTMP.Length > 0)
        {
            for(int i=0;i< textsTMP.Length; i++)
            {
                TMPc it = textsTMP[i];
                it.tmp.text =L.getStr_FirstL_TMP(it.key, it.mode);
            }
        }
        Destroy(this);
        enabled = false;
    }
}
