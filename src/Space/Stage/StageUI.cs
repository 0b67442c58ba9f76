/*
 * Shows the stage banner when a stage scene starts. It hides the ad, writes "Endless" or the stage
 * number taken from Player, and starts a coroutine that fades the text out and then deactivates
 * it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StageUI : MonoBehaviour
{

    private Text textComponent;
    public float AlphaTime = 0.2f;
    /// <summary>
    /// With AlphaTime 0.2, fully opaque text takes about ten steps of 0.1, roughly two seconds,
    /// before it hides.
    /// </summary>
    private float step = 0.1f;

    // Use this for initialization
    void Start()
    {
        AdsHelper.GetInstance().Hide();
        textComponent = GetComponent<Text>();

        if (Player.RandomPlay)
        {
             textComponent.text = "Endless";
        }
        else
        {
		    textComponent.text = "Stage " + Player.CurrentStage;
        }
		StartCoroutine("fadeOut");
    }

    private IEnumerator fadeOut()
    {
        while (true)
        {

            var color = textComponent.color;
            float alpha = color.a;
            alpha -= step;

            // Clamping to exactly 0 is what lets the equality test below end the loop, since
            // repeated float subtraction may not land on 0 itself.
            if (alpha <= 0)
            {
                alpha = 0;
            }

            color.a = alpha;
            textComponent.color = color;

            if (alpha == 0)
                break;

            yield return new WaitForSeconds(AlphaTime);
        }
        
        textComponent.gameObject.SetActive(false);
    }

}
