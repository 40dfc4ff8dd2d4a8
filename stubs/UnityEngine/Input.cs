// Stands in for the engine's input: keys, touches and the accelerometer, as the host sets them
// through Engine; the frame's edge states (down or up this frame) are worked out at each Step.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// This stub defines only these keys, with the same numbers as Unity's KeyCode, which has many
	/// more.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Space = 32,
		Comma = 44,
		G = 103,
		H = 104,
		M = 109,
		UpArrow = 273,
		DownArrow = 274,
		RightShift = 303
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	/// <summary>
	/// Only fingerId, position and phase exist here; Unity's Touch also has deltaPosition, tapCount
	/// and other members.
	/// </summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> frameHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> lastFrameHeld = new HashSet<KeyCode>();
		static readonly List<Touch> setTouches = new List<Touch>();
		static Touch[] frameTouches = new Touch[0];

		public static Vector3 acceleration { get; internal set; }

		public static bool GetKey(KeyCode key)
		{
			return frameHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return frameHeld.Contains(key) && !lastFrameHeld.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !frameHeld.Contains(key) && lastFrameHeld.Contains(key);
		}

		public static Touch[] touches
		{
			get { return (Touch[])frameTouches.Clone(); }
		}

		public static int touchCount
		{
			get { return frameTouches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return frameTouches[index];
		}

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down)
				held.Add(key);
			else
				held.Remove(key);
		}

		internal static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			setTouches.RemoveAll(t => t.fingerId == fingerId);
			setTouches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
		}

		internal static void BeginFrame()
		{
			lastFrameHeld = frameHeld;
			frameHeld = new HashSet<KeyCode>(held);
			frameTouches = setTouches.ToArray();
		}

		// A touch that began or moved is stationary next frame; one that ended is gone.
		internal static void EndFrame()
		{
			setTouches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < setTouches.Count; i++)
			{
				Touch t = setTouches[i];
				t.phase = TouchPhase.Stationary;
				setTouches[i] = t;
			}
		}

		internal static void Reset()
		{
			held.Clear();
			frameHeld = new HashSet<KeyCode>();
			lastFrameHeld = new HashSet<KeyCode>();
			setTouches.Clear();
			frameTouches = new Touch[0];
			acceleration = Vector3.zero;
		}
	}
}
