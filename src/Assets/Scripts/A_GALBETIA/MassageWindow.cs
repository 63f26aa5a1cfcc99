/*
 * Shows a confirmation dialog with a message and a yes label. The second setStart overload also
 * fills and shows the no button. Pressing yes runs the stored callback if there is one, and
 * otherwise closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class MassageWindow : MonoBehaviour
{
    public GameObject noButtonObj;
    public Text noText;
    public Text setumeiText;
    public Text yesText;
    public yesFunc yes;

    public void setStart(string setimeiStr, string yesStr, yesFunc yes)
    {
        setumeiText.text = setimeiStr;
        yesText.text = yesStr;
        this.yes = yes;
        gameObject.SetActive(true);

        noButtonObj.SetActive(false);
    }

    public void setStart(string setimeiStr, string yesStr, string noStr, yesFunc yes)
    {
        setumeiText.text = setimeiStr;
        yesText.text = yesStr;
        noText.text = noStr;
        this.yes = yes;
        gameObject.SetActive(true);

        noButtonObj.SetActive(true);
    }

    /// <summary>
    /// Returns true only when the dialog closed itself. When a callback is set, the callback runs,
    /// the window stays active and the method returns false.
    /// </summary>
    public bool onYesFunc()
    {
        if (yes != null)
        {
            yes();
            return false;
        }

        gameObject.SetActive(false);
        return true;
    }

    public bool onNoFunc()
    {
        gameObject.SetActive(false);
        return true;
    }

    public delegate void yesFunc();
}
