/*
 * Shows the logo when OnMyTopFloor is called and hides it once more than three seconds have
 * passed; Update only counts time while the logo is shown.
 */
using UnityEngine;

// 実装されている最上階（My.zissouFloor_okFloor）に着いたときのロゴ
public class TopFloorLogo : MonoBehaviour
{
    public GameObject logo;//最初は非表示
    const float hyoujiTime = 3f;
    float time;

    public void OnMyTopFloor()
    {
        time = 0f;
        logo.SetActive(true);
    }

    void Update()
    {
        if (!logo.activeSelf)
        {
            return;
        }
        time += Time.deltaTime;
        if (time > hyoujiTime)
        {
            logo.SetActive(false);
        }
    }
}
