/*
 * Shows a team logo on the attached Image, taken from a sprite list indexed from team ID 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MELTANIATeamLogo : MonoBehaviour
{
	public List<Sprite> logos;
	private Image img;

	void Awake ( ) {
		img = GetComponent<Image> ( );
	}

	public void SetLogo ( int teamID ) {
		// IDs outside 1..logos.Count are ignored. For example, team 3 uses logos[2].
		if(img == null || teamID <= 0 || teamID > logos.Count){
			return;
		}

		img.sprite = logos [teamID - 1];
	}

	public void SetColor ( Color c ) {
		// Unlike SetLogo, this has no null check on img.
		img.color = c;
	}
}
