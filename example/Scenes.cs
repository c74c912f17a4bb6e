/*
 * Registers a builder for each of the four scenes with EngineHost and stores the server URL that
 * the Loading builder passes on. Small helpers create named GameObjects, optionally parented and
 * inactive, and add a component to them. Prefab builds templates through EngineHost, CardView adds
 * the standard card children, and MainCamera adds a portrait camera.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene files would hold: one builder for each scene that the game loads.
/// </summary>
public static partial class Scenes {
	/// <summary>
	/// This must be set before Loading is built; Register does this before any scene loads.
	/// </summary>
	public static string serverUrl;

	public static void Register (string url) {
		serverUrl = url;
		EngineHost.RegisterScene ("Loading", Loading);
		EngineHost.RegisterScene ("Home", Home);
		EngineHost.RegisterScene ("Friends", Friends);
		EngineHost.RegisterScene ("Game", Game);
	}

	/// <summary>
	/// SetParent with false keeps the new object's local position, rotation and scale, rather than
	/// keeping its world pose. A null parent leaves it at the scene root.
	/// </summary>
	static GameObject Obj (string name, Transform parent = null, bool active = true) {
		GameObject g = new GameObject (name);
		if (parent != null) g.transform.SetParent (parent, false);
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, Transform parent = null, bool active = true) where T : Component {
		return Obj (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Like Add, but the object comes from EngineHost.Prefab, so it serves as a template for
	/// Instantiate.
	/// </summary>
	static T Prefab<T> (string name, Transform parent = null) where T : Component {
		return EngineHost.Prefab (name, parent).AddComponent<T> ();
	}

	static Text Txt (string name, Transform parent) { return Add<Text> (name, parent); }

	static Image Img (string name, Transform parent, bool active = true) { return Add<Image> (name, parent, active); }

	/// <summary>
	/// Gives a card four edge texts, a name, a face image and an inactive back, and returns the
	/// same card.
	/// </summary>
	static CardUI CardView (CardUI card) {
		Transform t = card.transform;
		card.txTop = Txt ("Top", t);
		card.txBottom = Txt ("Bottom", t);
		card.txLeft = Txt ("Left", t);
		card.txRight = Txt ("Right", t);
		card.txNombre = Txt ("Nombre", t);
		card.cara = Add<RawImage> ("Cara", t);
		card.dorso = Obj ("Dorso", t, false);
		return card;
	}

	/// <summary>
	/// The default aspect, 9 / 16 = 0.5625, is a portrait screen.
	/// </summary>
	static Camera MainCamera (float aspect = 9f / 16f) {
		Camera c = Add<Camera> ("Main Camera");
		c.aspect = aspect;
		return c;
	}
}
