/*
 * Signs in to Google Play Games and mirrors locally gained bonuses onto Play achievements. Awake
 * registers the instance and subscribes to the connection and achievement events, and Start
 * requests a connection. A successful connection stores the player, saves the login flag and asks
 * for achievements. The loaded handler then unlocks those whose matching Bonus is gained.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;

public class OnLineManager : MonoBehaviour {
	
	private int login;
	
	// Instance member   
	public static OnLineManager instance = null;

	private GooglePlayerTemplate PlayerInfo;

	List<Bonus> AchievementsKm= new List<Bonus>();

	void Awake()
	{
		instance = this;

		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayManager.ActionAchievementUpdated += GooglePlayManager_ActionAchievementUpdated;
		GooglePlayManager.ActionAchievementsLoaded  += GooglePlayManager_ActionAchievementsLoaded;


	}

	void GooglePlayManager_ActionAchievementsLoaded (GooglePlayResult result)
	{

		if (result.IsSucceeded) {
		
			AchievementsKm.Clear();
			// Starts from every bonus in BonusList.Items; matching against Play achievements below
			// is by achievementID.
			AchievementsKm.AddRange(BonusList.Items.Values);

			foreach(Bonus  bonus in AchievementsKm){
				if( bonus.order < 199  && bonus.order > 221){
					AchievementsKm.Remove(bonus);
				}
			}


			Debug.Log("GooglePlayManager_ActionAchievementsLoaded");

			foreach (GPAchievement ach in GooglePlayManager.Instance.Achievements) {

					foreach(Bonus bonus in AchievementsKm){
						if (bonus.achievementID == ach.Id){

							// Unlocks only when the local bonus is gained and the Play achievement
							// is still in the revealed state; any other outcome on a match ends
							// the scan for this achievement.
							if(bonus.gained && ach.State == GPAchievementState.STATE_REVEALED){
								Debug.Log("achievement update");
								GooglePlayManager.Instance.UnlockAchievementById(ach.Id);
							}
							else{
								break;
							}


						}
					}
				

			}
		}
		else{
			Debug.Log("GooglePlayManager_ActionAchievementsLoaded failed");
		}

	}
	
	public void ConnectionMessage(){
		AndroidMessage.Create (Language.Get("ConnectionMessageTitle"),Language.Get("ConnectionMessageText"),Language.Get("ConnectionMessageTry" ));
		
	}
	
	void Update()
	{
	}


	void GooglePlayManager_ActionAchievementUpdated (GP_AchievementResult result)
	{
		if (result.IsSucceeded) {
			Debug.Log("achievement"+result.achievementId+" OK");
		}
		else{
			Debug.Log("achievement FAIL");
			
		}
	}
	
	void Start()
	{	
		login=PlayerPrefs.GetInt("login",0);
		// The default 0 makes a first run connect; after a successful connection the stored value
		// is -1, still inside -1..2, so later starts connect again unless already connected.
		if(login >= -1 && login<3 && GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) GooglePlayConnection.Instance.Connect();
	}

	void  ActionConnectionResultReceived (GooglePlayConnectionResult result)
	{
		if(result.IsSuccess){
			Debug.Log("Connected! OnlineManager");
		
			PlayerInfo = GooglePlayManager.Instance.player;

			this.login=-1;
			PlayerPrefs.SetInt("login",login);


			GooglePlayManager.Instance.LoadAchievements ();
		}
	}
	



}
