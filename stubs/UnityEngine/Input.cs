// Stand-in for the engine's (UnityEngine's) input, time, screen and application: the host sets the
// mouse, the screen size, the platform and the network before a frame.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition;
		// The left button as the host holds it.
		public static bool mouseHeld;
		static bool wasHeld, down, up;
		static Vector3 lastPosition, delta;

		internal static void Reset() { mousePosition = lastPosition = delta = Vector3.zero; mouseHeld = wasHeld = down = up = false; }
		internal static void Advance()
		{
			down = mouseHeld && !wasHeld;
			up = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
			delta = mousePosition - lastPosition;
			lastPosition = mousePosition;
		}

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		// Mouse movement of this frame in pixels, times the engine's default sensitivity of 0.1.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return delta.x * 0.1f;
			if (axisName == "Mouse Y") return delta.y * 0.1f;
			return 0;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1;

		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; }
		internal static void Advance()
		{
			realtimeSinceStartup += Engine.FrameTime;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
		}
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// Loads at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public enum TouchScreenKeyboardType { ASCIICapable }

	// The keyboard that the host types into.
	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		public static TouchScreenKeyboard current;
		public string text;
		public bool active = true;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			return current = new TouchScreenKeyboard { text = text };
		}
	}
}
