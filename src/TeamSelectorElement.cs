/*
 * One team entry in a selector. InitElement paints its colours and name and stores the parent, and
 * OnClick passes teamID back to it.
 */
using UnityEngine;
using UnityEngine.UI ;

public class TeamSelectorElement : MonoBehaviour {
    public Image imgTopBackground;
    public Image imgBotBackground ; 
    public Text txName;
    public Text txSurname;

    public int teamID;

    private TeamSelectorAdapter parent ;

    /// <summary>
    /// teamID must be set before this call, and OnClick needs this call first.
    /// </summary>
    public void InitElement (TeamSelectorAdapter _parent )
    {
        imgTopBackground.color = MELTANIAUtil.GetColorPrincipalTeam(teamID);
        imgBotBackground.color = MELTANIAUtil.GetColorSecundarioTeam(teamID);
        txName.text = MELTANIAUtil.getTeamFirstName (teamID);
        txSurname.text = MELTANIAUtil.getTeamLastName (teamID);

        this.parent = _parent ;
    }

    public void OnClick () {
        this.parent.OnSelectElemento (teamID) ;
    }
}
