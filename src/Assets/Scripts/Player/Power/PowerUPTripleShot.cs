/*
 * A pickup that, through PowerUP, swaps the player's Fire for a TripleFire using this pickup's
 * Shot. When the timed power-up ends, it restores Fire and destroys itself.
 */
using UnityEngine;

public class PowerUPTripleShot : MonoBehaviour {
	
	public Transform Shot;
	
	
	public void ExecutePowerUp(GameObject player)
	{

		player.GetComponent<Fire>().enabled = false;

		TripleFire triplefire = player.GetComponent<TripleFire>();
		if(triplefire == null)
		{
			player.AddComponent<TripleFire>();
			triplefire = player.GetComponent<TripleFire>();
		}
		triplefire.enabled = true;
		triplefire.Shot = Shot;

		this.GetComponent<Renderer>().enabled = false;
		// Once retagged, the pickup no longer matches PowerUP's tag check; it stays invisible
		// until its cancel destroys it.
		this.gameObject.tag = "Finish";
	}
	
	public void CancelPowerUp(GameObject player)
	{

		player.GetComponent<Fire>().enabled = true;

		player.GetComponent<TripleFire>().enabled = false;
		
		Destroy (this.gameObject);
	}

	public void PowerUp(PowerUP powerUp)
	{
		powerUp.StopPowerUp();
		// Any earlier power-up is cancelled first, so only one effect is active at a time.
		powerUp.ExecutePowerUp(this.ExecutePowerUp, this.CancelPowerUp);
	}
}
