using UnityEngine;
using UnityEngine.Events;

public class LoadBackCanvas : MonoBehaviour
{
	// TODO(skeleton) issue 5
	public static LoadBackCanvas inst;
	public void InitInst() { inst = this; }
	public void Open(float time, UnityAction func) { }
	public void Close(bool t) { }
}
