/*
 * Fills one mission row: the numbered or special title, level stars, progress, reward and a
 * team-coloured or special background. Completed rows show a tick, and selection rows show the
 * arrow; both hide progress and reward.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class ItemListadoMisiones : MonoBehaviour {

    public Text txTitulo;
    public Text txProgreso;
    public Text txReward;
    public Image background;

    public GameObject[] stars;

    public Color backColorEspecial;

    public GameObject tickCompletado;
    public GameObject flechaSeleccion;

    public void Init (DailyRewardMission mision, int indexMision, bool isForSelection = false) {

        // TITULO
        string titulo = I18NDictionary.Get("daily_rewards_mission_title_"+ mision.type);
        // The localized title uses $$$ as the slot for the required amount, so a required 3 prints
        // 3.
        titulo = titulo.Replace("$$$", mision.quantityRequired.ToString());

        string numero = mision.isSpecial ? I18NDictionary.Get("mision_especial") : I18NDictionary.Get("mision") + " " + indexMision;
        txTitulo.text = numero + ": <color='#ffffffaa'>" + titulo + " </color>" ;


        // ESTRELLAS
        for (int k = 0; k < stars.Length; k++) {
            // Stars are shown up to the level: level 2 with three stars shows the first two.
            stars[k].SetActive( k < mision.level );
        }

        // PROGRESO
        this.txProgreso.text = "<color='#ffffffaa'>" + mision.quantity + "</color>/" + mision.quantityRequired;

        // REWARD
        this.txReward.text = I18NDictionary.Get("Recompensa") + ": <color='#ffffffaa'>" + mision.GetRecompensaString() + "</color>";

        // COLOR
        Color primario = MELTANIAUtil.GetColorPrincipalTeam(User.instance.GetFranchiseID());
        this.background.color = mision.isSpecial ? this.backColorEspecial : primario;

        // TICK COMPLETADA
        this.tickCompletado.SetActive(mision.completa);

        // Flecha seleccion
        this.flechaSeleccion.SetActive(isForSelection);

        this.txReward.gameObject.SetActive(!mision.completa && !isForSelection);
        this.txProgreso.gameObject.SetActive(!mision.completa && !isForSelection);
            
    }
}
