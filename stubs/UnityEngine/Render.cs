// A stand-in for the Unity engine: a plain orthographic camera, rays against box colliders, renderers and their assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		private float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		// the camera looks along +z, x to the right and y up
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// Camera rotation, fieldOfView and nearClipPlane are never used, so even a perspective
			// camera projects orthographically here, unlike Unity.
			Vector3 d = position - transform.position;
			return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 o = transform.position + new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, 0);
			return new Ray(o, new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// each enabled collider is a box of its object's scale at its position; the nearest hit wins
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			// A ray starting inside a box hits it at distance 0 here, whereas Unity does not
			// report colliders that contain the ray origin, and box rotation is ignored too.
			hitInfo = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (GameObject g in Host.objects)
			{
				Collider c = g.collider;
				if (c == null || !c.enabled || (layerMask & (1 << g.layer)) == 0) continue;
				float t;
				if (Hit(ray, g.transform.position, g.transform.lossyScale, out t) && t <= best)
				{
					best = t;
					found = true;
					hitInfo.transform = g.transform;
				}
			}
			return found;
		}

		private static bool Hit(Ray r, Vector3 center, Vector3 size, out float t)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { center.x - Math.Abs(size.x) / 2, center.y - Math.Abs(size.y) / 2, center.z - Math.Abs(size.z) / 2 };
			float[] hi = { center.x + Math.Abs(size.x) / 2, center.y + Math.Abs(size.y) / 2, center.z + Math.Abs(size.z) / 2 };
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far) return false;
			}
			t = near;
			return true;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Mesh : Object
	{
		public Vector2[] uv = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		public Mesh(string name) { this.name = name; }
	}

	public class Material : Object
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		public Material(string name) { this.name = name; }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public void SetTexture(string propertyName, Texture texture)
		{
			// Other property names are dropped here, unlike Unity, which stores the texture under
			// any name.
			if (propertyName == "_MainTex") mainTexture = texture;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material _material;

		public Material material
		{
			get { return _material ?? (_material = new Material(name)); }
			set { _material = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
