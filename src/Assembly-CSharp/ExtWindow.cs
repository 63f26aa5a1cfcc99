/*
 * Abstract base for windows whose subclasses implement Open and Close; the helpers call
 * AudioMana.ok, toggle the object, and add or remove Close with AndroidEscapeFunc.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class ExtWindow : MonoBehaviour
{
    protected void WinActiveTrueAndEscape()
    {
        AudioMana.ok();
        gameObject.SetActive(true);
        AndroidEscapeFunc.AddEscapeFunc(gameObject, Close);
    }
    protected void WinActiveFalse()
    {
        AudioMana.ok();
        gameObject.SetActive(false);
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
    }
    public abstract void Open();
    public abstract void Close();
}
