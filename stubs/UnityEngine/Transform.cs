// Stand-in for the Unity engine: Transform and RectTransform (every transform here is a RectTransform).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		internal Transform () { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position {
			get { return parentT == null ? lp : parentT.TransformPoint (lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value; }
		}
		internal Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale (parentT.lossyScale, ls); } }

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 q = lp + lr * Vector3.Scale (ls, p);
			return parentT == null ? q : parentT.TransformPoint (q);
		}
		internal Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 q = (parentT == null ? p : parentT.InverseTransformPoint (p)) - lp;
			q = Quaternion.Inverse (lr) * q;
			return new Vector3 (q.x / ls.x, q.y / ls.y, q.z / ls.z);
		}

		public Transform parent { get { return parentT; } set { SetParent (value, true); } }
		internal Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		internal bool IsChildOf (Transform p) {
			for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
			return false;
		}

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			if (p != null && p.IsChildOf (this)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.Live;
			if (parentT != null) parentT.children.Remove (this);
			parentT = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3 (ws.x / ps.x, ws.y / ps.y, ws.z / ps.z);
			}
			bool now = go.Live;
			if (!was && now) Runtime.Activate (go);
			else if (was && !now) Runtime.Deactivate (go);
		}
		public void SetSiblingIndex (int index) {
			// Unlike Unity, which also reorders scene root objects, this stub does nothing for a
			// transform that has no parent.
			if (parentT == null) return;
			List<Transform> list = parentT.children;
			list.Remove (this);
			list.Insert (Math.Max (0, Math.Min (index, list.Count)), this);
		}
	}

	public sealed class RectTransform : Transform {
		Vector2 sd = new Vector2 (100f, 100f);

		internal RectTransform () { }

		public Vector2 sizeDelta { get { return sd; } set { sd = value; } }
		public Vector2 anchoredPosition {
			get { return new Vector2 (localPosition.x, localPosition.y); }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
		/// <summary>
		/// The rect is always centred on the origin here; Unity offsets it by the pivot, which
		/// gives the same rect only at the default pivot of (0.5, 0.5).
		/// </summary>
		public Rect rect { get { return new Rect (-sd.x / 2f, -sd.y / 2f, sd.x, sd.y); } }
	}
}
