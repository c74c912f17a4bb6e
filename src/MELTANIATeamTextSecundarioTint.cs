/*
 * On start, colors the attached Text with the user's team contrast color, primary or secondary. It
 * skips users in the top division and users with no team.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MELTANIATeamTextSecundarioTint : MonoBehaviour {

	public List<bool> coloresPrincipales;
	public bool defaultPrincipal;

	// Use this for initialization
	void Start () {
		if( DivisionManager.instance.IsMaxDivision(User.instance.league)){
			return;
		}
		Text txt = GetComponent<Text> ();
		if (txt != null) {
			int teamID = User.instance.GetFranchiseID();
			if(teamID == 0)
				return;
			// A non-empty list is indexed by teamID - 1 and throws if it is shorter than the team
			// ID; an empty list falls back to defaultPrincipal.
			bool principal = coloresPrincipales.Count > 0 ? coloresPrincipales [teamID - 1] : defaultPrincipal;
			txt.color = principal ? MELTANIAUtil.getColorContrastePrincipalTeam(teamID) : MELTANIAUtil.getColorContrasteSecundarioTeam(teamID);
		}
	}
}
