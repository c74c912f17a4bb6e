/*
 * Drives the daily rewards overlay from User.instance.dailyRewardsData. It shows one of four
 * screens: a countdown while there are no missions, a just-completed notice, the collect screen,
 * or the mission list with its replace sub-screen. OnEnable and Reload choose the screen. Setup
 * then resets the shared parts and calls one Setup* method, which shows a block and records
 * currentSection, and Update refreshes that section's timers. ReplaceSlot and GetReward call
 * ServicesDailyRewards, whose callbacks rebuild the data and call Reload.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardOverlayController : MonoBehaviour {

    /// <summary>
    /// Set on every OnEnable; the service callbacks and the home button reach the overlay through
    /// it.
    /// </summary>
    public static DailyRewardOverlayController instance;
    
    private enum Sections {
        None,
        Waiting,
        Finished,
        Recoger,
        Missions
    }
    
    [Header("Bloques")]
    public GameObject WaitingBlock; // pantalla de espera
    public GameObject Finished1Block; // pantalla de completadas
    public GameObject RecogerBlock;
    public GameObject MisionesBlock; // pantalla de misiones
    public GameObject ReemplazarBlock;

    [Header("Generales")]
    public GameObject goHeader;
    public Text txHeaderTitle;
    public TeamLogoAdapter logo;
    public GameObject btnClose;
    public Image[] ElementosTintables;
    
    [Header("Bloque Esperando")]
    public Text txTiempoRestanteEspera;

    [Header("Bloque Misiones")]
    public GameObject goReemplazar;
    public GameObject goReemplazarWaiting;
    public Text txReemplazarTime;
    public GameObject goRewardsFull;
    public GameObject goRewardsHalf;
    public Text txRewardText;
    public CardUI cartaRecompensa;

    public ItemListadoMisiones mision1;
    public ItemListadoMisiones mision2;
    public ItemListadoMisiones mision3;

    [Header("Bloque Reemplazar")]
    public ItemListadoMisiones mision1Reemplazar;
    public ItemListadoMisiones mision2Reemplazar;
    public ItemListadoMisiones mision3Reemplazar;

    [Header("Bloque Esperando")]
    public GameObject goRewardsFullRecoger;
    public GameObject goRewardsHalfRecoger;
    public Text txRewardTextRecoger;
    public CardUI cartaRecompensaRecoger;

    /// <summary>
    /// Written by the Setup* methods and UpdateWaitingTime. Update switches on it, and OnEnable
    /// hides the overlay if it is still None after choosing.
    /// </summary>
    private Sections currentSection = Sections.None;

    /// <summary>
    /// True only until the first OnEnable ends. That first open shows the overlay only when there
    /// is news, while later opens, from the button or a Reload, show whatever state applies.
    /// </summary>
    private bool autoOpen = true;

    /// <summary>
    /// Reruns the section choice after the data changes; autoOpen is false by then, so the manual
    /// branch runs.
    /// </summary>
    public void Reload() {
        this.OnEnable();
    }

    void OnEnable() {

        DailyRewardsManager data = User.instance.dailyRewardsData;
        instance = this;

        this.currentSection = Sections.None;

        // AreAllCompleted goes before AnyJustDone because finishing the last mission also flags it
        // just done. AnyNewMission clears its flag, so new missions open the overlay once.
        if (autoOpen && !data.IsWaiting()) {

            if (data.AreAllCompleted()) {
                Setup(Sections.Recoger);
            } else if (data.AnyJustDone()) {
                Setup(Sections.Finished);
            } else if (data.AnyNewMission()) {
                Setup(Sections.Missions);
            }
        }
        else if (!autoOpen) {
            // es para portadaapp de boton y no automatico, si es un boton y vemos esta pantalla, queremos ver lo que toque, sea cual sea
            if(data.missions.Count > 0) {
                if (data.AreAllCompleted()) {
                    Setup(Sections.Recoger);
                }
                else if (data.AnyJustDone())
                {
                    Setup(Sections.Finished);
                }
                else
                {
                    Setup(Sections.Missions);
                }
            }
            else {
                // si me ha pasado tiempo, pedimos los datos y ocultamos (para que nada más cargar me salga ya la data fresca)
                if (data.nextDay < System.DateTime.Now) {
                    ServicesDailyRewards.GetData();
                    this.HideBlocks();
                    return;
                }
                else {
                    this.Setup(Sections.Waiting);
                }
            }

        }

        if (this.currentSection == Sections.None) {
            this.Hide();
        }

        this.autoOpen = false;

    }

    /// <summary>
    /// HideBlocks runs before the section method, so each section starts with every block off and
    /// the close button and header back on.
    /// </summary>
    void Setup(Sections section) {

        this.SetupGeneralItems();

        this.ApplyColores();

        this.HideBlocks();

        switch (section) {
            case Sections.Waiting:
                this.SetupWaiting();
                break;
            case Sections.Finished:
                this.SetupCompletada();
                break;
            case Sections.Recoger:
                this.SetupRecoger();
                break;
            case Sections.Missions:
                this.SetupMisiones();
                // Only the mission list offers replacement, so a video is requested here before
                // ReplaceSlot calls ShowVideo.
                FyberPRINOTRA.instance.RequestVideo();
                break;
        }
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }

    void Update() {
        switch (this.currentSection) {
            case Sections.Waiting:
                this.UpdateWaitingTime();
                break;
            case Sections.Finished:
                break;
            case Sections.Recoger:
                break;
            case Sections.Missions:
                this.UpdateReemplazarButton();
                break;
        }
    }

    /// <summary>
    /// Also restores btnClose and goHeader, which SetupRecoger and ShowReemplazar turn off.
    /// </summary>
    void HideBlocks() {
        this.WaitingBlock.SetActive(false);
        this.Finished1Block.SetActive(false);
        this.RecogerBlock.SetActive(false);
        this.MisionesBlock.SetActive(false);
        this.ReemplazarBlock.SetActive(false);

        this.btnClose.SetActive(true);
        this.goHeader.SetActive(true);
    }

    void SetupGeneralItems() {

        DailyRewardsManager data = User.instance.dailyRewardsData;

        if (data.IsSpecial()) {
            this.txHeaderTitle.text = I18NDictionary.Get("daily_rewards_special_title");
        }
        else {
            this.txHeaderTitle.text = I18NDictionary.Get("daily_rewards_title");
        }

        this.logo.Setup(User.instance.GetFranchiseID());
    }

    void SetupWaiting() {

        this.currentSection = Sections.Waiting;

        this.WaitingBlock.SetActive(true);
        this.UpdateWaitingTime();
    }

    void SetupMisiones() {

        this.currentSection = Sections.Missions;

        this.MisionesBlock.SetActive(true);

        DailyRewardsManager data = User.instance.dailyRewardsData;
        // Assumes at least three missions. Each row gets its mission and its 1-based number.
        this.mision1.Init(data.missions[0], 1);
        this.mision2.Init(data.missions[1], 2);
        this.mision3.Init(data.missions[2], 3);

        // Actualizamos el texto de recompensa en el array
        this.txRewardText.text = data.GetTotalRewardCoins() + " COINS";

        // Comprobamos si hay recompensa de jugador  
        int id = data.GetPlayerRewardID();
        bool hasPlayerReward = (id != DailyRewardsManager.EMPTY_PLAYER_ID);

        this.goRewardsFull.SetActive( hasPlayerReward );
        this.goRewardsHalf.SetActive( !hasPlayerReward );

        // Si hay recompensa de jugador la ponemos
        if (hasPlayerReward) {
            CardData card = CardRepository.Instance.GetCardData(id);
            this.cartaRecompensa.Init(card, false, true);
            // Example: coin rewards of 100 and 50 plus a card give "150 COINS + " followed by the
            // card name.
            this.txRewardText.text += " + " + card.Name;
        }

    }

    void UpdateReemplazarButton() {
        DailyRewardsManager data = User.instance.dailyRewardsData;
        // Replacement unlocks once nextReplace is in the past; until then the waiting variant
        // shows the remaining time.
        bool canReplace = (data.nextReplace < System.DateTime.Now);

        this.goReemplazar.SetActive(canReplace);
        this.goReemplazarWaiting.SetActive(!canReplace);
        this.txReemplazarTime.text = data.nextReplace.RemainingToCompactString();
    }

    void UpdateWaitingTime() {
        DailyRewardsManager data = User.instance.dailyRewardsData;
        this.txTiempoRestanteEspera.text = data.nextDay.RemainingToCompactString();

        // cuando termine esperando, actualizamos datos
        if (data.nextDay < System.DateTime.Now) {
            ServicesDailyRewards.GetData();
            UIOverlayManager.CreateTimedSpinner(0f); 
            this.HideBlocks();
            this.currentSection = Sections.None;
        }
    }

    void SetupCompletada() {

        this.currentSection = Sections.Finished;
        // Clearing the flags keeps the next OnEnable or Reload from choosing Finished again.
        User.instance.dailyRewardsData.ClearJustDone();
        this.Finished1Block.SetActive(true);
    }

    void SetupRecoger() {

        DailyRewardsManager data = User.instance.dailyRewardsData;

        this.currentSection = Sections.Recoger;

        RecogerBlock.SetActive(true);

        // Without btnClose, this screen is left through GetReward.
        this.btnClose.SetActive(false);

        // Actualizamos el texto de recompensa en el array
        Color color = MELTANIAUtil.GetColorPrincipalTeam(User.instance.GetFranchiseID());
        // The label gets a rich-text colour tag built from the team colour; pure red, for example,
        // gives <color=#FF0000>.
        this.txRewardTextRecoger.text = "<color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + I18NDictionary.Get("Recompensa") + "</color> ";
        this.txRewardTextRecoger.text += data.GetTotalRewardCoins() + " COINS";

        // Comprobamos si hay recompensa de jugador  
        int id = data.GetPlayerRewardID();
        bool hasPlayerReward = (id != DailyRewardsManager.EMPTY_PLAYER_ID);

        this.goRewardsFullRecoger.SetActive( hasPlayerReward );
        this.goRewardsHalfRecoger.SetActive( !hasPlayerReward );

        // Si hay recompensa de jugador la ponemos
        if (hasPlayerReward) {
            CardData card = CardRepository.Instance.GetCardData(id);
            this.cartaRecompensaRecoger.Init(card, false, true);
            this.txRewardTextRecoger.text += " + " + card.Name;
        }

    }

    /// <summary>
    /// currentSection stays Missions, so Update keeps refreshing the replace button while this list
    /// shows.
    /// </summary>
    public void ShowReemplazar () {
        MisionesBlock.SetActive(false);
        ReemplazarBlock.SetActive(true);
        goHeader.SetActive(false);
        SetupMisionesReemplazar();
    }

    public void HideReemplazar () {
        MisionesBlock.SetActive(true);
        ReemplazarBlock.SetActive(false);
        goHeader.SetActive(true);
    }

    /// <summary>
    /// Incomplete missions fill rows from the front, and completed ones hide rows from the back, so
    /// rows match DoReplaceSlot's slots. Missions [open, done, open] fill row 0 with mission 1,
    /// hide row 2 and fill row 1 with mission 3; indice keeps the original number.
    /// </summary>
    void SetupMisionesReemplazar () {

        ItemListadoMisiones[] filas = new ItemListadoMisiones[]{
            this.mision1Reemplazar,
            this.mision2Reemplazar,
            this.mision3Reemplazar
        };
        int p = 0;
        int indice = 0;
        int desactivar = filas.Length - 1;

        // actualizamos todo este jaleo y dependiendo de las recogidas, ocultamos los que lleven esa consigna 
        DailyRewardsManager data = User.instance.dailyRewardsData;
        foreach (DailyRewardMission m in data.missions) {
            if (!m.completa) {
                filas[p++].Init(m, indice+1, true);
            } else {
                filas[desactivar--].gameObject.SetActive(false);
            }
            indice++;
        }

    }

    /// <summary>
    /// Alpha is forced to 1 so the tint is opaque.
    /// </summary>
    void ApplyColores() {

        // Pintamos los elementos tintables
        Color color = MELTANIAUtil.GetColorPrincipalTeam(User.instance.GetFranchiseID());
        foreach (Image img in this.ElementosTintables) {
            img.color = new Color(color.r, color.g, color.b, 1);
        }

    }

    /// <summary>
    /// Only slots 0, 1 and 2 show a video; the spinner is created for any value.
    /// </summary>
    public void ReplaceSlot(int slot) {

        SoundMenu.instance.ReduceMusicVolume();
        UIOverlayManager.CreateTimedSpinner(0f);

        FyberPRINOTRA fyberManager = FyberPRINOTRA.instance;

        if (slot == 0) {
            fyberManager.ShowVideo(ReplaceSlot0);
        }
        if (slot == 1) {
            fyberManager.ShowVideo(ReplaceSlot1);
        }
        if (slot == 2) {
            fyberManager.ShowVideo(ReplaceSlot2);
        }

        SoundMenu.instance.RestoreMusicVolume();
        
    }

    /// <summary>
    /// These wrappers bind the slot number, so the replace request runs only when ShowVideo invokes
    /// them.
    /// </summary>
    void ReplaceSlot0() {
        DoReplaceSlot(0);
    }

    void ReplaceSlot1() {
        DoReplaceSlot(1);
    }

    void ReplaceSlot2() {
        DoReplaceSlot(2);
    }

    /// <summary>
    /// slot counts only incomplete missions: with [done, open, open], slot 1 selects the third
    /// mission. A slot past the last open mission sends nothing, and ReplaceCB's Reload redraws the
    /// overlay.
    /// </summary>
    void DoReplaceSlot(int slot) {
        // buscamos esta misión en las activas (no completadas) y hacemos la peti de reemplazo
        int indice = 0;
        foreach (DailyRewardMission m in User.instance.dailyRewardsData.missions) {
            if (!m.completa) {
                if (indice == slot) {
                    ServicesDailyRewards.Replace(m);
                    break;
                }
                indice++;
            }
        }

        this.HideBlocks();
    }

    /// <summary>
    /// The overlay stays hidden and the spinner stays up until RewardCB applies the result and
    /// calls Reload.
    /// </summary>
    public void GetReward() {
        ServicesDailyRewards.ReceiveReward();
        UIOverlayManager.CreateTimedSpinner(0f); // Mostramos un spinner mientras esperamos
        this.Hide();
    }

}
