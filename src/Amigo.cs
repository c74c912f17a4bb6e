/*
 * Drives one friend row on the friends screen. Setup fills in the name, division badge, ID and
 * status, and loads the picture in the background. FriendManager then keeps the status current
 * through SetStatus and the public UI fields. RetarAmigo challenges the friend: it slides
 * objetosADesplazar to referencia, starts a 30-second timeout and asks FriendRequestManager to
 * send the request. CancelarReto undoes this and slides the row back. The matchLaunch, retado and
 * transport fields hold the state these steps share.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Amigo : MonoBehaviour {

	delegate void LoadPictureCallback(Texture2D texture);
    public Image Amigo_Offline;
	public Button retar;
	public Text Status;
	public Text nombre;
	public Image foto;

	public Image topDivisionImage;
	public Image normalDivisionImage;
	public Text divisionText;

	public GameObject objetosADesplazar;
    public GameObject referencia;
	public GameObject referenciaPaTras;
	public GameObject cancelar;

	/// <summary>
	/// True while this row has an outgoing challenge. FriendManager cancels the challenge if the
	/// friend goes offline while this is set.
	/// </summary>
	public bool retado;

	private string ID =  string.Empty;
	/// <summary>
	/// This is compared with a squared distance, so the real stopping distance is about 0.224 units
	/// (the square root of 0.05).
	/// </summary>
	private float marginFinalPosition = 0.05f;
	/// <summary>
	/// When false, CancelarReto only slides the row back and leaves the buttons and the request
	/// alone.
	/// </summary>
	private bool matchLaunch = false;
	/// <summary>
	/// Zero means offline; IsOnline counts any other value as online.
	/// </summary>
	private int status;
	private int division;
	private CanvasGroup canvasGroup;
	/// <summary>
	/// The running slide coroutine. It is kept so a new slide can stop the old one; otherwise two
	/// slides would fight over the same position.
	/// </summary>
	private Coroutine transport;

	private void Start(){
		status = 0;
		canvasGroup = GetComponent<CanvasGroup> ();
		// The row starts invisible and fades to full opacity over one second.
		canvasGroup.alpha = 0f;
		StartCoroutine (FadeTo (1.0f, 1.0f));
	}

	public void SetID(string newID){
		this.ID = newID;
	}

	public string GetID(){
		return this.ID;
	}

	public void SetDivision(int newDivision){
		division = newDivision;
	}

	public int GetDivision(){
		return division;
	}

	public int GetStatus(){
		return status;
	}

	public bool IsOnline() {
		return status != 0;
	}

	public void SetStatus(int newStatus){
		this.status = newStatus;
	}

	public void RetarAmigo(){
		matchLaunch = true;
		this.retar.gameObject.SetActive (false);
		this.retado = true;
		if (transport != null)
			StopCoroutine (transport);
		// The cancel button appears only once the slide reaches referencia.
		transport = StartCoroutine(TransportButtonTo(referencia.transform, ActiveCancelButton));
		// After 30 seconds TimeOutReto calls CancelarReto, unless CancelarReto has already
		// cancelled this invoke.
		Invoke ("TimeOutReto", 30.0f);

		// On success, FriendManager disables scrolling and the challenge buttons of every other
		// row. On failure the challenge is undone at once.
		if(FriendRequestManager.GetInstance().SendMatchRequest(ID, this))
			FriendManager.instance.DesactivarReto(ID, true);
		else
			CancelarReto ();



	}

	public void AceptarReto (){
		FriendRequestManager.GetInstance().AcceptMatchRequest(ID);
	}
		
	public void CancelarReto(){
		// The timeout is cancelled first so a manual cancel is not followed by a second, timed
		// one.
		CancelInvoke ("TimeOutReto");
		if (matchLaunch) {
			this.cancelar.SetActive (false);
			this.retar.gameObject.SetActive (true);
			FriendManager.instance.DesactivarReto(ID, false);
			FriendRequestManager.GetInstance ().CancelRequest ();
			this.retado = false;
			if (transport != null)
				StopCoroutine (transport);
			matchLaunch = false;
		}
		// The row slides back even when no challenge was launched.
		transport = StartCoroutine (TransportButtonTo (this.referenciaPaTras.transform, null));
	}

	private void ActiveCancelButton(){
		this.cancelar.SetActive (true);
	}

	/// <summary>
	/// Only x moves, to the reference's x. t grows by 5 × deltaTime each frame: at 60 fps that is
	/// about 0.083, so t passes 1 after about 12 frames and Lerp lands on the target.
	/// </summary>
	private IEnumerator TransportButtonTo(Transform reference, System.Action callback = null){
		
		int speed = 5;
		float time = 0.0f;
		Vector2 finalPosition = new Vector2 (reference.position.x, this.objetosADesplazar.transform.position.y);
		while (!IsOnFinishPosition (finalPosition)) {
			time += Time.deltaTime * speed;
			this.objetosADesplazar.transform.position = Vector2.Lerp (this.objetosADesplazar.transform.position, finalPosition, time);
			yield return new WaitForEndOfFrame ();
		}

		if (callback != null)
			callback ();
	}
	

	private bool IsOnFinishPosition(Vector2 finalPosition){
		return (((Vector2) this.objetosADesplazar.transform.position) - finalPosition).sqrMagnitude <= marginFinalPosition;
	}
		
	public void increaseAlpha(float amount){
		this.canvasGroup.alpha += amount;
	}

	public void Setup(FacebookFriendData friend){
		this.nombre.text = friend.name.ToUpper();
		division = friend.division;
		this.SetupDivision (friend.division);
		this.SetID(friend.id);
		this.SetStatus (friend.status);
		// For example, id "42" names the GameObject "Amigo42".
		name = "Amigo" + friend.id;

		if (!string.IsNullOrEmpty(friend.img)) {
			StartCoroutine (LoadPictureEnumerator (friend.img, delegate (Texture2D pictureTexture) {
				// The sprite covers the whole texture, with its pivot at the bottom-left corner.
				this.foto.sprite = Sprite.Create(pictureTexture, new Rect(0, 0, pictureTexture.width, pictureTexture.height), new Vector2(0, 0));
			}));
		}
			
	}


	private IEnumerator LoadPictureEnumerator( string url, LoadPictureCallback callback ) {
		WWW www = new WWW( url );
		yield return www;
		// If the download fails, the callback is skipped and the photo keeps its current sprite.
		if (string.IsNullOrEmpty(www.error))
			callback(www.texture);
	}

	public void SetPosition(Transform reference){
		transform.SetParent (reference);
		transform.localScale = new Vector3 (1.13f, 1.13f, 1.13f);
	}

	/// <summary>
	/// The top division shows only the top badge. Every other division shows a badge tinted by
	/// DivisionManager with the number in white.
	/// </summary>
	public void SetupDivision(int newDivision)
	{
		division = newDivision;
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
			
			normalDivisionImage.color = divisionManager.GetColor(newDivision);
			divisionText.gameObject.SetActive(true);
			divisionText.text = newDivision.ToString();
			divisionText.color = Color.white;
		}
	}

	void TimeOutReto(){
		CancelarReto ();
	}

	private IEnumerator FadeTo (float aValue, float aTime) {
		float alpha = canvasGroup.alpha;
		// t advances by deltaTime / aTime, so the fade lasts about aTime seconds. The loop exits
		// before t reaches 1, so the final assignment sets the exact target.
		for (float t=0.0f;t < 1.0f;t+=Time.deltaTime/aTime) {
			canvasGroup.alpha = Mathf.Lerp(alpha,aValue,t);
			yield return null;
		}
		canvasGroup.alpha = aValue;
	}



}
