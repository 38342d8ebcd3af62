// Stand-in for the Unity engine: Input (one mouse button / touch), fed by the host.
namespace UnityEngine
{
	public static class Input
	{
		static bool held;
		static bool down;
		static bool up;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		// The host presses at a screen position; Down holds for the next frame.
		public static void Press(Vector3 screenPosition)
		{
			mousePosition = screenPosition;
			held = true;
			down = true;
		}

		// The host releases; Up holds for the next frame.
		public static void Release()
		{
			if (held)
				up = true;
			held = false;
		}

		// The host releases at another screen position, as a finger lifts at the end of a swipe.
		public static void Release(Vector3 screenPosition)
		{
			mousePosition = screenPosition;
			Release();
		}

		internal static void EndFrame()
		{
			down = false;
			up = false;
		}
	}
}
