/*
 * Checks the aspect-driven layout helpers, DisableSelf and the logo screen of the Loading scene,
 * each starting from a reset game with frames driven by EngineHost.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LayoutTests {
	/// <summary>
	/// t is where the aspect lies between 9/16 (0.5625) and 3/4 (0.75). For example, (0.65625 -
	/// 0.5625) / 0.1875 = 0.5, and the other rows give -0.5 and 1.5, so aspects outside that range
	/// extrapolate rather than clamp.
	/// </summary>
	[Theory]
	[InlineData (0.65625f, 0.5f)]
	[InlineData (0.46875f, -0.5f)]
	[InlineData (0.84375f, 1.5f)]
	public void RatioLayoutFollowsCameraAspect (float aspect, float t) {
		TestGame.Reset ();
		new GameObject ("Main Camera").AddComponent<Camera> ().aspect = aspect;
		RatioPosition position = new GameObject ("Panel").AddComponent<RatioPosition> ();
		position.position16_9 = new Vector2 (0f, -200f);
		position.position4_3 = new Vector2 (100f, 200f);
		RatioScale scale = new GameObject ("Logo").AddComponent<RatioScale> ();
		scale.scale16_9 = 1f;
		scale.scale4_3 = 0.8f;
		EngineHost.Frame ();

		Vector2 p = ((RectTransform) position.transform).anchoredPosition;
		Assert.Equal (100f * t, p.x, 3);
		Assert.Equal (-200f + 400f * t, p.y, 3);
		Vector3 s = scale.transform.localScale;
		Assert.Equal (1f - 0.2f * t, s.x, 3);
		Assert.Equal (s.x, s.y);
		Assert.Equal (s.x, s.z);
	}

	[Fact]
	public void DisableSelfHidesOrDestroysItsObject () {
		TestGame.Reset ();
		DisableSelf hidden = new GameObject ("Hidden").AddComponent<DisableSelf> ();
		DisableSelf gone = new GameObject ("Gone").AddComponent<DisableSelf> ();
		hidden.DisableMe ();
		gone.DestroyMe ();
		EngineHost.Frame ();

		Assert.False (hidden.gameObject.activeSelf);
		// Comparing with null tells the destroyed component apart from the hidden one, which stays
		// alive.
		Assert.True (hidden != null);
		Assert.True (gone == null);
	}

	[Fact]
	public void LogosEndShowsSpinnerAndLetsTheStartOpenHome () {
		TestGame.Reset ();
		SceneManager.LoadScene ("Loading");
		EngineHost.RunFor (1f);
		LegalYLogos logos = LegalYLogos.instance;
		Assert.False (logos.spinner.activeSelf);
		Assert.Equal ("Loading", SceneManager.GetActiveScene ().name);

		// OnLogosEnd is called by hand after the spinner was seen hidden at one second.
		logos.OnLogosEnd ();
		Assert.True (logos.done);
		Assert.True (logos.spinner.activeSelf);
		Assert.True (EngineHost.RunUntil (() => SceneManager.GetActiveScene ().name == "Home", 5f));
	}
}
