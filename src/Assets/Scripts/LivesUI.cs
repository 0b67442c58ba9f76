/*
 * Draws one life icon per remaining life in the player's chosen sprite and hides the rest,
 * refreshing on each PlayerDead event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LordeVo;
using UniRx;

public class LivesUI : MonoBehaviour {

	public List<Image> Lives;
	public List<Sprite> SpriteLives;

    private System.IDisposable eventPlayerDead;  

	/* Use this for initialization */
	void Start () {

        eventPlayerDead = EventManager.GetObservable(Events.PlayerDead).Subscribe(UpdateLives);

		Lives.ForEach(life => life.sprite = SpriteLives[Player.CurrentSprite]);
		UpdateLives(null);

	}

    void OnDestroy() {
        eventPlayerDead.Dispose();
    }

	void UpdateLives(EventMessage message) {
		// Icons from index NumberOfLives upward are hidden. With three icons and one life, icons 1
		// and 2 are hidden.
		for (int i = Player.NumberOfLives; i < Lives.Count; i++)
			Lives[i].enabled = false;
	}

}
