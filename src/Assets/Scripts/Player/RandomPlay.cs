/*
 * Runs endless mode only when Player.RandomPlay is set. It announces the random game, clears
 * enemies already in the scene, then spawns enemies forever at random x positions along the top,
 * picking each from a weighted list of normal and alternate prefabs. Some spawns carry a random
 * power-up drop. A second coroutine keeps shortening InitialTimeDelay, the spawn interval the
 * first loop waits on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LordeVo;

public class RandomPlay : MonoBehaviour {

	public GameObject LineUFO;
	public GameObject EnemyCarrier;
	public GameObject EnemyCruiser;
	public GameObject EnemyStar;
	public GameObject Teleporter;
	
	public GameObject LineUFOAlternate;
	public GameObject EnemyCarrierAlternate;
	public GameObject EnemyCruiserAlternate;
	public GameObject EnemyStarAlternate;
	public GameObject TeleporterAlternate;

	public Transform PowerUP1;
	public Transform PowerUP2;
	public Transform PowerUP3;
	
	public int LineUFOWeight = 4;
	public int EnemyCarrierWeight = 3;
	public int EnemyCruiserWeight = 3;
	public int EnemyStarWeight = 2;
	public int TeleporterWeight = 1;
	
	public float InitialTimeDelay = 3.0f;
	public float DecreasintTimeDelay = 5.0f;
	public float DecreasingStepTimeDelay = 0.1f;
	public float PowerUPChance = 10.0f;
	
	private List<GameObject> enemiesType;
	private List<Transform> powerUPs;
	
	private float minimunTimeDelay = 0.2f;
	
	private float PositionY = 9.5f;
	private float MinXPosition = -0.5f;
	private float MaxXPosition = 1.5f;

		
	// Use this for initialization
	void Start ()
	{
		if(!Player.RandomPlay)
		{
			return;
		}
		
		EventManager.Publish(Events.StartRandomGame);
		EventManager.Publish(Events.GameStarted);

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		foreach(GameObject enemy in enemies)
		{
			Destroy(enemy);
		}
						
		enemiesType = new List<GameObject>();
		powerUPs = new List<Transform>();
		// Each prefab appears as many times as its weight. With the defaults that gives 13 entries
		// per set and 26 in all, so LineUFO is drawn with a 4/26 chance and Teleporter with 1/26.
		// At least one weight must be positive, because an empty list leaves no valid index to
		// pick.
		for(int i = 0; i < LineUFOWeight; i++)
		{
			enemiesType.Add(LineUFO);
		}
		
		for(int i = 0; i < EnemyCarrierWeight; i++)
		{
			enemiesType.Add(EnemyCarrier);
		}

		for(int i = 0; i < EnemyCruiserWeight; i++)
		{
			enemiesType.Add(EnemyCruiser);
		}		

		for(int i = 0; i < EnemyStarWeight; i++)
		{
			enemiesType.Add(EnemyStar);
		}	

		for(int i = 0; i < TeleporterWeight; i++)
		{
			enemiesType.Add(Teleporter);
		}
		
		for(int i = 0; i < LineUFOWeight; i++)
		{
			enemiesType.Add(LineUFOAlternate);
		}
		
		for(int i = 0; i < EnemyCarrierWeight; i++)
		{
			enemiesType.Add(EnemyCarrierAlternate);
		}
		
		for(int i = 0; i < EnemyCruiserWeight; i++)
		{
			enemiesType.Add(EnemyCruiserAlternate);
		}		
		
		for(int i = 0; i < EnemyStarWeight; i++)
		{
			enemiesType.Add(EnemyStarAlternate);
		}	
		
		for(int i = 0; i < TeleporterWeight; i++)
		{
			enemiesType.Add(TeleporterAlternate);
		}
		

		powerUPs.Add(PowerUP1);
		powerUPs.Add(PowerUP2);
		powerUPs.Add(PowerUP3);
		StartCoroutine("SpawnEnemies");
		StartCoroutine("DecreaseTime");
		
	}
	
	private IEnumerator DecreaseTime()
	{
		while(true)
		{
			// The delay is reduced before each wait. Starting at 3.0 and dropping by 0.1 every 5
			// s, it reaches the 0.2 floor after 28 steps, about 135 s.
			InitialTimeDelay -= DecreasingStepTimeDelay;
			if(InitialTimeDelay < minimunTimeDelay)
			{
				InitialTimeDelay = minimunTimeDelay;
			}
			
			yield return new WaitForSeconds(DecreasintTimeDelay);
		}
	
	}

	private IEnumerator SpawnEnemies()
	{
		while(true)
		{	
			// Integer Random.Range excludes its upper bound, so a non-empty list always yields a
			// valid index.
			int randomNumber = Random.Range(0, enemiesType.Count);
			float positionX = Random.Range(MinXPosition, MaxXPosition);
			Object type = enemiesType[randomNumber];
			GameObject obj = Instantiate(type, 
			                  new Vector3(positionX, PositionY, 0), 
				              (mustRotate(type) ? Quaternion.Euler(new Vector3(0, 0, -180)) : Quaternion.identity)) as GameObject;
		
			// randomChance runs from 0 to 99 and the <= test is inclusive, so a PowerUPChance of
			// 10 matches 11 of 100 outcomes, or 11%.
			int randomChance = Random.Range(0, 100);
			bool usePowerUp = randomChance <= this.PowerUPChance;
			if(usePowerUp)
			{
				int randomPowerUp = Random.Range(0, powerUPs.Count);
				
				Transform powerUp = powerUPs[randomPowerUp];

				// The chosen power-up goes to Enemy, or else to SpawnEnemiesLine; if the spawn has
				// neither component, the power-up is dropped.
				Enemy enemyScript = obj.GetComponent<Enemy>();
				if(enemyScript != null)
				{
					enemyScript.PowerUP = powerUp;
				}
				else
				{
					SpawnEnemiesLine spawnLine = obj.GetComponent<SpawnEnemiesLine>();
					if(spawnLine != null)
					{
						spawnLine.PowerUp = powerUp;
					}

				}
				
				
			}
			
			
			
			yield return new WaitForSeconds(InitialTimeDelay);
		}
		
	}
	
	
	/// <summary>
	/// Compares object references with the fields. EnemyStar and Teleporter spawn unrotated, while
	/// the other six are turned 180° about z.
	/// </summary>
	private bool mustRotate(Object type)
	{
		return type == LineUFO || 
			type == EnemyCarrier ||
				type == EnemyCruiser || 
					type == LineUFOAlternate ||
						type == EnemyCarrierAlternate ||
							type == EnemyCruiserAlternate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
