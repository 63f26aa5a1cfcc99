/*
 * Component holding three UI Image references, serialized for inspector assignment; no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakarabakoBounsButton : MonoBehaviour
{
    public Image back;
    public Image ico;

    public Image bikkuri;
}
