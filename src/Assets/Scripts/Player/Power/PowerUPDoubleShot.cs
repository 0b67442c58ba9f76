/*
 * A pickup that, through PowerUP, swaps the player's Fire for a DoubleFire using this pickup's
 * Shot. When the power-up ends, it restores Fire and destroys itself.
 */
using UnityEngine;

public class PowerUPDoubleShot : MonoBehaviour {

	public Transform Shot;


	public void ExecutePowerUp(GameObject player)
	{

		player.GetComponent<Fire>().enabled = false;

		DoubleFire doublefire = player.GetComponent<DoubleFire>();
		if(doublefire == null)
		{
			player.AddComponent<DoubleFire>();
			doublefire = player.GetComponent<DoubleFire>();
		}
		doublefire.enabled = true;
		doublefire.Shot = Shot;

		this.GetComponent<Renderer>().enabled = false;
		// Retagging from PowerUP stops further contacts from retriggering the pickup, which stays
		// alive but hidden until its cancel runs.
		this.gameObject.tag = "Finish";
	}
	
	public void CancelPowerUp(GameObject player)
	{

		player.GetComponent<Fire>().enabled = true;

		player.GetComponent<DoubleFire>().enabled = false;

		Destroy (this.gameObject);
	}

	public void PowerUp(PowerUP powerUp)
	{
		// Ends any running power-up first, so its cancel restores Fire before this effect starts.
		powerUp.StopPowerUp();
		powerUp.ExecutePowerUp(this.ExecutePowerUp, this.CancelPowerUp);
	}
}
