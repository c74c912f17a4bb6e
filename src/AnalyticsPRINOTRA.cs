/*
 * Sends the game's screen views, gameplay events, purchases and user ID to a Google Analytics V3
 * tracker through static methods, so any code can report without holding a reference. Awake copies
 * the GoogleAnalyticsV3 component from the same GameObject into a static field, and every static
 * method reads that field, so one instance must have woken before any call. Each event method
 * builds one hit with a category, action, label, value and numbered custom dimensions and metrics;
 * most then echo to the Unity console when the log flag is on. The slots follow one layout:
 * dimension 1 is the division and 2 the subdivision; metric 1 is coins won, 3 the user's coins, 4
 * the user's players and 5 players won. Awake also starts two one-shot timers, and several methods
 * use PlayerPrefs flags so their events are sent only once until those prefs are cleared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Unity adds a GoogleAnalyticsV3 when this component is added to a GameObject, so the GetComponent
/// call in Awake has a tracker to find on the same object.
/// </summary>
[RequireComponent(typeof(GoogleAnalyticsV3))]
public class AnalyticsPRINOTRA : MonoBehaviour {
	public AnalyticsPRINOTRA() {
		
	} // AnalyticsPRINOTRA()//constructor
	
	//////= FIELDS =//////
	private static bool																			log = false;													// Set to true to debug
	/// <summary>
	/// Static, so the last AnalyticsPRINOTRA to wake decides which tracker every static call uses.
	/// </summary>
	private static GoogleAnalyticsV3											    googleAnalytics = null;										// Google Analytics
	
	//////= METHODS =//////
	//////============================================
	// Awake()
	//     Initialize data
	//////============================================
	private void Awake() {
		// Every static Log or Event method dereferences this field, so it must be set before any
		// of them runs. A call made before any instance has woken finds null and throws a
		// NullReferenceException.
		googleAnalytics = GetComponent<GoogleAnalyticsV3>();
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install the 60-second
		// timer starts. After Espera_Sesenta stores 1, it is never started again. If the app
		// closes before the 60 seconds pass, the flag stays 0 and the next Awake restarts the wait
		// from zero.
		if(PlayerPrefs.GetInt("sesenta")<1){
			StartCoroutine(Espera_Sesenta());
		}
		// Uses its own key and coroutine, so the 180-second timer runs alongside the 60-second
		// one. Either timer can already be done while the other is still pending.
		if(PlayerPrefs.GetInt("cientoOchenta")<1){
			StartCoroutine(Espera_CientoOchenta());
		}
	} // Awake()
	
	//////============================================
	// Log_Home()
	//     Log - Screen
	//////============================================
	public static void Log_Home() 
	{
		// Each screen method sends one screen view with a fixed name, then writes to the console
		// only when log is true. The console text is a separate literal from the screen name, so
		// changing one does not change the other.
		googleAnalytics.LogScreen("Home");
		if(log) 
		{ 
			Debug.Log("Log Home");
		}
	} // Log_Home()
	
	//////============================================
	// Log_Board()
	//     Log - Screen
	//////============================================
	public static void Log_Board() 
	{
		// Reported under the screen name Board. Screen hits carry only this name, with no
		// dimensions or metrics.
		googleAnalytics.LogScreen("Board");
		if(log) 
		{ 
			Debug.Log("Log Board");
		}
	} // Log_Board()
	
	//////============================================
	// Log_Selection()
	//     Log - Screen
	//////============================================
	public static void Log_Selection() 
	{
		// The screen name sent is Line_up, not the method name. Reports are grouped by this
		// string.
		googleAnalytics.LogScreen("Line_up");
		if(log) 
		{ 
			Debug.Log("Line_up");
		}
	} // Log_Selection()
	
	//////============================================
	// Log_Packs()
	//     Log - Screen
	//////============================================
	public static void Log_Packs() 
	{
		// Log_Packs reports the screen name Store.
		googleAnalytics.LogScreen("Store");
		if(log) 
		{ 
			Debug.Log("Store");
		}
	} // Log_Packs()

	public static void LogPremiumPacks() 
	{
		// Store_Premium is a separate name from Store, so premium and normal store views are
		// counted apart.
		googleAnalytics.LogScreen("Store_Premium");
		if(log) 
		{ 
			Debug.Log("Store");
		}
	} // LogPremiumPacks()
	
	//////============================================
	// Log_Win_Star()
	//     Log - Screen
	//////============================================
	public static void Log_Win_Star() 
	{
		// One screen name, Won_Lost_Star, is sent whatever the caller's situation, because the
		// method takes no arguments.
		googleAnalytics.LogScreen("Won_Lost_Star");
		if(log) 
		{ 
			Debug.Log("Won_Lost_Star");
		}
	} // Log_Win_Star()
	
	//////============================================
	// Log_Division_up()
	//     Log - Screen
	//////============================================
	public static void Log_Division_up() 
	{
		// This is the screen view. Event_Division_up sends the matching Achievement event, which
		// carries the division numbers.
		googleAnalytics.LogScreen("Division_up");
		if(log) 
		{ 
			Debug.Log("Log Division_Up");
		}
	} // Log_Division_up()
	
	//////============================================
	// Log_You_win()
	//     Log - Screen
	//////============================================
	public static void Log_You_win() 
	{
		// Screen view only. Result events with scores are sent by the Event_Finish_Game methods.
		googleAnalytics.LogScreen("You_win");
		if(log) 
		{ 
			Debug.Log("Log You_win");
		}
	} // Log_You_win()
	
	//////============================================
	// Log_You_lose()
	//     Log - Screen
	//////============================================
	public static void Log_You_lose() 
	{
		googleAnalytics.LogScreen("You_lose");
		if(log) 
		{ 
			Debug.Log("Log you_lose");
		}
	} // Log_You_lose()
	
	//////============================================
	// Collection()
	//     Log - Screen
	//////============================================
	public static void Collection() 
	{
		// Reported as Colection, the same spelling Event_Collection_Completed uses in its action.
		// Reports keyed on that text rely on it staying unchanged.
		googleAnalytics.LogScreen("Colection");
		if(log) 
		{ 
			Debug.Log("Colection");
		}
	} // Collection()
	
	//////= EVENTS =//////

	//////============================================
	// Event_Begin_Tutorial()
	//     Event
	//////============================================
	public static void Event_Begin_Tutorial(string Fb_Anonimous, string Refered_NotRefered)
	{
		// Dimension 1, which other methods fill with the division number, is set here to the fixed
		// string "20". Dimensions 3 and 5 take the caller's two strings unchanged. The event value
		// is always 0.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction ("Begin_Tutorial").SetEventLabel ("Begin_Tutorial").SetEventValue(0).SetCustomDimension(1,"20").SetCustomDimension(3,Fb_Anonimous).SetCustomDimension(5,Refered_NotRefered));
		if(log) 
		{ 
			Debug.Log("Event_Begin_Tutorial: " + Fb_Anonimous+" "+Refered_NotRefered);
		}
	} // Event_Begin_Tutorial()
	
	//////============================================
	// Event_Finish_Tutorial_Step()
	//     Event
	//////============================================
	public static void Event_Finish_Tutorial_Step(string name_step)
	{
		// The step name goes in the label, so every step is a separate label under the same
		// Finish_Tutorial_Step action.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction ("Finish_Tutorial_Step").SetEventLabel (name_step).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Event_Finish_Tutorial_Step: " + name_step);
		}
	} // Event_Finish_Tutorial_Step()


	//////============================================
	// Event_Initial_Coins()
	//     Event
	//////============================================
	public static void Event_Initial_Coins(int initialCoins, int Coins_Won_Number){
		// initialCoins goes in the event value, and Coins_Won_Number goes in custom metric 1, the
		// coins-won slot used across this class. Metrics are passed as text, so 150 becomes "150".
		// The label is an empty string.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction ("Initial_Coins").SetEventLabel (string.Empty).SetEventValue(initialCoins).SetCustomMetric(1, Coins_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Initial_Coins: "+initialCoins+" "+Coins_Won_Number);
		}
	} // Event_Initial_Coins()

	//////============================================
	// Event_Initial_Players()
	//     Event
	//////============================================
	public static void Event_Initial_Players(int initialPlayers, int Players_Won_Number){
		// Mirrors Event_Initial_Coins for players: initialPlayers goes in the event value, and the
		// players-won count goes in metric 5 as text.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction ("Initial_Players").SetEventLabel (string.Empty).SetEventValue(initialPlayers).SetCustomMetric(5, Players_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Initial_Players: "+initialPlayers+" "+Players_Won_Number);
		}
	} // Event_Initial_Players()

	public static void Event_FB_Connect(int coins_won_number){
		// Dimension 3 is set to the literal "Fb", the same slot Event_Begin_Tutorial fills from
		// its Fb_Anonimous argument. The coins granted go in metric 1. The console line prints no
		// numbers.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction ("FB_connect").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(3,"Fb").SetCustomMetric(1, coins_won_number.ToString()));
		if(log) 
		{ 
			Debug.Log("FB_Connect");
		}
	}

	//////============================================
	// Open_First_Pack()
	//     Event
	//////============================================
	public static void Open_First_Pack(int Division_Number, int Players_Won_Number){
		// The division number goes in dimension 1 as text; for example, division 3 becomes "3".
		// The players gained from the pack go in metric 5.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction ("Open_First_Pack").SetEventLabel ("Open_First_Pack").SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomMetric(5, Players_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Open_First_Pack"+Division_Number.ToString());
		}
	} // Open_First_Pack()


	public static void EventTutorialGameFinished(int points1, int points2){
		// The label is the score joined by a hyphen: points 3 and 1 give "3-1". This hit sets no
		// event value and no custom fields.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction ("Game_Tutorial_Result").SetEventLabel (points1.ToString()+"-"+points2.ToString()));
		if(log) 
		{ 
			Debug.Log("Game_Tutorial_Result: "+points1.ToString()+"-"+points2.ToString());
		}
	}

	public static void Team_Selected(string team){
		// The team string is sent as the label exactly as the caller passes it.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction("Team_Selected").SetEventLabel(team).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Team_Selected: "+team);
		}
	}

	public static void Sixty_secs_ingame(){
		// Espera_Sesenta calls this after 60 seconds and sets its flag only afterwards. A direct
		// call here neither sets nor checks the sesenta flag.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction("60_secs_ingame").SetEventLabel(string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("60_secs_ingame");
		}
	}

	public static void oneHundredAndAighty_secs_ingame(){
		// Called by Espera_CientoOchenta after 180 seconds. Like the 60-second event, it has no
		// once-only guard of its own.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction("180_secs_ingame").SetEventLabel(string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("180_secs_ingame");
		}
	}

	public static void First_game_Finished(){
		// A missing key reads as 0, so the first call sends the hit and stores 1. Every later
		// call, in this or a later session, skips the whole block until PlayerPrefs are cleared.
		// If googleAnalytics is null, the throw happens before the flag is written, so the next
		// call tries again.
		if(PlayerPrefs.GetInt("First_game_Finished")==0){
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction("First_game_Finished").SetEventLabel(string.Empty).SetEventValue(0));
			if(log) 
			{ 
				Debug.Log("First_game_Finished");
			}
			// The flag is written only after the hit has been handed to the tracker. Nothing here
			// calls PlayerPrefs.Save, so the value reaches disk when Unity saves prefs on its own.
			PlayerPrefs.SetInt("First_game_Finished",1);
		}
	}

	public static void First_game_Began(){
		// Uses its own key, separate from First_game_Finished, so each of the two events is sent
		// once on its own schedule.
		if(PlayerPrefs.GetInt("First_game_Began")==0){
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Onboarding").SetEventAction("First_game_Began").SetEventLabel(string.Empty).SetEventValue(0));
			if(log) 
			{ 
				Debug.Log("First_game_Began");
			}
			PlayerPrefs.SetInt("First_game_Began",1);
		}
	}

	//GAME

	//////============================================
	// Event_Begin_Game()
	//     Event
	//////============================================
	public static void Event_Begin_Game(int Division_Number, int SubDivision_Number, int Coins_User_Number, int Players_User_Number,int SpecialRule)
	{
		// The label is the special rule number when SpecialRule is positive, otherwise the text
		// Begin_Game. For example, 2 gives "2", while 0 or -1 give "Begin_Game". Division and
		// subdivision go in dimensions 1 and 2; the user's current coins and players go in metrics
		// 3 and 4.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Begin_Game").SetEventLabel (SpecialRule>0?SpecialRule.ToString():"Begin_Game").SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomDimension(2,SubDivision_Number.ToString()).SetCustomMetric(3,Coins_User_Number.ToString()).SetCustomMetric(4,Players_User_Number.ToString()));
		if(log) 
		{ 
			// SpecialRule is not printed here, so the console line can't tell a special-rule game
			// from a normal one.
			Debug.Log("Begin_Game: "+Division_Number+" "+SubDivision_Number+" "+Coins_User_Number+" "+Players_User_Number);
		}
	} // Event_Begin_Game()

	//////============================================
	// Event_Begin_Game_with_bot()
	//     Event
	//////============================================
	public static void Event_Begin_Game_with_bot(){
		// No dimensions or metrics. The label repeats the action name.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Begin_Game_with_Bot").SetEventLabel ("Begin_Game_with_Bot").SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Begin_Game_with_bot");
		}
	} // Event_Begin_Game_with_bot()

	//////============================================
	// Event_Begin_Game_Friend()
	//     Event
	//////============================================
	public static void Event_Begin_Game_Friend()
	{
		// Same Game category as the other game-start events, but with an empty label. The console
		// text says with_friend while the action sent is Begin_Game_Friend.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Begin_Game_Friend").SetEventLabel (string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Begin_Game_with_friend");
		}
	} // Event_Begin_Game_Friend()

	//////============================================
	// Event_Movement_in_game()
	//     Event
	//////============================================
	public static void Event_Movement_in_game(int movement){
		// The movement number is sent as the label text, e.g. 7 becomes "7". The value stays 0, so
		// movements are counted by label, not summed.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Movement_in_game").SetEventLabel ((movement.ToString())).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Movement_in_game "+movement.ToString());
		}
	} // Event_Movement_in_game()

	//////============================================
	// Event_Finish_Game()
	//     Event
	//////============================================
	public static void Event_Finish_Game(int points1, int points2, int Division_Number, int SubDivision_Number, string Abandoned_NotAbandoned, int Coins_Won_Number)
	{
		// The label is the score, e.g. 2 and 0 give "2-0". Division and subdivision go in
		// dimensions 1 and 2, the abandon string goes unchanged in dimension 4, and coins won go
		// in metric 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Finish_Game").SetEventLabel (points1.ToString()+"-"+points2.ToString()).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomDimension(2,SubDivision_Number.ToString()).SetCustomDimension(4,Abandoned_NotAbandoned).SetCustomMetric(1,Coins_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Finish_Game: "+Division_Number+" "+SubDivision_Number+" "+Abandoned_NotAbandoned+" "+Coins_Won_Number);
		}
	} // Event_Finish_Game()

	//////============================================
	// Event_Finish_Game_Lost()
	//     Event
	//////============================================
	public static void Event_Finish_Game_Lost(int Division_Number, int SubDivision_Number, string Abandoned_NotAbandoned)
	{
		// Unlike Event_Finish_Game, there is no score label and no coins metric. It carries only
		// the division pair and the abandon string in dimension 4.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Finish_Game_Lost").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomDimension(2,SubDivision_Number.ToString()).SetCustomDimension(4,Abandoned_NotAbandoned));
		if(log) 
		{ 
			Debug.Log("Finish_Game_Lost: "+Division_Number+" "+SubDivision_Number+" "+Abandoned_NotAbandoned);
		}
	} // Event_Finish_Game_Lost()

	//////============================================
	// Event_Finish_Game_Won()
	//     Event
	//////============================================
	public static void Event_Finish_Game_Won(int Division_Number, int SubDivision_Number)
	{
		// Carries only the division and subdivision in dimensions 1 and 2. Score and coins are
		// reported separately by Event_Finish_Game.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Finish_Game_Won").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomDimension(2,SubDivision_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Finish_Game_Won: "+Division_Number+" "+SubDivision_Number);
		}
	} // Event_Finish_Game_Won()

	public static void Event_Abandoned_Game(){
		// A bare Game event with no dimensions. Event_Finish_Game and Event_Finish_Game_Lost
		// report abandonment through dimension 4 instead.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Abandoned_Game").SetEventLabel (string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Event_Abandoned_Game");
		}
	}

	public static void Event_Game_Won_Begin_First(){
		// A bare event with no dimensions or metrics. Its counterpart for a loss is
		// Event_Game_Lost_Begin_First further down.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Game_Won_Begin_First").SetEventLabel (string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Game_Won_Begin_First");
		}
	}

	//////============================================
	// Event_Finish_Game_Draw()
	//     Event
	//////============================================
	public static void Event_Finish_Game_Draw(int Division_Number, int SubDivision_Number)
	{
		// Same shape as Event_Finish_Game_Won: an empty label and the division pair in dimensions
		// 1 and 2.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Finish_Game_Draw").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomDimension(2,SubDivision_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Finish_Game_Draw: "+Division_Number+" "+SubDivision_Number);
		}
	} // Event_Finish_Game_Draw()

	//////============================================
	// Movement_time_out()
	//     Event
	//////============================================
	public static void Movement_time_out(int Division_Number, int SubDivision_Number)
	{
		// Sent under Game with the division pair, so timeouts can be counted per division and
		// subdivision.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Movement_time_out").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomDimension(2,SubDivision_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Movement_time_out: "+Division_Number+" "+SubDivision_Number);
		}
	} // Movement_time_out()



	//ACHIEVEMENTS

	//////============================================
	// Event_Division_up()
	//     Event
	//////============================================
	public static void Event_Division_up(int Division_Number, int SubDivision_Number)
	{
		// Achievement events share the dimension 1 and 2 layout of the Game events. Their console
		// line omits the numbers.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Achievement").SetEventAction ("Division_up").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomDimension(2,SubDivision_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Division_Up");
		}
	} // Event_Division_up()
	
	//////============================================
	// Event_Division_down()
	//     Event
	//////============================================
	public static void Event_Division_down(int Division_Number, int SubDivision_Number)
	{
		// Mirror of Event_Division_up with the action Division_down. The numbers passed are those
		// supplied by the caller.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Achievement").SetEventAction ("Division_down").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomDimension(2,SubDivision_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Division_Down");
		}
	} // Event_Division_down()

	//////============================================
	// Event_Get_Price_End_Season()
	//     Event
	//////============================================
	public static void Event_Get_Price_End_Season(int Division_Number_price, int Coins_Won_Number, int Coins_User_Number, int Players_User_Number, int Players_Won_Number)
	{
		// The prize division goes in dimension 1. Metrics 1 and 5 hold the coins and players just
		// won, and metrics 3 and 4 the user's totals, matching the slots Event_Begin_Game uses.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Achievement").SetEventAction ("Get_Price_End_Season").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number_price.ToString()).SetCustomMetric(1,Coins_Won_Number.ToString()).SetCustomMetric(3,Coins_User_Number.ToString()).SetCustomMetric(4,Players_User_Number.ToString()).SetCustomMetric(5, Players_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Get_Price_End_Season");
		}
	} // Event_Get_Price_End_Season()

	//////============================================
	// Event_Begin_Season_Message()
	//     Event
	//////============================================
	public static void Event_Begin_Season_Message(int Division_begin_Seasone, int Coins_Won_Number, int Coins_User_Number, int Players_User_Number, int Players_Won_Number)
	{
		// Uses the same metric layout as Event_Get_Price_End_Season, with the season's starting
		// division in dimension 1. The action string is sent exactly as written.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Achievement").SetEventAction ("Event_Begin_Season_Messag").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_begin_Seasone.ToString()).SetCustomMetric(1,Coins_Won_Number.ToString()).SetCustomMetric(3,Coins_User_Number.ToString()).SetCustomMetric(4,Players_User_Number.ToString()).SetCustomMetric(5, Players_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Begin_Season_Message");
		}
	} // Event_Begin_Season_Message()

	//////============================================
	// Event_Begin_Legend_Division()
	//     Event
	//////============================================
	public static void Event_Begin_Legend_Division(int price, int Division_Number_Price_End_Season, int Coins_Won_Number, int Coins_User_Number, int Players_User_Number, int Players_Won_Number)
	{
		// The price argument becomes the label as text, and the end-of-season division goes in
		// dimension 1. The metrics follow the same layout as the other season events.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Achievement").SetEventAction ("Event_Begin_Legend_Division").SetEventLabel (price.ToString()).SetEventValue(0).SetCustomDimension(1,Division_Number_Price_End_Season.ToString()).SetCustomMetric(1,Coins_Won_Number.ToString()).SetCustomMetric(3,Coins_User_Number.ToString()).SetCustomMetric(4,Players_User_Number.ToString()).SetCustomMetric(5, Players_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Begin_Legend_Division");
		}
	} // Event_Begin_Legend_Division()

	//////============================================
	// Event_Collection_Completed()
	//     Event
	//////============================================
	public static void Event_Collection_Completed(string prize, int Coins_Won_Number, int Players_Won_Number, int Division_Number)
	{
		// The prize string is the label, as passed. The division goes in dimension 1, coins won in
		// metric 1 and players won in metric 5.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Achievement").SetEventAction ("Colection_Completed").SetEventLabel (prize).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomMetric(1,Coins_Won_Number.ToString()).SetCustomMetric(5, Players_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Colection_Completed");
		}
	} // Event_Collection_Completed()

	//PAYMENTS

	//////============================================
	// EventPackBoughtWithCoins()
	//     Event
	//////============================================

	static void EventPackBoughtWithCoins(string type, int Coins_Lost_Number, int division_number){
		// Shared by Event_Buyed_pack_Coins and EventPremiumPackBoughtWithCoins. The type string
		// becomes the action, so each wrapper gets its own action under Payment. Coins spent go in
		// metric 2, the only use of that slot in this class.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Payment").SetEventAction (type).SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,division_number.ToString()).SetCustomMetric(2,Coins_Lost_Number.ToString()));
		if(log) 
		{ 
			Debug.Log(type+" "+Coins_Lost_Number);
		}
	}
	public static void Event_Buyed_pack_Coins(int Coins_Lost_Number, int division_number)
	{
		// Normal packs are reported with the action Buyed_pack_Coins.
		EventPackBoughtWithCoins("Buyed_pack_Coins", Coins_Lost_Number, division_number);
	} // Event_Buyed_pack_Coins()
	
	public static void EventPremiumPackBoughtWithCoins(int Coins_Lost_Number, int division_number)
	{
		// Premium packs are reported with the action Buyed_premium_pack_Coins, so the two kinds of
		// purchase stay separate in reports.
		EventPackBoughtWithCoins("Buyed_premium_pack_Coins", Coins_Lost_Number, division_number);
	} // EventPremiumPackBoughtWithCoins()

	//////============================================
	// EventClickProductButtonToBuy()
	//     Event
	//////============================================
	public static void EventClickProductButtonToBuy(int numberPacks, int division_number)
	{
		// numberPacks is both the label and the value; 5 packs gives label "5" and value 5, so
		// reports can both group and sum by it. The division still goes in dimension 1, even
		// though it is set before the value in the builder chain.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Payment").SetEventAction ("Clic_Buyed_pack_Cash").SetEventLabel (numberPacks.ToString()).SetCustomDimension(1,division_number.ToString()).SetEventValue(numberPacks));
		if(log) 
		{ 
			Debug.Log("Event_Buyed_pack_cash "+numberPacks);
		}
	} // EventClickProductButtonToBuy()

	//////============================================
	// EventPackOpened()
	//     Event
	//////============================================
	static void EventPackOpened(string type, int division_number, int Players_Won_Number)
	{
		// Shared by the two public pack-opening wrappers. The type string is the action, the
		// division goes in dimension 1 and players won in metric 5.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Payment").SetEventAction (type).SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,division_number.ToString()).SetCustomMetric(5, Players_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log(type);
		}
	}
	public static void Event_Pack_Opened(int division_number, int Players_Won_Number)
	{
		// Normal packs use the action Pack_Opened.
		EventPackOpened("Pack_Opened", division_number, Players_Won_Number);
	} // Event_Pack_Opened()

	public static void EventPremiumPackOpened(int division_number, int Players_Won_Number)
	{
		// Premium packs use the action Pack_Premium_Opened.
		EventPackOpened("Pack_Premium_Opened", division_number, Players_Won_Number);
	} // EventPremiumPackOpened()

	//PLAYERS

	//////============================================
	// Event_Give_User_Players_Pro()
	//     Event
	//////============================================
	public static void Event_Give_User_Players_Pro(int ProCards)
	{
		// The Give_User_Players methods put the card count in the event value rather than a
		// metric, so totals are summed per action. Each rarity has its own action name.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Players").SetEventAction ("Give_User_Players_Pro").SetEventLabel (string.Empty).SetEventValue(ProCards));
		if(log) 
		{ 
			Debug.Log("Event_Give_User_Players_Pro "+ProCards);
		}
	} // Event_Give_User_Players_Pro()

	//////============================================
	// Event_Give_User_Players_Star()
	//     Event
	//////============================================
	public static void Event_Give_User_Players_Star(int StarCards)
	{
		// Same shape as Event_Give_User_Players_Pro, with the count of Star cards as the value.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Players").SetEventAction ("Give_User_Players_Star").SetEventLabel (string.Empty).SetEventValue(StarCards));
		if(log) 
		{ 
			Debug.Log("Event_Give_User_Players_Star "+StarCards);
		}
	} // Event_Give_User_Players_Star()

	//////============================================
	// Event_Give_User_Players_Superstar()
	//     Event
	//////============================================
	public static void Event_Give_User_Players_Superstar(int SuperStarCards)
	{
		// Superstar cards are reported the same way, with their count as the event value.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Players").SetEventAction ("Give_User_Players_Superstar").SetEventLabel (string.Empty).SetEventValue(SuperStarCards));
		if(log) 
		{ 
			Debug.Log("Event_Give_User_Players_Superstar "+SuperStarCards);
		}
	} // Event_Give_User_Players_Superstar()

	//////============================================
	// Event_Give_User_Players_Legend()
	//     Event
	//////============================================
	public static void Event_Give_User_Players_Legend(int LegendCards)
	{
		// Legend cards use the same layout, with the count as the event value.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Players").SetEventAction ("Give_User_Players_Legend").SetEventLabel (string.Empty).SetEventValue(LegendCards));
		if(log) 
		{ 
			Debug.Log("Event_Give_User_Players_Legend "+LegendCards);
		}
	} // Event_Give_User_Players_Legend()

	//////============================================
	// Event_Give_User_Players_Mytic()
	//     Event
	//////============================================
	public static void Event_Give_User_Players_Mytic(int MyticCards)
	{
		// The action is spelled Give_User_Players_Mytic, and reports match on that text.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Players").SetEventAction ("Give_User_Players_Mytic").SetEventLabel (string.Empty).SetEventValue(MyticCards));
		if(log) 
		{ 
			Debug.Log("Event_Give_User_Players_Mytic "+MyticCards);
		}
	} // Event_Give_User_Players_Mytic()

	//////============================================
	// Event_Player_Sold()
	//     Event
	//////============================================
	public static void Event_Player_Sold(int Number_players, int Coins_Won_Number, int Players_sold)
	{
		// The number of players goes in the value, coins earned in metric 1 and players sold in
		// metric 6. Metric 6 is also filled by Finish_Game_Friend with its player_lost count.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Players").SetEventAction ("Player_Sold").SetEventLabel (string.Empty).SetEventValue(Number_players).SetCustomMetric(1,Coins_Won_Number.ToString()).SetCustomMetric(6, Players_sold.ToString()));
		if(log) 
		{
			Debug.Log("Event_Player_Sold: "+Number_players.ToString()+" "+Coins_Won_Number.ToString()+" "+Players_sold.ToString()); 
		}
	} // Event_Player_Sold()

	//////============================================
	// Event_Line_up_Changed_First()
	//     Event
	//////============================================
	public static void Event_Line_up_Changed_First(int Division_Number)
	{
		// Here the division number is sent as the event value instead of dimension 1, so in
		// reports it is summed rather than grouped.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Players").SetEventAction ("Line_up_Changed_First").SetEventLabel (string.Empty).SetEventValue(Division_Number));
		if(log) 
		{ 
			Debug.Log("Line_up_Changed_First "+Division_Number);
		}
	} // Event_Line_up_Changed_First()

	public static void Event_Give_Golden_Card(){
		// Below the max division, the league number is sent; at the max division, legendRank is
		// sent instead. For example, league 4 sends 4, and at the max with legendRank 12 it sends
		// 12. Both DivisionManager.instance and User.instance must exist before this runs.
		int divNumber;
		if(!DivisionManager.instance.IsMaxDivision(User.instance.league)){
			divNumber = User.instance.league;
		}else{
			divNumber = User.instance.legendRank;
		}
		// The chosen number becomes the event value, not dimension 1 as in most division-aware
		// events.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Players").SetEventAction ("Give_Golden_Card").SetEventLabel (string.Empty).SetEventValue(divNumber));
		if(log) 
		{ 
			Debug.Log("Give_Golden_Card "+divNumber);
		}
	}


	//SOCIAL

	//////============================================
	// Event_Coins_won_friend_invited()
	//     Event
	//////============================================
	public static void Event_Coins_won_friend_invited(int Division_Number, int Coins_Won_Number)
	{
		// Sent when invite rewards are granted: the division goes in dimension 1 and coins earned
		// in metric 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Coins_won_friend_invited").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomMetric(1,Coins_Won_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Coins_won_friend_invited");
		}
	} // Event_Coins_won_friend_invited()

	//////============================================
	// Event_Shared_player_achived()
	//     Event
	//////============================================
	public static void Event_Shared_player_achived()
	{
		// Social share events carry only a fixed action. The ones that take a division put it in
		// dimension 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_player_achived").SetEventLabel (string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Event_Shared_player_achived");
		}
	} // Event_Shared_player_achived()

	//////============================================
	// Event_Shared_line_up()
	//     Event
	//////============================================
	public static void Event_Shared_line_up()
	{
		// A fixed Social action with no custom fields.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_line_up").SetEventLabel (string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Event_Shared_line_up");
		}
	} // Event_Shared_line_up()

	//////============================================
	// Event_Shared_division_up()
	//     Event
	//////============================================
	public static void Event_Shared_division_up(int Division_Number)
	{
		// The division number goes in dimension 1 as text.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_division_up").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Shared_division_up");
		}
	} // Event_Shared_division_up()

	//////============================================
	// Event_Shared_players_sold()
	//     Event
	//////============================================
	public static void Event_Shared_players_sold(int Division_Number)
	{
		// Same layout as Event_Shared_division_up, with a different action.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_players_sold").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Shared_players_sold");
		}
	} // Event_Shared_players_sold()

	//////============================================
	// Event_Shared_End_Season()
	//     Event
	//////============================================
	public static void Event_Shared_End_Season(int Division_Number)
	{
		// Sends the hit only. This method writes nothing to the console, even when log is true.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_End_Season").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
	} // Event_Shared_End_Season()

	public static void Event_Shared_Game(int Division_Number)
	{
		// The division goes in dimension 1, like the other share events.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_Game").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Shared_Game");
		}
	} // Event_Shared_Game()

	//////============================================
	// Event_Stars_Ranking_friends_won()
	//     Event
	//////============================================
	public static void Event_Stars_Ranking_friends_won(int Division_Number)
	{
		// The division goes in dimension 1. This method has no console output.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Stars_Ranking_friends_won").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
	} // Event_Stars_Ranking_friends_won()

	public static void Event_Total_Friends_At_game(int Division_Number, int totalFriends){
		// The friend count is the event value, with the division in dimension 1. It differs from
		// Event_Total_Friends only by its action name.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Total_Friends_At_Game").SetEventLabel (string.Empty).SetEventValue(totalFriends).SetCustomDimension(1,Division_Number.ToString()));
	}

	public static void Event_Total_Friends(int Division_Number, int totalFriends){
		// Same layout as Event_Total_Friends_At_game, with the action Total_Friends.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Total_Friends").SetEventLabel (string.Empty).SetEventValue(totalFriends).SetCustomDimension(1,Division_Number.ToString()));
	}

	//////============================================
	// Event_Shared_game_won()
	//     Event
	//////============================================
	public static void Event_Shared_game_won()
	{
		// A fixed Social action with no custom fields.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_game_won").SetEventLabel (string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Event_Shared_game_won");
		}
	} // Event_Shared_game_won()

	//////============================================
	// Event_Invite_Friends()
	//     Event
	//////============================================
	public static void Event_Invite_Friends(int Number_Friends_invited)
	{
		// The number of friends invited is the event value, so invites are summed across hits.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Invite_Friends").SetEventLabel (string.Empty).SetEventValue(Number_Friends_invited));
	} // Event_Invite_Friends()

	//////============================================
	// Event_Shared_game_won_friend()
	//     Event
	//////============================================
	public static void Event_Shared_game_won_friend(int Division_Number)
	{
		// The division goes in dimension 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_game_won_friend").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Shared_game_won_friend");
		}
	} // Event_Shared_game_won_friend()

	//////============================================
	// Event_Shared_pack_opened()
	//     Event
	//////============================================
	public static void Event_Shared_pack_opened(int Division_Number)
	{
		// The division goes in dimension 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Shared_pack_opened").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Shared_pack_opened");
		}
	} // Event_Shared_pack_opened()

	public static void Event_Get_Friend_Refered(int Coins_Won_Number)
	{
		// The reward coins go in metric 1. No division is attached.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Social").SetEventAction ("Get_Friend_Refered").SetEventLabel (string.Empty).SetEventValue(0).SetCustomMetric(1,Coins_Won_Number.ToString()));
	} // Event_Get_Friend_Refered()


	//ADS

	//////============================================
	// Event_Coins_Won_because_ads()
	//     Event
	//////============================================
	public static void Event_Coins_Won_because_ads(int Coins_Won_Number)
	{
		// Only the coins earned, in metric 1. The string overloads of this same name further down
		// send transaction and item hits instead; which one runs depends on the argument types.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Ads").SetEventAction ("Coins_Won_because_ads").SetEventLabel (string.Empty).SetEventValue(0).SetCustomMetric(1,Coins_Won_Number.ToString()));
	} // Event_Coins_Won_because_ads()

	//////============================================
	// Event_Coins_Won_double_finish_game()
	//     Event
	//////============================================
	public static void Event_Coins_Won_double_finish_game(int Extra_Coins, int Division_Number)
	{
		// Extra_Coins, the coins added by the doubling, go in metric 1, and the division goes in
		// dimension 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Ads").SetEventAction ("Coins_Won_double_finish_game").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomMetric(1,Extra_Coins.ToString()));
		if(log) 
		{ 
			Debug.Log("Event_Coins_Won_double_finish_game: "+Extra_Coins);
		}
	} // Event_Coins_Won_double_finish_game()

	//////============================================
	// Event_Interstitial_finished_game()
	//     Event
	//////============================================
	public static void Event_Interstitial_finished_game(int Division_Number)
	{
		// Records an interstitial shown after a game, with the division in dimension 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Ads").SetEventAction ("Interstitial_finished_game").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
	} // Event_Interstitial_finished_game()

	public static void Event_Lost_For_Disconnect(){
		// Although it sits among the Ads methods, its category is Game. The label repeats the
		// action name.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Game_Lost_Desconexion").SetEventLabel ("Game_Lost_Desconexion").SetEventValue(0));
	}
	
	public static void Event_Won_For_Disconnect(){
		// Counterpart of Event_Lost_For_Disconnect, sent under Game with the action repeated in
		// the label.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Game_Won_Desconexion").SetEventLabel ("Game_Won_Desconexion").SetEventValue(0));
	}

	public static void Event_Game_Lost_Begin_First(){
		// Loss-side partner of Event_Game_Won_Begin_First, with no custom fields.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Game_Lost_Begin_First").SetEventLabel (string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Event_Game_Lost_Begin_First");
		}
	}

	public static void Finish_Game_Friend(int Division_Number, int Coins_Won_Number, int Players_Won_Number, int player_lost){
		// The division goes in dimension 1, coins in metric 1 and players won in metric 5.
		// player_lost fills metric 6, the slot Event_Player_Sold uses for players sold.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Finish_Game_Friend").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()).SetCustomMetric(1,Coins_Won_Number.ToString()).SetCustomMetric(5, Players_Won_Number.ToString()).SetCustomMetric(6,player_lost.ToString()));
		if(log) 
		{ 
			Debug.Log("Finish_Game_Friend");
		}
	}

	public static void Match_With_Chat(int Division_Number, string emoji){
		// The emoji string is the label, as passed, so each emoji forms its own row. The division
		// goes in dimension 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Game").SetEventAction ("Match_With_Chat").SetEventLabel (emoji).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Match_With_Chat");
		}
	}

	public static void Show_double_finish_game(int Division_Number){
		// Sent when the double-coins offer is shown. Event_Coins_Won_double_finish_game reports
		// when it pays out.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Ads").SetEventAction ("Show_double_finish_game").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Show_double_finish_game");
		}
	}


	//TOURNAMENT
	
	//////============================================
	// Enter_Tournament_Coins()
	//     Event
	//////============================================
	public static void Enter_Tournament_Coins(int Division_Number)
	{
		// Tournament entries share the Tournaments category, with the division in dimension 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Tournaments").SetEventAction ("Enter_Tournament_Coins").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Enter_Tournament_Coins");
		}
	} // Enter_Tournament_Coins()

	//////============================================
	// Enter_Tournament_Payment()
	//     Event
	//////============================================
	public static void Enter_Tournament_Payment(int Division_Number)
	{
		// Same layout as Enter_Tournament_Coins, with a different action.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Tournaments").SetEventAction ("Enter_Tournament_Payment").SetEventLabel (string.Empty).SetEventValue(0).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Enter_Tournament_Payment");
		}
	} // Enter_Tournament_Payment()

	//////============================================
	// Finished_Tournament()
	//     Event
	//////============================================
	public static void Finished_Tournament(int Division_Number, int Number_Matches_Won, int Number_Packs_Won)
	{
		// Matches won become the label and packs won the value. For example, 4 wins and 2 packs
		// give label "4" and value 2. The division goes in dimension 1.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Tournaments").SetEventAction ("Finished_Tournament").SetEventLabel (Number_Matches_Won.ToString()).SetEventValue(Number_Packs_Won).SetCustomDimension(1,Division_Number.ToString()));
		if(log) 
		{ 
			Debug.Log("Finished_Tournament");
		}
	} // Finished_Tournament()

	//////============================================
	// Enter_Tournament_Free()
	//     Event
	//////============================================
	public static void Enter_Tournament_Free()
	{
		// Free entry carries no division, unlike the paid entry methods.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Tournaments").SetEventAction ("Enter_Tournament_Free").SetEventLabel (string.Empty).SetEventValue(0));
		if(log) 
		{ 
			Debug.Log("Enter_Tournament_Free");
		}
	} // Enter_Tournament_Free()
	
	//////============================================
	// Show_Screen_Review()
	//     Event
	//////============================================
	public static void Show_Screen_Review(string placement, string response)
	{
		// Same division choice as Event_Give_Golden_Card: the league below the max division,
		// otherwise legendRank.
		int divNumber;
		if(!DivisionManager.instance.IsMaxDivision(User.instance.league)){
			divNumber = User.instance.league;
		}else{
			divNumber = User.instance.legendRank;
		}
		
		// The label joins placement and response with a space; "Home" and "Later" give "Home
		// Later". The console line prints only the placement.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Reviews").SetEventAction ("Show_Screen_Review").SetEventLabel (placement+" "+response).SetEventValue(0).SetCustomDimension(1,divNumber.ToString()));
		if(log) 
		{ 
			Debug.Log("Show_Screen_Review: "+placement);
		}
	} // Show_Screen_Review()

	public static void Event_Mission_Appear(int type, int level, int rarity){
		// Reads the size of the user's card collection when the mission appears and sends it in
		// metric 4. User.instance and its collection must be non-null.
		int Users_Cards = User.instance.collection.Count;
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Missions").SetEventAction ("Mission_Appear").SetEventLabel (GetMissionLabel(type, level, rarity)).SetCustomMetric(4,Users_Cards.ToString()));
	} // Event_Mission_Appear()
	/// <summary>
	/// Builds the mission label from type and level, adding rarity only when it is positive. For
	/// example, 2, 3, 0 gives "2-3" and 2, 3, 1 gives "2-3-1". A negative rarity is also left out.
	/// </summary>
	static string GetMissionLabel(int type, int level, int rarity){
		return type.ToString()+"-"+level.ToString()+ (rarity>0?"-"+rarity.ToString():string.Empty);
	}


	public static void Event_Mission_Finished(int type, int level, int rarity){
		// Uses the same label as Event_Mission_Appear, so appearances and completions of one
		// mission share a label.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Missions").SetEventAction ("Mission_Finished").SetEventLabel (GetMissionLabel(type, level, rarity)));
	} // Event_Mission_Finished()

	//////============================================
	// Event_Get_Prize_Missions()
	//     Event
	//////============================================
	public static void Event_Get_Prize_Missions(int rarity, int Coins_Won_Number, int Total_Players_Won)
	{
		// The same max-division check again: either the league number or legendRank goes into
		// dimension 1.
		int divNumber;
		if(!DivisionManager.instance.IsMaxDivision(User.instance.league)){
			divNumber = User.instance.league;
		}else{
			divNumber = User.instance.legendRank;
		}
		

		// Rarity alone is the label. Coins won go in metric 1 and total players won in metric 5.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Missions").SetEventAction ("Get_Prize_Missions").SetEventLabel (rarity.ToString()).SetCustomDimension(1,divNumber.ToString()).SetCustomMetric(1,Coins_Won_Number.ToString()).SetCustomMetric(5, Total_Players_Won.ToString()));
	} // Event_Get_Prize_Missions()
	//////============================================
	// Event_Replace_Mission_Video()
	//     Event
	//////============================================
	public static void Event_Replace_Mission_Video(int type, int level, int rarity)
	{
		// Uses the mission label format shared by the other Missions events.
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory ("Missions").SetEventAction ("Replace_Mission_Video").SetEventLabel (GetMissionLabel(type, level, rarity)));
	} // Event_Replace_Mission_Video()


	//////============================================
	// Event_Coins_Won_because_ads()
	//     Transaction
	//////============================================
	public static void Event_Coins_Won_because_ads(string ID_payment, string Product_Buyed, float Revenue)
	{
		// This overload takes strings and a float, so it sends a transaction hit instead of an
		// event. It sets zero tax and shipping and a fixed EUR currency; the revenue is passed as
		// given, without the scaling product_buyed applies.
		googleAnalytics.LogTransaction(new TransactionHitBuilder().SetTransactionID(ID_payment).SetAffiliation(Product_Buyed).SetRevenue(Revenue).SetTax(0.0).SetShipping(0.0).SetCurrencyCode("EUR"));
	}
	
	//////============================================
	// Event_Coins_Won_because_ads()
	//     Item
	//////============================================
	public static void Event_Coins_Won_because_ads(string ID_paymen, string Product_Buyed, string Product_ID, float price)
	{
		// This four-argument overload sends an item hit with quantity 1 and an empty category,
		// tied to the transaction by the same ID.
		googleAnalytics.LogItem(new ItemHitBuilder().SetTransactionID(ID_paymen).SetName(Product_Buyed).SetSKU(Product_ID).SetCategory(string.Empty).SetPrice(price).SetQuantity(1).SetCurrencyCode("EUR"));
	}

	public static void product_buyed(string transactionIdentifier, string productIdentifier, float price, int cantidad, string CurrencyCode, Payments.TypeProduct typeProduct)
	{
		// The price is scaled to 70% before both hits are built. For example, 4.99 becomes about
		// 3.493, and that figure is the one sent as revenue and used for the per-unit price.
		price = price * 0.7f;
		string category = string.Empty;
		// Maps the product type to a category name. Any other TypeProduct value leaves the
		// category as an empty string.
		if(typeProduct == Payments.TypeProduct.Offer)
			category = "Offer";
		else if(typeProduct == Payments.TypeProduct.Pack)
			category = "Packs";
		else if(typeProduct == Payments.TypeProduct.PackPremium)
			category = "PremiumPacks";
		else if(typeProduct == Payments.TypeProduct.Tournament)
			category = "Tournament";

		

		// The transaction's revenue is the scaled total, and its currency is the caller's code
		// rather than the fixed EUR of the overloads above.
		googleAnalytics.LogTransaction(new TransactionHitBuilder().SetTransactionID(transactionIdentifier).SetAffiliation(productIdentifier).SetRevenue(price).SetTax(0.0).SetShipping(0.0).SetCurrencyCode(CurrencyCode));
		// The product identifier fills both name and SKU. The unit price is the scaled total
		// divided by cantidad: 3.493 over 2 gives about 1.7465. Because this is float division, a
		// cantidad of 0 yields Infinity, or NaN when the price is 0, rather than an exception.
		googleAnalytics.LogItem(new ItemHitBuilder().SetTransactionID(transactionIdentifier).SetName(productIdentifier).SetSKU(productIdentifier).SetCategory(category).SetQuantity(cantidad).SetPrice(price / cantidad).SetCurrencyCode(CurrencyCode));
		if(log) 
		{ 
			Debug.Log("Product_Buyed: "+transactionIdentifier+" "+productIdentifier+" "+price);
		}
		
	} // product_buyed()

	public static void userID()
	{
		// Uses the user's id, turned into a string, as the tracker's user ID override.
		// User.instance must already hold the id when this is called.
		googleAnalytics.SetUserIDOverride(User.instance.id.ToString());
		
		if(log) 
		{ 
			Debug.Log("User ID: "+ User.instance.id.ToString());
		}
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so the wait pauses while Time.timeScale is 0. If this
	/// object is disabled or destroyed first, the coroutine stops, the flag stays unset and the
	/// next Awake starts over.
	/// </summary>
	IEnumerator Espera_Sesenta(){
		yield return new WaitForSeconds(60.0f);
		Sixty_secs_ingame();
		PlayerPrefs.SetInt("sesenta",1);
	}

	IEnumerator Espera_CientoOchenta(){
		// The 180 seconds are counted from Awake, not from the end of the 60-second wait. The flag
		// is stored only after the event has been sent.
		yield return new WaitForSeconds(180.0f);
		oneHundredAndAighty_secs_ingame();
		PlayerPrefs.SetInt("cientoOchenta",1);
	}
	
	
	
} // AnalyticsPRINOTRA class//
