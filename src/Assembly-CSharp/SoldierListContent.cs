using UnityEngine;

public class SoldierListContent : MonoBehaviour
{
	// TODO(skeleton) issue 8
}
