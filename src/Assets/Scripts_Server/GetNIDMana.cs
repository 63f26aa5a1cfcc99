using UnityEngine;

public class GetNIDMana : MonoBehaviour
{
	// TODO(skeleton) issue 10
	public static GetNIDMana inst;
	public bool IsMakedNID() { return false; }
	public string GetNIDStr() { return string.Empty; }
}
