using UnityEngine;

public class LeftTopButtonUIMana : MonoBehaviour
{
	// TODO(skeleton) issue 8
	public void BoxRed_ONOFFCheck() { }
	public void BoxGoldLV1_ONOFFCheck() { }
	public void BoxGoldLV2_ONOFFCheck() { }
	public void BoxGlodLV2Close_FromWindowUIMana() { }
	public void BoxGreen_ON() { }
	public void HoutiKidouBonus_ON() { }
	public void HoutiKidouBonus_OFF() { }
	public void TimeLimitRanking_ON() { }
}
