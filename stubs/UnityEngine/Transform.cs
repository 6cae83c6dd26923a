// Stand-in for the engine's (UnityEngine's) Transform: a place in a hierarchy, with world values
// that follow the parent chain with rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Quaternion localRotation { get { return localRot; } set { localRot = value.normalized; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = (parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value).normalized; }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		/// <summary>
		/// Only direct children are searched and the name is compared whole, so a path such as
		/// "a/b" gives null in this stub, unlike Unity, whose Find follows the path down the
		/// hierarchy.
		/// </summary>
		public Transform FindChild(string name)
		{
			foreach (Transform child in children) if (child.name == name) return child;
			return null;
		}
		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRot * Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			if (relativeTo == Space.Self) Rotate(eulerAngles);
			else rotation = Quaternion.Euler(eulerAngles) * rotation;
		}
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }
	}
}
