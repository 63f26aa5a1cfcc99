// Stand-in for the Unity engine's Input and the Android back key: the start (host/) queues presses, moves,
// releases, the back key and pointer clicks, and each frame takes the next one.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private enum Kind { Down, Up, Key, Click, Move }

		private static readonly Queue<(Kind kind, Vector3 pos, GameObject target)> queue = new Queue<(Kind, Vector3, GameObject)>();
		private static bool down, pressed, released;
		private static KeyCode keyDown;

		public static Vector3 mousePosition { get; private set; }

		/// <summary>Touches are given as the mouse, as in the editor.</summary>
		public static int touchCount => 0;

		public static Touch[] touches => new Touch[0];

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetMouseButton(int button) => button == 0 && down;

		public static bool GetMouseButtonDown(int button) => button == 0 && pressed;

		public static bool GetMouseButtonUp(int button) => button == 0 && released;

		public static bool GetKeyDown(KeyCode key) => key == keyDown;

		/// <summary>A press at a screen point, then its release a frame later.</summary>
		public static void Tap(Vector2 screenPoint)
		{
			queue.Enqueue((Kind.Down, screenPoint, null));
			queue.Enqueue((Kind.Up, screenPoint, null));
		}

		/// <summary>A press at one point, moves to the other over that many frames, then the release there.</summary>
		public static void Drag(Vector2 from, Vector2 to, int moves)
		{
			queue.Enqueue((Kind.Down, from, null));
			for (int i = 1; i <= moves; i++) queue.Enqueue((Kind.Move, Vector2.Lerp(from, to, (float)i / moves), null));
			queue.Enqueue((Kind.Up, to, null));
		}

		/// <summary>The Android back key for one frame.</summary>
		public static void Back() => queue.Enqueue((Kind.Key, default, null));

		/// <summary>A pointer click on a UI object: its handlers run, and the pointer is over UI for that frame,
		/// at the screen's bottom edge (the bottom menu's), so the game takes it for no press on the tower.</summary>
		public static void Click(GameObject target)
		{
			queue.Enqueue((Kind.Click, new Vector3(Screen.width / 2f, 0f, 0f), target));
		}

		internal static void Reset()
		{
			queue.Clear();
			down = pressed = released = false;
			keyDown = KeyCode.None;
		}

		internal static void BeginFrame()
		{
			if (queue.Count == 0) return;
			var e = queue.Dequeue();
			mousePosition = e.pos;
			switch (e.kind)
			{
				case Kind.Down: down = pressed = true; break;
				case Kind.Up: down = false; released = true; break;
				case Kind.Key: keyDown = KeyCode.Escape; break;
				case Kind.Click:
					pressed = released = true;
					if (e.target != null && e.target.activeInHierarchy) EventSystem.Click(e.target);
					EventSystem.overUI = true;
					break;
			}
		}

		internal static void EndFrame()
		{
			pressed = released = false;
			keyDown = KeyCode.None;
			EventSystem.overUI = false;
		}
	}
}
