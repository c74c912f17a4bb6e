/*
 * Colours a team's confirmation panel. It sets the frame and name background in the main colour,
 * the name in the contrast colour and the background in the secondary colour, then sets up the
 * logo.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TeamLogoAdapter))]
public class TeamSelectorConfirmacion : MonoBehaviour {

    public Text teamName ;
    public Image teamNameBackground ;
    public Image extFrame ;
    public Image background ;
    public TeamLogoAdapter teamLogoAdapter ;

    public void Setup (int teamId) {
        extFrame.color = MELTANIAUtil.GetColorPrincipalTeam(teamId);
        teamNameBackground.color = MELTANIAUtil.GetColorPrincipalTeam(teamId);
        // The shown name is first and last name joined by a space.
        teamName.text = MELTANIAUtil.getTeamFirstName(teamId) + " " + MELTANIAUtil.getTeamLastName(teamId);
        teamName.color = MELTANIAUtil.getColorContrastePrincipalTeam (teamId);
        background.color = MELTANIAUtil.GetColorSecundarioTeam (teamId) ;
        this.teamLogoAdapter.Setup (teamId);
    }
}
