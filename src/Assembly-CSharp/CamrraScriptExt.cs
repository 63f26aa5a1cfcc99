/*
 * Recomputes the orthographic view's half-extents at Awake and in every LateUpdate, so they follow
 * zoom and aspect changes; size 5 at aspect 1.6 gives (-8,-5) and (8,5).
 */
using UnityEngine;

// カメラの見えている範囲（カメラ中心からの左下と右上）
public class CamrraScriptExt : MonoBehaviour
{
	public Camera cam;
	public Vector2 cameraMin;
	public Vector2 cameraMax;

	void Awake()
	{
		if (cam == null) cam = GetComponent<Camera>();
		UPD();
	}

	void LateUpdate()
	{
		UPD();
	}

	void UPD()
	{
		if (cam == null) return;
		float h = cam.orthographicSize;
		float w = h * cam.aspect;
		cameraMin = new Vector2(-w, -h);
		cameraMax = new Vector2(w, h);
	}
}
