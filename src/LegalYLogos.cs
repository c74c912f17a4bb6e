/*
 * Registers itself as instance on Start; OnLogosEnd sets done and shows the spinner.
 */
using UnityEngine;

public class LegalYLogos : MonoBehaviour {

    public GameObject spinner ;

    public static LegalYLogos instance;

    public bool done = false;

	// Use this for initialization
	void Start () {
        instance = this;
	}
	
    public void OnLogosEnd () {
        done = true;
        this.spinner.SetActive(true);
    }
}
