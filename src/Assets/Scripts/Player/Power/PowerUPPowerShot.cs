/*
 * A pickup that, through PowerUP, replaces the player's Fire with a PowerFire using this pickup's
 * Shot. When the power-up ends, it re-enables Fire and destroys itself.
 */
using UnityEngine;

public class PowerUPPowerShot : MonoBehaviour {

	
	public Transform Shot;
	
	
	public void ExecutePowerUp(GameObject player)
	{
		
		player.GetComponent<Fire>().enabled = false;
		
		PowerFire powerFire = player.GetComponent<PowerFire>();
		if(powerFire == null)
		{
			player.AddComponent<PowerFire>();
			powerFire = player.GetComponent<PowerFire>();
		}
		powerFire.enabled = true;
		powerFire.Shot = Shot;
		
		this.GetComponent<Renderer>().enabled = false;
		// The new tag keeps PowerUP from reacting to the hidden pickup, which must survive until
		// CancelPowerUp destroys it.
		this.gameObject.tag = "Finish";
	}
	
	public void CancelPowerUp(GameObject player)
	{
		
		player.GetComponent<Fire>().enabled = true;
		
		player.GetComponent<PowerFire>().enabled = false;
		
		Destroy (this.gameObject);
	}
	
	public void PowerUp(PowerUP powerUp)
	{
		// Stopping the current power-up first runs its cancel immediately, before this one takes
		// over.
		powerUp.StopPowerUp();
		powerUp.ExecutePowerUp(this.ExecutePowerUp, this.CancelPowerUp);
	}
}
