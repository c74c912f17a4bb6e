using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Card faces: the art is not part of the project, so each card gets a blank texture of its own.
/// </summary>
public class FaceLoader {
	public static FaceLoader instance = new FaceLoader ();

	private Dictionary<int, Texture2D> caras = new Dictionary<int, Texture2D> ();

	public Texture2D GetPlayerfaceTexture (int id) {
		Texture2D cara;
		if (!caras.TryGetValue (id, out cara) || cara == null) {
			cara = new Texture2D (128, 128);
			caras [id] = cara;
		}
		return cara;
	}
}
