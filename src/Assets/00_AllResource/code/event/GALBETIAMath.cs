/*
 * Static numeric helpers: angles between points, squared and x-weighted squared distances,
 * absolute difference, and Bezier curves of degree 2 to 5 written out in Bernstein form.
 */
using UnityEngine;

public class GALBETIAMath {
	//角度計算
	public static float getAim(float x1,float y1,float x2,float y2){
		float vx= x2-x1;
		float vy= y2-y1;
		return Mathf.Atan2(vy,vx);
	}
	public static float getAim(Vector2 p1,Vector2 p2){
		float vx= p2.x-p1.x;
		float vy= p2.y-p1.y;
		return Mathf.Atan2(vy,vx);
	}
	//角度計算
	public static float getAim(float tx,float ty,Vector2 p2){
		float vx= p2.x-tx;
		float vy= p2.y-ty;
		return Mathf.Atan2(vy,vx);
	}

    /// <summary>
    /// Squared distance avoids a square root, so callers comparing it must use a squared radius;
    /// (0,0) to (3,4) gives 25.
    /// </summary>
    public static float getLen2(Vector2 p1, Vector2 p2) {
        float vx = p2.x - p1.x;
        float vy = p2.y - p1.y;
        return (vx*vx+vy*vy);
    }
    /// <summary>
    /// The x term is weighted by 1.5, so equal results trace an ellipse: (2,0) gives 6 while (0,2)
    /// gives 4.
    /// </summary>
    public static float getLen2_daen(Vector2 p1, Vector2 p2) {
        float vx = p2.x - p1.x;
        float vy = p2.y - p1.y;
        return (vx*vx*1.5f + vy*vy);
    }
		
    /// <summary>
    /// Absolute difference; CheckRightTime in GALBETIATime compares it against 180.
    /// </summary>
    public static double adsSa(double a, double b) {
        double z = a - b;
        if (z < 0) {
            z *= -1;
        }
        return z;
    }

    /// <summary>
    /// ベジェ曲線を取得
    /// </summary>
    /// <param name="p1">始点</param>
    /// <param name="c1">制御点</param>
    /// <param name="p2">終点</param>
    /// <param name="t">アニメーション時間/0-1の範囲</param>
    public static float GetBezier(float p1, float c1, float p2, float t)
    {
        // Quadratic with weights r², 2tr and t². At t = 0 the result is p1 and at t = 1 it is p2;
        // with p1 = 0, c1 = 10, p2 = 0 and t = 0.5 the weights are 0.25, 0.5 and 0.25, giving 5.
        float r = 1.0f - t;
        float x = (t * t * p2) + (2.0f * t * r * c1) + (r * r * p1);
        return x;
    }

    /// <summary>
    /// ベジェ曲線を取得
    /// </summary>
    /// <param name="p1">始点</param>
    /// <param name="c1">制御点</param>
    /// <param name="p2">終点</param>
    /// <param name="t">アニメーション時間/0-1の範囲</param>
    public static Vector2 GetBezier(Vector2 p1, Vector2 c1, Vector2 p2, float t)
    {
        Vector2 v;

        // Same quadratic formula applied to x and y separately.
        float r = 1.0f - t;
        v.x = (t * t * p2.x) + (2.0f * t * r * c1.x) + (r * r * p1.x);
        v.y = (t * t * p2.y) + (2.0f * t * r * c1.y) + (r * r * p1.y);

        return v;
    }

    /// <summary>
    /// ベジェ曲線を取得
    /// </summary>
    /// <param name="p1">始点</param>
    /// <param name="p2">終点</param>
    /// <param name="t">アニメーション時間/0-1の範囲</param>
    public static Vector2 GetBezier(Vector2 p1, Vector2 c1, Vector2 c2, Vector2 p2, float t)
    {
        Vector2 v;

        float p1x = p1.x;
        float p1y = p1.y;

        float c1x = c1.x;
        float c1y = c1.y;

        float c2x = c2.x;
        float c2y = c2.y;

        float p2x = p2.x;
        float p2y = p2.y;

        // Cubic with coefficients 1, 3, 3, 1; c1 pulls toward p1 and c2 toward p2. At t = 0.5 the
        // weights are 0.125, 0.375, 0.375 and 0.125.
        float r = 1.0f - t;
        v.x = (t * t * t * p2x) + (3.0f * t * t * r * c2x) + (3.0f * t * r * r * c1x) + (r * r * r * p1x);
        v.y = (t * t * t * p2y) + (3.0f * t * t * r * c2y) + (3.0f * t * r * r * c1y) + (r * r * r * p1y);

        return v;
    }

    /// <summary>
    /// ベジェ曲線を取得
    /// </summary>
    /// <param name="p1">始点</param>
    /// <param name="p2">終点</param>
    /// <param name="t">アニメーション時間/0-1の範囲</param>
    public static Vector2 GetBezier(Vector2 p1, Vector2 c1, Vector2 c2, Vector2 c3, Vector2 p2, float t)
    {
        Vector2 v;

        float p1x = p1.x;
        float p1y = p1.y;

        float c1x = c1.x;
        float c1y = c1.y;

        float c2x = c2.x;
        float c2y = c2.y;

        float c3x = c3.x;
        float c3y = c3.y;

        float p2x = p2.x;
        float p2y = p2.y;

        // Quartic with coefficients 1, 4, 6, 4, 1. Values of t outside 0 to 1 are not clamped and
        // extrapolate past the end points.
        float r = 1.0f - t;
        v.x = (t * t * t * t * p2x) + (4.0f * t * t * t * r * c3x) + (6.0f * t * t * r * r * c2x) + (4.0f * t * r * r * r * c1x) + (r * r * r * r * p1x);
        v.y = (t * t * t * t * p2y) + (4.0f * t * t * t * r * c3y) + (6.0f * t * t * r * r * c2y) + (4.0f * t * r * r * r * c1y) + (r * r * r * r * p1y);

        return v;
    }

    /// <summary>
    /// ベジェ曲線を取得
    /// </summary>
    /// <param name="p1">始点</param>
    /// <param name="p2">終点</param>
    /// <param name="t">アニメーション時間/0-1の範囲</param>
    public static Vector2 GetBezier(Vector2 p1, Vector2 c1, Vector2 c2, Vector2 c3, Vector2 c4, Vector2 p2, float t)
    {
        Vector2 v;

        float p1x = p1.x;
        float p1y = p1.y;

        float c1x = c1.x;
        float c1y = c1.y;

        float c2x = c2.x;
        float c2y = c2.y;

        float c3x = c3.x;
        float c3y = c3.y;

        float c4x = c4.x;
        float c4y = c4.y;

        float p2x = p2.x;
        float p2y = p2.y;

        // Quintic with coefficients 1, 5, 10, 10, 5, 1; the c1 term has its 5 written last, with
        // the same value.
        float r = 1.0f - t;
        v.x = (t * t * t * t * t * p2x) + (5.0f * t * t * t * t * r * c4x) + (10.0f * t * t * t * r * r * c3x) + (10.0f * t * t * r * r * r * c2x) + (t * r * r * r * r * c1x * 5.0f) + (r * r * r * r * r * p1x);
        v.y = (t * t * t * t * t * p2y) + (5.0f * t * t * t * t * r * c4y) + (10.0f * t * t * t * r * r * c3y) + (10.0f * t * t * r * r * r * c2y) + (t * r * r * r * r * c1y * 5.0f) + (r * r * r * r * r * p1y);

        return v;
    }

}
