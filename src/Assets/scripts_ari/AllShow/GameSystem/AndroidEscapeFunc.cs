using UnityEngine;
using UnityEngine.Events;

public class AndroidEscapeFunc : MonoBehaviour
{
	// TODO(skeleton) issue 5
	public static void AddEscapeFunc(GameObject obj, UnityAction func) { }
	public static void RemoveEscapeFunc(GameObject obj) { }
	public static void SetFuncNull(GameObject obj) { }
	public void UPD() { }
}
