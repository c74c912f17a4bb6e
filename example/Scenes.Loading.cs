/*
 * Builds the Loading scene. It adds the service objects the game relies on: user, services,
 * network, Photon, Facebook, analytics, ads, pushes, rarity, payments, sound and banner. It also
 * adds division colour ranges, the overlay manager with its templates, and the legal-and-logos
 * screen with a hidden spinner. LoadingScene comes last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static void Loading () {
		MainCamera ();
		// User comes before the other objects, since other code reads User.instance.
		Add<User> ("User");
		Services services = Add<Services> ("Services");
		// The URL is the one stored by Scenes.Register before this scene loads.
		services.serverUrl = serverUrl;
		services.gameVersion = 1;
		Add<NetworkManager> ("NetworkManager");
		Add<PhotonManager> ("PhotonManager");
		Add<FacebookFacade> ("FacebookFacade");
		// Under a kept object, so its 60- and 180-second timers outlive the Loading scene.
		Add<AnalyticsPRINOTRA> ("Analytics", services.transform);
		Add<FyberPRINOTRA> ("Fyber");
		Add<PushServiceManager> ("Pushes");
		Add<RarityDontDestroy> ("Rarity");
		Add<Payments> ("Payments");
		Add<SoundMenu> ("SoundMenu");
		Add<Banner> ("Banner");

		DivisionManager divisions = Add<DivisionManager> ("Divisions");
		// Each range runs from a larger min to a smaller max, matching divisions that count down.
		// Together they cover 20 to 11, 10 to 4 and 3 to 1.
		divisions.rangeDivision = new List<DivisionManager.ColorDivisionRange> {
			new DivisionManager.ColorDivisionRange { min = 20, max = 11, color = new Color (0.8f, 0.5f, 0.2f, 1f) },
			new DivisionManager.ColorDivisionRange { min = 10, max = 4, color = new Color (0.75f, 0.75f, 0.75f, 1f) },
			new DivisionManager.ColorDivisionRange { min = 3, max = 1, color = new Color (1f, 0.84f, 0f, 1f) }
		};
		// 10 and 3 are the min values of the second and third ranges.
		divisions.divisionesConPopup = new int[] { 10, 3 };

		UIOverlayManager overlays = Add<UIOverlayManager> ("Overlays");
		overlays.errorOverlayPrefab = Prefab<Text> ("ErrorOverlay");
		overlays.rewardMessagePrefab = Prefab<Text> ("RewardMessage");
		overlays.spinnerPrefab = EngineHost.Prefab ("Spinner");
		// The challenge overlay's children are made through Prefab too, so they hang under the
		// template and not in the scene.
		UIOverlayHasSidoRetado reto = Prefab<UIOverlayHasSidoRetado> ("HasSidoRetado");
		reto.nombreUsuario = Prefab<Text> ("Nombre", reto.transform);
		reto.divisionText = Prefab<Text> ("Division", reto.transform);
		reto.topDivisionImage = Prefab<Image> ("TopDivision", reto.transform);
		reto.normalDivisionImage = Prefab<Image> ("Division", reto.transform);
		overlays.retoPrefab = reto;

		LegalYLogos logos = Add<LegalYLogos> ("LegalYLogos");
		// The spinner starts inactive.
		logos.spinner = Obj ("Spinner", logos.transform, false);
		Add<LoadingScene> ("Loading");
	}
}
