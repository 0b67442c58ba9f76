/*
 * Runs one timed power-up at a time on the player. ExecutePowerUp disables Fire, applies the
 * pickup's effect and schedules the pickup's cancel callback to run after PowerUpTime seconds.
 */
using UnityEngine;
using System;

public class PowerUP : MonoBehaviour {

	private Action<GameObject> cancelPowerUP;
	public float PowerUpTime = 5f;

	public void ExecutePowerUp(Action<GameObject> doPowerUP, Action<GameObject> cancel)
	{
		this.cancelPowerUP = cancel;

		GetComponent<Fire>().enabled = false;

		doPowerUP(this.gameObject);

		Invoke("CancelPowerUp", PowerUpTime);
	}

	public void CancelPowerUp()
	{
		if(cancelPowerUP != null)
		{
			cancelPowerUP(this.gameObject);
			// Clearing the callback means a second cancel, whether timed or from StopPowerUp, does
			// nothing.
			cancelPowerUP = null;
		}
	}

	public void StopPowerUp()
	{
		CancelInvoke("CancelPowerUp");
		CancelPowerUp();

	}
	
 	void OnTriggerEnter2D( Collider2D otherCollider )
    {
        if( otherCollider.gameObject.tag == "PowerUP" )
        {
			// The pickup's PowerUp handler receives this component and starts its own effect
			// through it.
			otherCollider.gameObject.BroadcastMessage("PowerUp", this);
		}

	}
}
