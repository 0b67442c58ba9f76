/*
 * Spawns MaxEnemySpawn copies of EnemyUFO at its own position, one every SpawnRate seconds, then
 * destroys its GameObject; the last enemy gets PowerUp when one is set.
 */
using UnityEngine;

public class SpawnEnemiesLine : MonoBehaviour {

	void Start () {
		GetComponent<Renderer>().enabled = false;
	}

	public Transform EnemyUFO;
	public Transform PowerUp;
	public float SpawnRate = 0.5f;
	public int MaxEnemySpawn = 5;

	float lastSpawn;
	int spawnCount;

	// Update is called once per frame
	void Update () {
		lastSpawn += Time.deltaTime;

		if(lastSpawn >= SpawnRate) {
			var enemy = Transform.Instantiate(EnemyUFO);
			enemy.parent = transform.parent;
			enemy.position = transform.position;

			// Resetting to zero instead of subtracting SpawnRate drops any overshoot, so spawns
			// are at least SpawnRate apart.
			lastSpawn = 0;
			spawnCount++;

			//last spawn
			if(spawnCount >= MaxEnemySpawn) {

				//is it a power up spawner?
				if(PowerUp != null) {
					enemy.GetComponent<Enemy>().PowerUP = PowerUp;
				}

				Destroy(this.gameObject);
			}
		}
	}
}
