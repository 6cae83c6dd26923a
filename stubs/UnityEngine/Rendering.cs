// Stand-in for what the engine's (UnityEngine's) renderer shows: renderers with their own material,
// textures loaded from placeholder files, orthographic cameras and visibility messages. Nothing is
// drawn.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Mesh : Object { }

	[System.Serializable]
	public class Material
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		internal static HashSet<Renderer> seen = new HashSet<Renderer>();
		public bool enabled = true;
		public Material material = new Material();

		// OnBecameInvisible when the renderer's position leaves the view of every active camera,
		// OnBecameVisible when it comes back.
		internal static void CheckVisibility()
		{
			var cameras = new List<Camera>();
			var renderers = new List<Renderer>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is Camera && ((Camera)c).enabled) cameras.Add((Camera)c);
					if (c is Renderer) renderers.Add((Renderer)c);
				}
			}
			foreach (Renderer r in renderers)
			{
				bool visible = cameras.Exists(cam => cam.Sees(r.transform.position));
				if (visible == seen.Contains(r)) continue;
				if (visible) seen.Add(r); else seen.Remove(r);
				r.gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
			seen.RemoveWhere(r => r.destroyed);
		}
	}

	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		// The drawn points, to read back.
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	// Every camera projects orthographically along its forward axis; the view is as wide as the
	// screen's aspect makes it and as deep as the engine's default far plane.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		const float farClipPlane = 1000;

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * HalfWidth, y = (position.y / Screen.height * 2 - 1) * orthographicSize;
			return new Ray(transform.position + transform.rotation * new Vector3(x, y, 0), transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / HalfWidth + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
		}

		internal bool Sees(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			return p.z >= 0 && p.z <= farClipPlane && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
		}
	}

	public static class Resources
	{
		// A Texture named after Resources/<path>.png when that file ships beside the program, else null.
		public static Object Load(string path)
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png");
			return File.Exists(file) ? new Texture { name = Path.GetFileNameWithoutExtension(file) } : null;
		}
	}
}
