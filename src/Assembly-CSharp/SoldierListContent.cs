using UnityEngine;
using UnityEngine.UI;

// 兵士リストの1行にだけあるもの（行の大部分は HeroListContent）
public class SoldierListContent : MonoBehaviour
{
	// 次の兵士が出てくるまでのバー
	public Image timeBarImage;
}
