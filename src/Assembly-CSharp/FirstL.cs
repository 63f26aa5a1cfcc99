/*
 * Fills Text components once at startup with L.g lookups of their keys, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstL : MonoBehaviour
{
    public Text text;
    public string l = string.Empty;
    public Text[] texts;
    public string[] ls;
    void Start()
    {
        if (ls != null)
        {
            // The bound comes from texts, so ls must have at least as many entries.
            int max = texts.Length;
            for (int n=0;n<max;n++)
            {
                texts[n].text = L.g(ls[n]);
            }
        }
        if (l != string.Empty)
        {
            text.text = L.g(l);
        }
        enabled = false;
    }
}
