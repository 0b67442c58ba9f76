/*
 * Main menu buttons. Opening the options panel records Player.OpenedOptions so that Start reopens
 * it when the scene loads again. The play buttons set Player.RandomPlay, which selects arcade or
 * endless, before loading the MenuNave scene.
 */
using LordeVo;
using UnityEngine;

public class MenuGUI : MonoBehaviour {

    public GameObject OptionsPanel;

	void Start () 
	{
       if(Player.OpenedOptions)
        {
            OpenPanel();
        }
	}
    
    public void OpenPanel()
    {
        Player.OpenedOptions = true;
        EventManager.Publish(Events.LoadMenu);
        OptionsPanel.SetActive(true);
    }

    public void ClosePanel()
    {
        Player.OpenedOptions = false;
        OptionsPanel.SetActive(false);
    }

    public void LoadArcadePlay()
    {
        Player.RandomPlay = false;
        Application.LoadLevel("MenuNave");
    }

    public void LoadEndlessPlay()
    {
        Player.RandomPlay = true;
        Application.LoadLevel("MenuNave");
    }

    public void LoadCredits()
    {
        Application.LoadLevel("Credits");
    }

}
