/*
 * On start, tints the attached Image with the user's team color and a configured alpha. It uses
 * the per-team entry when teamsConfig has any, otherwise defaultConfig. Users with no team are
 * skipped, and users in the top division get a fully transparent image.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MELTANIATeamTint : MonoBehaviour
{
	[System.Serializable]
	public class MELTANIATeamTintConfig
	{
		public bool colorPrincipal = true;
		public float transparency = 1f;
	}

	public List<MELTANIATeamTintConfig> teamsConfig;
	public MELTANIATeamTintConfig defaultConfig;

	/// <summary>
	/// Passed only to the secondary color lookup; the primary lookup always gets false.
	/// </summary>
	public bool inMatch;

	// Use this for initialization
	void Start ()
	{
		Image img = GetComponent<Image> ();
		if (img != null) {
			int teamID = User.instance.GetFranchiseID();
			if(teamID == 0)
				return;

			if( DivisionManager.instance.IsMaxDivision(User.instance.league)){
				// An all-zero color makes the image fully transparent.
				img.color = new Color ();
				return ;
			}

			Color color;
			float alpha;
			if(teamsConfig.Count > 0){
				// teamsConfig is indexed from 1 and must have an entry for the user's team.
				MELTANIATeamTintConfig config = teamsConfig [teamID - 1];
				color = config.colorPrincipal ? MELTANIAUtil.GetColorPrincipalTeam(teamID, false) : MELTANIAUtil.GetColorSecundarioTeam(teamID, inMatch);
				alpha = config.transparency;
			}
			else{
				color = defaultConfig.colorPrincipal ? MELTANIAUtil.GetColorPrincipalTeam(teamID, false) : MELTANIAUtil.GetColorSecundarioTeam(teamID, inMatch);
				alpha = defaultConfig.transparency;
			}
			// The configured transparency replaces whatever alpha the team color had.
			color.a = alpha;
			img.color = color;
		}
	}
}
