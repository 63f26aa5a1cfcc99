using UnityEngine;

public class GetMIDMana : MonoBehaviour
{
	// TODO(skeleton) issue 10
	public static GetMIDMana inst;
	public bool IsGet() { return false; }
	public string GetMIDStr() { return string.Empty; }
	public double GetMID(bool b = false) { return 0; }
}
