/*
 * Sets the player's sprite from a static selection and handles losing a life. The ship is hidden
 * and moved away, then after two seconds it is returned to its start point and blinked while
 * immune to damage. Static fields carry lives, stage and mode flags between scenes.
 * SaveCurrentStatus and LoadCurrentStatus snapshot and restore the score and lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LordeVo;

public class Player : MonoBehaviour
{
	public Sprite UsaSprite;
	public Sprite BrazilSprite;
	public Sprite JapanSprite;
	public Sprite ShadowSprite;

	public static int CurrentStage = 1;
	public static int CurrentSprite;
	public static bool RandomPlay;
	public static bool PlaySong = true;
	public static bool PlayLastStage;
	public static bool OpenedOptions;

	/// <summary>
	/// This snapshot is written only by SaveCurrentStatus, so loading before any save restores a
	/// score of 0 and 0 lives.
	/// </summary>
	private static int LastScore;
	private static int LastNumberOfLives;


	public static int NumberOfLives = 3;

	private List<Sprite> sprites;
	private float fadeInTimeStep = 0.01f;
	private int numberOfBlinks = 8;

	public delegate void PlayerOutOfLivesHandler();
	private Vector3 basePosition = new Vector3(0, -9.4f, 0);

	public static void SaveCurrentStatus()
	{
		LastScore = PlayerDataManager.Instance.Score;
		LastNumberOfLives = Player.NumberOfLives;
	}

	public static void LoadCurrentStatus()
	{
		PlayerDataManager.Instance.Score = LastScore;
		Player.NumberOfLives = LastNumberOfLives;
	}

	// Use this for initialization
	void Start ()
	{
		sprites = new List<Sprite>();

		sprites.Add(UsaSprite);
		sprites.Add(BrazilSprite);
		sprites.Add(JapanSprite);
		sprites.Add(ShadowSprite);

		// CurrentSprite must be 0 to 3, matching the order the sprites were added above. Index 3
		// is the shadow sprite, which also switches Fire into shadow mode.
		GetComponent<SpriteRenderer>().sprite = sprites[CurrentSprite];

		if(CurrentSprite == 3)
		{
			GetComponent<Fire>().IsShadow = true;
		}

	}

	private IEnumerator blinkPlayer()
	{
		for(int i = 0; i < numberOfBlinks; i++)
		{
			yield return StartCoroutine(blink());

		}

		enambleHealth();
	}

	private IEnumerator blink()
	{

		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		Color color = renderer.color;

		// Alpha steps from 1.0 down to 0.0 and back up in 11 steps each way, waiting
		// fadeInTimeStep after each step, so one blink takes 22 waits. Its final alpha of 1 is
		// what makes the player visible again after kill hid it.
		for(float i = 10; i >= 0; i--)
		{
			color.a = i / 10f;
			renderer.color = color;
			yield return new WaitForSeconds(fadeInTimeStep);
		}

		for(float i = 0; i <= 10; i++)
		{
			color.a = i / 10f;
			renderer.color =color;
			yield return new WaitForSeconds(fadeInTimeStep);
		}
	}

	private void disableHealth()
	{
		Health health = GetComponent<Health>();
		health.canDamage(false);

	}
	
	private void enambleHealth()
	{
		Health health = GetComponent<Health>();
		health.canDamage(true);

	}

	private void resetPlayer()
	{
		disableHealth();
		transform.position = basePosition;
		// Damage stays off until all numberOfBlinks blinks have finished and blinkPlayer
		// re-enables health.
		StartCoroutine("blinkPlayer");

		PowerUP powerUP = GetComponent<PowerUP>();
		if(powerUP != null)
		{
			powerUP.StopPowerUp();
		}
		
	}

	private void kill()
	{
		NumberOfLives--;

		EventManager.Publish(Events.PlayerDead);
		
		if (NumberOfLives > 0)
		{
			disableHealth();
			// Moving the ship far away keeps the hidden ship out of play during the two seconds
			// before resetPlayer runs.
			transform.Translate(new Vector2(1000, 1000));

			SpriteRenderer renderer = GetComponent<SpriteRenderer>();
			Color color = renderer.color;
			color.a = 0;
			renderer.color = color;
			
			// Invoke looks up resetPlayer by its name at run time, so renaming that method stops
			// the respawn.
			Invoke("resetPlayer", 2f);

		}
		else
		{
			Destroy(gameObject);	

			EventManager.Publish(Events.GameOver);
		}
	}
}
