/*
 * Tests the team colour and name tables in `MELTANIAUtil` and the components that apply them: the
 * team selector and its confirmation panel, image and text tints, team logos and division badges.
 * Components are built on bare GameObjects through `Ui` and wired by hand. Then `EngineHost.Frame`
 * runs a frame so they can apply colours before the assertions. Division tests load the Loading
 * scene to get its configured `DivisionManager` ranges. Team 7 and team 28 serve as the worked
 * examples.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TeamTests {
	/// <summary>
	/// Alpha replaces whatever the string carried, so expected colours can include a tint's
	/// transparency.
	/// </summary>
	static Color Hex (string html, float alpha = 1f) {
		Color c;
		ColorUtility.TryParseHtmlString (html, out c);
		c.a = alpha;
		return c;
	}

	/// <summary>
	/// When active is false the component is added to an inactive object, and Unity does not run
	/// its Awake until the object is activated, as with the hidden confirmation panel.
	/// </summary>
	static T Ui<T> (string name, bool active = true) where T : Component {
		GameObject g = new GameObject (name);
		g.SetActive (active);
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// Thirty sprites, one per team id 1 to 30, indexed by id - 1, so team 28 uses logos[27].
	/// </summary>
	static List<Sprite> Logos () {
		List<Sprite> logos = new List<Sprite> ();
		for (int i = 0; i < 30; i++) logos.Add (new Sprite ());
		return logos;
	}

	[Fact]
	public void TeamTableGivesGeneralMatchAndContrastColoursAndNames () {
		for (int id = 1; id <= 30; id++) {
			// Every id from 1 to 30 has an opaque match colour and a real name; unknown ids return
			// " ".
			Assert.Equal (1f, MELTANIAUtil.GetColorPrincipalTeam (id, true).a);
			Assert.NotEqual (" ", MELTANIAUtil.getTeamFullName (id));
		}
		Assert.Equal (Hex ("#fdbb30"), MELTANIAUtil.GetColorPrincipalTeam (7));
		Assert.Equal (Hex ("#8e0b41"), MELTANIAUtil.GetColorPrincipalTeam (7, true));
		Assert.Equal (Hex ("#002D62"), MELTANIAUtil.GetColorSecundarioTeam (7));
		Assert.Equal (Hex ("#fdb827"), MELTANIAUtil.GetColorSecundarioTeam (7, true));
		Assert.Equal (Hex ("#2f2f2f"), MELTANIAUtil.getColorContrastePrincipalTeam (7));
		Assert.Equal (Hex ("#ffffff"), MELTANIAUtil.getColorContrasteSecundarioTeam (7));
		Assert.Equal ("CLE", MELTANIAUtil.getTeamAcronymById (7));
		Assert.Equal ("CLEVELAND CAVALIERS", MELTANIAUtil.getTeamFullName (7));
		Assert.Equal ("LOS ANGELES LAKERS", MELTANIAUtil.getTeamFullName (28));
	}

	[Theory]
	[InlineData (0)]
	[InlineData (31)]
	public void UnknownTeamGivesEmptyValues (int id) {
		// Ids 0 and 31 fall outside the 1 to 30 table: colours come back as default Color, the
		// acronym as null and the name as " ".
		Assert.Null (MELTANIAUtil.GetTeamConfiguration (id).mainColor);
		Assert.Equal (new Color (), MELTANIAUtil.GetColorPrincipalTeam (id));
		Assert.Equal (new Color (), MELTANIAUtil.getColorContrasteSecundarioTeam (id));
		Assert.Null (MELTANIAUtil.getTeamAcronymById (id));
		Assert.Equal (" ", MELTANIAUtil.getTeamFullName (id));
	}

	[Theory]
	[InlineData (3, 11, "#252525")]
	[InlineData (11, 3, "#006bb6")]
	[InlineData (3, 5, "#ce1141")]
	[InlineData (7, 7, "#fdb827")]
	public void AwayTeamTakesSecondaryMatchColourForListedPairsAndItself (int home, int away, string expected) {
		// For the listed clashing pairs the away team uses its secondary match colour, so 3 vs 11
		// and 11 vs 3 differ. Team 7 against itself gives #fdb827, its secondary match colour.
		Assert.Equal (Hex (expected), MELTANIAUtil.GetColorVisitanteEnfrentamiento (home, away));
	}

	[Fact]
	public void PlayoffFinalAndSpecialCourts () {
		Assert.Equal ("#032f60", MELTANIAUtil.GetPlayoffCourtColors ().courtColor);
		Assert.Equal ("#ffb400", MELTANIAUtil.GetFinalPlayoffCourtColors ().paintAreaColor);
		// NONE has no special court, so its colours are null.
		Assert.Null (MELTANIAUtil.GetSpecialMatchCourtColors (SpecialRule.NONE).paintAreaColor);
		Assert.Equal ("#a30d34", MELTANIAUtil.GetSpecialMatchCourtColors (SpecialRule.FAST_MATCH).paintAreaColor);
		MELTANIAUtil.TeamConfiguration block = MELTANIAUtil.GetSpecialMatchCourtColors (SpecialRule.BLOCK_MATCH);
		Assert.Equal ("#30a7eb", block.overPaintAreaColor);
		Assert.Equal ("#ffffff", block.threePointsLineColor);
		Assert.Equal ("#27282c", MELTANIAUtil.GetSpecialMatchCourtColors (SpecialRule.BONUS_MATCH).threePointsLineColor);
	}

	[Fact]
	public void RandomTeamIdCoversOneToThirty () {
		HashSet<int> seen = new HashSet<int> ();
		// 3000 draws over 30 ids make missing any id practically impossible.
		for (int i = 0; i < 3000; i++) seen.Add (MELTANIAUtil.GetRandomTeamID ());
		Assert.Equal (30, seen.Count);
		Assert.All (seen, id => Assert.InRange (id, 1, 30));
	}

	static TeamSelectorElement Element (int teamID) {
		// Builds a selector element with the four UI parts the adapter fills; the team id picks
		// the colours.
		TeamSelectorElement e = Ui<TeamSelectorElement> ("Team" + teamID);
		e.teamID = teamID;
		e.imgTopBackground = Ui<Image> ("Top");
		e.imgBotBackground = Ui<Image> ("Bot");
		e.txName = Ui<Text> ("Name");
		e.txSurname = Ui<Text> ("Surname");
		return e;
	}

	[Fact]
	public void SelectorShowsEachTeamAndConfirmsTheClickedOne () {
		TestGame.Reset ();
		TeamSelectorAdapter selector = Ui<TeamSelectorAdapter> ("TeamSelector");
		selector.elementos = new[] { Element (3), Element (28) };
		TeamSelectorConfirmacion conf = Ui<TeamSelectorConfirmacion> ("Confirmacion", false);
		conf.teamName = Ui<Text> ("Name");
		conf.teamNameBackground = Ui<Image> ("Plate");
		conf.extFrame = Ui<Image> ("Frame");
		conf.background = Ui<Image> ("Background");
		// Expects a TeamLogoAdapter already on the confirmation object.
		conf.teamLogoAdapter = conf.GetComponent<TeamLogoAdapter> ();
		conf.teamLogoAdapter.logos = Logos ();
		selector.confirmacion = conf;
		EngineHost.Frame ();

		TeamSelectorElement lakers = selector.elementos[1];
		// Team 3 shows as "NEW YORK". The Lakers split into city and nickname, with top and bottom
		// backgrounds in their two colours.
		Assert.Equal ("NEW YORK", selector.elementos[0].txName.text);
		Assert.Equal ("LOS ANGELES", lakers.txName.text);
		Assert.Equal ("LAKERS", lakers.txSurname.text);
		Assert.Equal (Hex ("#fdb827"), lakers.imgTopBackground.color);
		Assert.Equal (Hex ("#552583"), lakers.imgBotBackground.color);

		// Clicking activates the hidden panel and fills it with the full name, the team colours
		// and logos[27], which is team 28 minus one.
		lakers.OnClick ();
		Assert.True (conf.gameObject.activeSelf);
		Assert.Equal ("LOS ANGELES LAKERS", conf.teamName.text);
		Assert.Equal (Hex ("#2f2f2f"), conf.teamName.color);
		Assert.Equal (Hex ("#fdb827"), conf.extFrame.color);
		Assert.Equal (Hex ("#fdb827"), conf.teamNameBackground.color);
		Assert.Equal (Hex ("#552583"), conf.background.color);
		Assert.Same (conf.teamLogoAdapter.logos[27], conf.GetComponent<Image> ().sprite);
	}

	/// <summary>
	/// Sets up a user on team 7 in the given league, plus a DivisionManager.
	/// </summary>
	static User TintUser (int league) {
		TestGame.Reset ();
		Ui<DivisionManager> ("Divisions");
		User user = Ui<User> ("User");
		user.team = 7;
		user.league = league;
		return user;
	}

	/// <summary>
	/// No per-team entries are added, so defaultConfig applies: principal picks the main or
	/// secondary colour and transparency sets alpha.
	/// </summary>
	static MELTANIATeamTint Tint (bool principal, float transparency, bool inMatch = false) {
		MELTANIATeamTint tint = Ui<Image> ("Tint").gameObject.AddComponent<MELTANIATeamTint> ();
		tint.teamsConfig = new List<MELTANIATeamTint.MELTANIATeamTintConfig> ();
		tint.defaultConfig = new MELTANIATeamTint.MELTANIATeamTintConfig { colorPrincipal = principal, transparency = transparency };
		tint.inMatch = inMatch;
		return tint;
	}

	static MELTANIATeamTextSecundarioTint TextTint () {
		MELTANIATeamTextSecundarioTint tint = Ui<Text> ("Text").gameObject.AddComponent<MELTANIATeamTextSecundarioTint> ();
		tint.coloresPrincipales = new List<bool> ();
		return tint;
	}

	[Fact]
	public void TintsTakeTheTeamColoursWithTheirTransparency () {
		TintUser (8);
		MELTANIATeamTint secondary = Tint (false, 0.5f);
		MELTANIATeamTint secondaryInMatch = Tint (false, 1f, true);
		MELTANIATeamTint perTeam = Tint (false, 1f);
		// Entry 6 of 30 belongs to team 7 (id - 1) and is the only principal one, giving team 7's
		// main colour #fdbb30 at 0.25 alpha.
		for (int i = 0; i < 30; i++) perTeam.teamsConfig.Add (new MELTANIATeamTint.MELTANIATeamTintConfig { colorPrincipal = i == 6, transparency = 0.25f });
		MELTANIATeamTextSecundarioTint text = TextTint ();
		EngineHost.Frame ();

		// Team 7's secondary #002D62 at half alpha. In match the result is the secondary match
		// colour #fdb827. The text tint takes team 7's secondary contrast colour, white.
		Assert.Equal (Hex ("#002D62", 0.5f), secondary.GetComponent<Image> ().color);
		Assert.Equal (Hex ("#fdb827"), secondaryInMatch.GetComponent<Image> ().color);
		Assert.Equal (Hex ("#fdbb30", 0.25f), perTeam.GetComponent<Image> ().color);
		Assert.Equal (Hex ("#ffffff"), text.GetComponent<Text> ().color);
	}

	[Fact]
	public void TopDivisionMakesTintTransparentAndKeepsTextColour () {
		// League 0 is the top division: the image tint becomes a fully transparent default Color
		// and the text keeps the colour it had.
		TintUser (0);
		MELTANIATeamTint tint = Tint (true, 1f);
		MELTANIATeamTextSecundarioTint text = TextTint ();
		Color editorColour = text.GetComponent<Text> ().color;
		EngineHost.Frame ();

		Assert.Equal (new Color (), tint.GetComponent<Image> ().color);
		Assert.Equal (editorColour, text.GetComponent<Text> ().color);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (31)]
	public void LogoOutOfRangeSetsNoSprite (int teamID) {
		TestGame.Reset ();
		MELTANIATeamLogo logo = Ui<MELTANIATeamLogo> ("Logo");
		logo.logos = Logos ();
		// Ids 0 and 31 have no logo; the sprite stays null and the call does not throw.
		logo.SetLogo (teamID);
		Assert.Null (logo.GetComponent<Image> ().sprite);
	}

	static DivisionManager LoadingDivisions () {
		TestGame.Reset ();
		SceneManager.LoadScene ("Loading");
		EngineHost.Frame ();
		return DivisionManager.instance;
	}

	static Amigo Friend () {
		Amigo amigo = Ui<Amigo> ("Amigo");
		amigo.topDivisionImage = Ui<Image> ("Top");
		amigo.normalDivisionImage = Ui<Image> ("Normal");
		amigo.divisionText = Ui<Text> ("Division");
		return amigo;
	}

	[Fact]
	public void DivisionShowsItsRangeColourOrTheTopImage () {
		DivisionManager divisions = LoadingDivisions ();
		// Division 7 lies in range 1 and shows on the normal badge with its number. Division 0
		// shows only the top badge and hides the number. Division 15 falls in range 0.
		UIOverlayManager.CrearOverlayReto (new FacebookFriendData { name = "Ana", division = 7 }, "fb7");
		UIOverlayHasSidoRetado reto = UIOverlayHasSidoRetado.instance;
		Assert.True (reto.normalDivisionImage.gameObject.activeSelf);
		Assert.False (reto.topDivisionImage.gameObject.activeSelf);
		Assert.Equal (divisions.rangeDivision[1].color, reto.normalDivisionImage.color);
		Assert.Equal ("7", reto.divisionText.text);

		Amigo amigo = Friend ();
		amigo.SetupDivision (0);
		Assert.True (amigo.topDivisionImage.gameObject.activeSelf);
		Assert.False (amigo.normalDivisionImage.gameObject.activeSelf);
		Assert.False (amigo.divisionText.gameObject.activeSelf);
		amigo.SetupDivision (15);
		Assert.True (amigo.divisionText.gameObject.activeSelf);
		Assert.Equal (divisions.rangeDivision[0].color, amigo.normalDivisionImage.color);
	}

	[Theory]
	[InlineData (20, 0)]
	[InlineData (11, 0)]
	[InlineData (10, 1)]
	[InlineData (21, -1)]
	public void DivisionColourIsTheFirstRangeHoldingIt (int division, int range) {
		DivisionManager divisions = LoadingDivisions ();
		// The first range holding the division wins: 20 and 11 are in range 0, 10 is in range 1,
		// and 21 is in none, giving default Color.
		Color expected = range < 0 ? new Color () : divisions.rangeDivision[range].color;
		Assert.Equal (expected, divisions.GetColor (division));
	}

	[Theory]
	[InlineData (1, true, false)]
	[InlineData (3, true, true)]
	[InlineData (4, false, false)]
	[InlineData (10, false, true)]
	[InlineData (0, false, false)]
	public void MaxRangeIsTheLastRangeAndPopupsAreListed (int division, bool maxRange, bool popup) {
		DivisionManager divisions = LoadingDivisions ();
		// Divisions 1 and 3 are in the last range, 4 and 10 are not, and 0 is in none; of these
		// only 3 and 10 show a popup.
		Assert.Equal (maxRange, divisions.IsMaxRange (division));
		Assert.Equal (popup, divisions.IsDivisionConPopup (division));
	}

	[Theory]
	[InlineData (6, "6")]
	[InlineData (0, "42")]
	public void AnalyticsSendLegendRankAtTheTopDivision (int league, string sent) {
		LoadingDivisions ();
		User.instance.league = league;
		User.instance.legendRank = 42;
		// Below the top division the value sent is the league; at league 0 it is the legend rank,
		// here 42.
		AnalyticsPRINOTRA.Event_Give_Golden_Card ();
		Assert.Equal (sent, GoogleAnalyticsV3.Hits[GoogleAnalyticsV3.Hits.Count - 1].Parameters["value"]);
	}
}
