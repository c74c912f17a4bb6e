/*
 * Shows an incoming challenge. Awake registers the overlay as the instance and hides the banner.
 * AceptarReto passes the stored sender ID to FriendRequestManager. RechazarReto cancels the
 * request, restores the banner, clears the instance and destroys the overlay. PonerRango draws the
 * division badge the same way Amigo.SetupDivision does.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIOverlayHasSidoRetado : MonoBehaviour
{
	public static UIOverlayHasSidoRetado instance;
	public Text nombreUsuario;

	public Image topDivisionImage;
	public Image normalDivisionImage;
	public Text divisionText;

	/// <summary>
	/// Null until SetFBID is called.
	/// </summary>
	string ID;

	private void Awake()
	{
		instance = this;
		if(Banner.instance != null){
			Banner.instance.OcultarBanner ();
		}
	}

	public void AceptarReto (){
		FriendRequestManager.GetInstance ().AcceptMatchRequest (ID);
	}
		
	public void RechazarReto (){
		FriendRequestManager.GetInstance ().CancelRequest();
		if(Banner.instance != null){
			Banner.instance.MostrarBanner ();
		}
		// Cleared before Destroy, which only runs at the end of the frame, so instance checks see
		// the overlay as closed at once.
		instance = null;
		Destroy (gameObject);
	}

	public void PonerNombreUsuario(string nombre){
		nombreUsuario.text = nombre;
	}

	public void PonerRango(int division)
	{
		DivisionManager divisionManager = DivisionManager.instance;
		if (divisionManager.IsMaxDivision(division))
		{
			topDivisionImage.gameObject.SetActive(true);
			normalDivisionImage.gameObject.SetActive(false);
			divisionText.gameObject.SetActive(false);
		}
		else
		{
			topDivisionImage.gameObject.SetActive(false);
			normalDivisionImage.gameObject.SetActive(true);

			normalDivisionImage.color = divisionManager.GetColor(division);

			divisionText.gameObject.SetActive(true);
			divisionText.text = division.ToString();
			divisionText.color = Color.white;
		}
	}

	public void SetFBID(string friendRequestIdFB){
		ID = friendRequestIdFB;
	}
}
