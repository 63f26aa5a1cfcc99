/*
 * Takes a screenshot and saves it as a PNG at the path from snsFuncC.getImagePath(). optionBackObj
 * is hidden during the capture, and a strip at the top of the screen is cut off. ssFunc starts the
 * coroutine. Waiting for the end of the frame first means the object is already gone from the
 * rendered frame when ReadPixels runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class OptionBackEnable : MonoBehaviour
{
    public SnsFunc snsFuncC;
    public MainGameUI mainGameUIC;
    public void ssFunc()
    {
        StartCoroutine(ssFuncIE());
    }
    IEnumerator ssFuncIE()
    {
        string saveFileName = snsFuncC.getImagePath();
        snsFuncC.optionBackObj.SetActive(false);
        yield return new WaitForEndOfFrame();
        float sw = ((float)Screen.width) / 800f;
        // The strip is 104 plus tMBUIRTposZureY in units of an 800-wide reference, scaled to the
        // real width. For example, a 1600 px wide screen with offset 0 gives a 208 px strip. The
        // rect starts at y=0, so in Unity's bottom-left screen coordinates the strip comes off the
        // top.
        int wight = (int)((104f + mainGameUIC.tMBUIRTposZureY) * sw);
        // スクショを撮る一時停止処理
        Texture2D tex = new Texture2D(Screen.width, Screen.height - wight, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height - wight), 0, 0, false);
        tex.Apply(false);
        //EncodeToPNGでバイナリに変換して保存
        File.WriteAllBytes(saveFileName, tex.EncodeToPNG());
        Destroy(tex);
        snsFuncC.optionBackObj.SetActive(true);
        yield return new WaitForEndOfFrame();
    }

}
