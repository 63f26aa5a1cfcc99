/*
 * Gives touch screens and the mouse one touch interface. Each GetTouch call reads Unity input and
 * fills a single shared AppTouch, so an object it returns is overwritten by the next call.
 */
using UnityEngine;

public class AppTouch  {
    public int FingerID;
    public TouchInfo Info;
    public float x;
    public float y;
    private Vector2 ttVec2;
    public Vector2 Vec2 {
        get {
            return ttVec2;
        }
        // Setting Vec2 also copies its components into x and y, so both forms always agree.
        set {
            ttVec2 = value;
            x = ttVec2.x;
            y = ttVec2.y;
        }
    }
}

public static class AppTouchUtil{ //この構造でもOK。
    /// <summary>
    /// Set on mouse press and cleared on release, so frames in between report Moved.
    /// </summary>
    static bool IsMouseTouch = false;
    /// <summary>
    /// Never returns less than 1, so a loop over touches still calls GetTouch(0) once for mouse
    /// input.
    /// </summary>
    public static int TouchCount() {
        int touchCount = Input.touchCount;
        if (touchCount < 1) {
            touchCount = 1;
        }
        return touchCount;
    }

    static AppTouch TempAppTouch = new AppTouch();

    public static AppTouch GetTouch(int i) {
        if (Input.touchCount >= 1) {
            Touch t = Input.GetTouch(i);
            AppTouch A = TempAppTouch;
            A.FingerID = t.fingerId;
            A.Info = t.phase;
            A.Vec2 = t.position;
            return A;
        } else if (Input.GetMouseButtonDown(0)) {
            IsMouseTouch = true;
            AppTouch A = TempAppTouch;

            A.FingerID = 0;
            A.Info = TouchInfo.Began;
            A.Vec2 = Input.mousePosition;
            return A;
        } else if (Input.GetMouseButtonUp(0)) {
            IsMouseTouch = false;
            AppTouch A = TempAppTouch;

            A.FingerID = 0;
            A.Info = TouchInfo.Ended;
            A.Vec2 = Input.mousePosition;
            return A;
        } else if (IsMouseTouch || Input.GetMouseButton(0)) {
            AppTouch A = TempAppTouch;

            A.FingerID = 0;
            A.Info = TouchInfo.Moved;
            A.Vec2 = Input.mousePosition;
            return A;
        } else {
            return null;
        }
    }
}
