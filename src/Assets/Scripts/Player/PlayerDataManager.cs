/*
 * Keeps a single PlayerDataManager alive across scenes. It loads saved player data from a file,
 * adds up the session score from AddScore events, and tracks high scores separately for normal and
 * RandomPlay games. When a game ends or is lost with a score above the stored high score, it
 * records the new value, then half a second later posts it through LightServerClient and saves the
 * file. The name and user ID come from callers or from the server's score-save confirmation. Data
 * is also written on quit and whenever the app pauses.
 */
using UnityEngine;
using LordeVo;
using System;
using SimpleJSON;
using UniRx;

/// <summary>
/// Only this record is written to the file; Score lives on the manager, so the running score lasts
/// only for the session.
/// </summary>
[Serializable]
class PlayerData
{
	public int HiScore;
	public int HiScoreEndless;
	public string UserId;
	public string Name;
	public bool HasEndedGame;
	public int ScoreMultiplier = 1;
}

public class PlayerDataManager : MonoBehaviour 
{
	public static PlayerDataManager Instance;
	
	private PlayerData playerData;
	private const string fileName = "data.dat";
	private IDisposable eventAddScore;
	private IDisposable eventEndedNormalGame;
	private IDisposable eventGameOver;
	private IDisposable eventScoreSaveSuccess;
	private IDisposable eventMissionIncreased;
	private const float timeInvokeSendScore = 0.5f;
	
	void Start()
	{
		// Subscriptions are made in Start, which runs after Awake has loaded playerData, because
		// the handlers read it.
		this.eventAddScore = EventManager.GetObservable(Events.AddScore).Subscribe(OnAddScore);
		this.eventEndedNormalGame = EventManager.GetObservable(Events.EndedNormalGame).Subscribe(OnEndedGame);
		this.eventGameOver = EventManager.GetObservable(Events.GameOver).Subscribe(OnGameOver);  
		this.eventScoreSaveSuccess = EventManager.GetObservable(LightServerEvent.SCORE_SAVE_SUCCESS).Subscribe(onScoreSave);
		this.eventMissionIncreased = EventManager.GetObservable(Events.MissionGroupIncresead).Subscribe(onMissionGroupIncreased);
	}

	private void onMissionGroupIncreased(EventMessage em)
	{
		// Each increase adds 1, so after two increases a 50-point score event adds 50 × 3 = 150.
		playerData.ScoreMultiplier += 1;
	}

	public int ScoreMultiplier
	{
		get
		{
			return playerData.ScoreMultiplier;
		}
	}
	
	void OnDestroy()
	{
		// Returns early when Start never ran, because then nothing was subscribed.
		if (this.eventAddScore == null)
		{
			return;
		}
		
		this.eventAddScore.Dispose();
		this.eventEndedNormalGame.Dispose();
		this.eventGameOver.Dispose();
		this.eventScoreSaveSuccess.Dispose();
		this.eventMissionIncreased.Dispose();
		
	}

	public void ResetPlayerStatus()
	{
		// Resets only the session score and the Player statics; stored high scores and identity
		// are left untouched.
		Player.NumberOfLives = 3;
		Instance.Score = 0;
		Player.CurrentStage = 1;
		Player.PlayLastStage = false;
	}

	
	public bool HasEndedGame
	{
		get
		{
			return playerData.HasEndedGame;
		}
	}
	
	public string UserId
	{
		get
		{
			return playerData.UserId;
		}
	}
	
	public int HiScore
	{
		get
		{
			if(Player.RandomPlay)
			{
				return playerData.HiScoreEndless;
			}
			else
			{
				return playerData.HiScore;
			}
		}
	}	
	
	public int Score
	{
		get;
		set;
	}			
	
	public void SetPlayerNameAndId(string name, string userid, bool sendScoreInformation)
	{
		// Acts only when the name or ID differs from the stored values; otherwise nothing is
		// posted or saved.
		if ( name != playerData.Name || userid != playerData.UserId)
		{
			if (sendScoreInformation)
			{
				if (playerData.HiScore > 0)
				{
					// Passes the new ID together with the previously stored ID, and posts each
					// mode's high score only if it is above 0.
					LightServerClient.Instance.PostNewScore(userid,this.playerData.UserId, name, "normal", this.playerData.HiScore );
				}
				
				if (playerData.HiScoreEndless > 0)
				{
					LightServerClient.Instance.PostNewScore(userid,this.playerData.UserId, name, "endless", this.playerData.HiScoreEndless );
				}
			}
			this.playerData.Name = name;
			this.playerData.UserId = userid;
			
			SavePlayerData();
		}		
	}
	
	
	private void OnApplicationQuit()
	{
		// This path and the pause path write with Util.SaveFileSync, while the other saves use
		// Util.SaveFile.
		Util.SaveFileSync(fileName, playerData);
	}
	
	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			Util.SaveFileSync(fileName, playerData);
		}
	}
	
	private void onScoreSave(EventMessage message)
	{
		ScoreEventData data = ((ScoreEventData)message.EventData);
		
		// Passing false stores the returned name and ID without posting any score.
		SetPlayerNameAndId(data.Name, data.Id, false);

	}
	
	private void OnAddScore (EventMessage message)
	{
		// The multiplier is read when each event arrives, so a later increase does not change
		// points already added.
		Score += ((ScoreEventMessage)message).Score * playerData.ScoreMultiplier;
		EventManager.Publish(Events.HasNewScore);
		
	}

	private void OnEndedGame (EventMessage message)
	{
		if (this.playerData.HasEndedGame == false)
		{
			this.playerData.HasEndedGame = true;
			
			SavePlayerData();
		}

		// Only the current mode's high score is compared. For example, a score of 1200 against a
		// HiScore of 1000 in a normal game sets HiScore to 1200 and posts it 0.5 s later.
		if (Player.RandomPlay == false)
		{
			if (this.playerData.HiScore < this.Score)
			{
				playerData.HiScore = this.Score;

				// SendHiscoreNormal is invoked by name and saves the file after posting.
				Invoke("SendHiscoreNormal", timeInvokeSendScore);
				
			}
		}
		else
		{
			if (this.playerData.HiScoreEndless < this.Score)
			{
				playerData.HiScoreEndless = this.Score;
				Invoke("SendHiscoreEndless", timeInvokeSendScore);
			}
		}
	}
	
	private void SendHiscoreNormal()
	{
		LightServerClient.Instance.PostNewScore(this.playerData.UserId, String.Empty, playerData.Name, "normal", playerData.HiScore );
		SavePlayerData();
	}
	
	private void SendHiscoreEndless()
	{
		LightServerClient.Instance.PostNewScore(this.playerData.UserId, String.Empty, playerData.Name, "endless", playerData.HiScoreEndless );
		SavePlayerData();
	}

	/// <summary>
	/// Performs the same high-score update as OnEndedGame, but leaves HasEndedGame unchanged.
	/// </summary>
	private void OnGameOver (EventMessage message)
	{
		if(!Player.RandomPlay)
		{
			if(playerData.HiScore < this.Score)
			{
				playerData.HiScore = this.Score;
				Invoke("SendHiscoreNormal", timeInvokeSendScore);

			}
		}
		else
		{
			if(playerData.HiScoreEndless < this.Score)
			{
				playerData.HiScoreEndless = this.Score;
				Invoke("SendHiscoreEndless", timeInvokeSendScore);
			}
		}


	}
	
	void Awake()
	{
	  // The first instance becomes the singleton and survives scene loads; any later copy destroys
	  // its own GameObject.
	  if (PlayerDataManager.Instance == null)
	  {
	    PlayerDataManager.Instance = this;
	    DontDestroyOnLoad(gameObject);
		
	    // Load Data
	    LoadPlayerData();
		
		// Try to Save Object that not sended to Server
		LightServerClient.Instance.PostSavedScoreIfExists();
	  }
	  else
	  {
	    Destroy(gameObject);
	  }
	}

	private void LoadPlayerData()
	{
		if(Util.FileExists(fileName))                
		{
    		this.playerData =(PlayerData)Util.LoadFile(fileName);

			// A loaded multiplier of 0 would make every added score 0, so it is raised to 1.
			if(playerData.ScoreMultiplier == 0)
			{
				playerData.ScoreMultiplier = 1;
			}


		}
		else
		{
		  // With no file yet, the record starts with a multiplier of 1 and zero high scores.
		  this.playerData = new PlayerData();
		}	
	}
	
	private void SavePlayerData()
	{
      Util.SaveFile(fileName, playerData);
	}
}
