/*
 * Shows a blocking canvas and runs a callback after a DOTween delay; Close hides the canvas and,
 * when asked, cancels that pending callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

// 通信待ちなどで画面を止めるローディング
public class LoadBackCanvas : MonoBehaviour
{
    public static LoadBackCanvas inst;

    private Tween openTween;

    public void InitInst()
    {
        inst = this;
    }

    //表示してtime秒後にfuncを呼ぶ
    public void Open(float time, UnityAction func)
    {
        base.gameObject.SetActive(value: true);
        // Cancels an earlier pending call, so only the latest func runs.
        openTween?.Kill();
        openTween = DOVirtual.DelayedCall(time, () => func());
    }

    //t:まだ呼んでいないfuncも取り消す
    public void Close(bool t)
    {
        if (t && openTween != null)
        {
            openTween.Kill();
        }
        base.gameObject.SetActive(value: false);
    }
}
