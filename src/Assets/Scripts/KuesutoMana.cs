using UnityEngine;

public class KuesutoMana : MonoBehaviour
{
	// TODO(skeleton) issue 7
	public bool kuestuStartMati;
	public bool kuesutoStartHantei() { return false; }
	public bool IsRekisenKuesuto() { return false; }
	public void OpenStartKuesutoWindow() { }
	public void ForceCloseKuestWindow() { }
	public void saveAllSaveFunc() { }
	public void dataLoad_dataRefactoring() { }
}
