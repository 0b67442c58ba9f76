/*
 * Ship selection screen run by a three-state machine in Update. In WAITING, a press and a release
 * that both hit the collider tagged "Nave" start the launch. SwipeUp and SwipeDown cycle the
 * chosen sprite and enter MOVING, where the ship flies up off screen. resetSprite then swaps the
 * sprite, drops it below and lets GoToPosition glide it back before returning to WAITING. STARTING
 * flies the ship up to maxPosition, then loadStage stores the chosen index in Player and picks a
 * scene from Player.RandomPlay and Player.PlayLastStage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuNave : MonoBehaviour
{

    public enum MenuState {WAITING, MOVING, STARTING}
    public Transform sprite;
    public float velocity;
    public AudioClip Sound;
    public Sprite MenuUsa;
    public Sprite MenuBrasil;
    public Sprite MenuJapan;
    public Sprite MenuShadow;
    public GUIStyle style;
    private List<Sprite> sprites;
    /// <summary>
    /// Index into sprites, wrapped at both ends by the changeSprite methods and saved to
    /// Player.CurrentSprite at launch.
    /// </summary>
    private int currentSprite = 0;
    private Vector3 initialPosition;
    private bool isTouched = false;
    /// <summary>
    /// Once set it stays set, and Update forces STARTING at the top of every frame, so a swipe that
    /// sets MOVING is overridden on the next frame.
    /// </summary>
    private bool isStarting = false;
    private MenuNave.MenuState currentState = MenuNave.MenuState.WAITING;
    /// <summary>
    /// World y where the upward flight ends, in both STARTING and MOVING.
    /// </summary>
    private float maxPosition = 10;
    /// <summary>
    /// World y where the swapped sprite reappears before gliding back up.
    /// </summary>
    private float posy = -3.5f;

    private float designWidth = 480;
    private float designHeight = 800;

    // Use this for initialization
    public void Start()
    {
        sprites = new List<Sprite>();
        sprites.Add(MenuUsa);
        sprites.Add(MenuBrasil);
        sprites.Add(MenuJapan);

        // The first three sprites always take indices 0 to 2; MenuShadow becomes index 3 only
        // after PlayerDataManager reports HasEndedGame.
        if (PlayerDataManager.Instance.HasEndedGame)
        {
            sprites.Add(MenuShadow);
        }

        initialPosition = sprite.position;

        AdsHelper.GetInstance().Show();
    }

    public void Go()
    {
        if (!isStarting)
        {
            currentState = MenuNave.MenuState.STARTING;
            GetComponent<AudioSource>().PlayOneShot(this.Sound);
            isStarting = true;
        }
    }
    // Update is called once per frame
    public void Update()
    {
        if (isStarting)
        {
            currentState = MenuNave.MenuState.STARTING;
        }

        switch (currentState)
        {
            case MenuState.STARTING:

                Vector3 pos = sprite.position;
                pos.y += velocity * Time.deltaTime;
                sprite.position = pos;

                if (pos.y >= maxPosition)
                {
                    this.loadStage();
                }
                break;

            case MenuState.MOVING:

                Vector3 currentPosition = sprite.position;
                currentPosition.y += velocity * Time.deltaTime;
                sprite.position = currentPosition;

                if (currentPosition.y >= maxPosition)
                {
                    resetSprite();
                }
                break;

            case MenuState.WAITING:

                if (Input.GetMouseButtonDown(0))
                {
                    // Records whether the press began on the ship, because a release counts only
                    // when both ends hit it.
                    if (this.toucheSprite())
                    {
                        isTouched = true;
                    }
                    else
                    {
                        isTouched = false;
                    }
                }

                if (Input.GetMouseButtonUp(0))
                {
                    // A release off the ship, or a press that started elsewhere, clears the flag
                    // instead of launching.
                    if (isTouched && this.toucheSprite())
                    {
                        // The same steps as Go, which can also start the launch.
                        currentState = MenuState.STARTING;
                        GetComponent<AudioSource>().PlayOneShot(this.Sound);
                        isStarting = true;
                    }
                    else
                    {
                        isTouched = false;
                    }
                }
                break;
        }


    }

    private void loadStage()
    {
        Player.CurrentSprite = currentSprite;

        if (Player.RandomPlay)
        {
            // Integer Random.Range excludes its upper bound, so this picks Stage1 through Stage10.
            Application.LoadLevel("Stage" + UnityEngine.Random.Range(1, 11));
        }
        else if (Player.PlayLastStage)
        {
            // Only this branch sets CurrentStage to match the scene it loads.
            Player.CurrentStage = 10;
            Application.LoadLevel("Stage10");
        }
        else
        {
            Application.LoadLevel("Stage1");
        }
    }

    private bool toucheSprite()
    {
        // A raycast with zero direction only tests the world point under the pointer, returning
        // whatever collider lies there.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider != null)
        {
            if (hit.collider.tag == "Nave")
            {
                return true;
            }
        }
        return false;
    }

    public void SwipeUp()
    {
        this.changeSpriteUp();
    }

    public void SwipeDown()
    {
        this.changeSpriteDown();
    }

    private void resetSprite()
    {
        SpriteRenderer renderer = sprite.GetComponent<SpriteRenderer>();

        // currentSprite was already changed by the swipe, so the newly selected ship appears here.
        renderer.sprite = sprites[currentSprite];
        // Placed at posy with the original x and z; GoToPosition then returns it to its starting
        // point.
        sprite.position = new Vector3(initialPosition.x, posy, initialPosition.z);

        sprite.GetComponent<GoToPosition>().MoveToLocation(new Vector2(initialPosition.x, initialPosition.y));
        currentState = MenuNave.MenuState.WAITING;
    }

    private void changeSpriteUp()
    {
        currentSprite++;
        // With three sprites, index 2 wraps to 0; changeSpriteDown wraps 0 to Count - 1.
        if (currentSprite >= sprites.Count)
        {
            currentSprite = 0;
        }
        currentState = MenuNave.MenuState.MOVING;
    }

    private void changeSpriteDown()
    {
        currentSprite--;
        if (currentSprite < 0)
        {
            currentSprite = sprites.Count - 1;
        }
        currentState = MenuNave.MenuState.MOVING;
    }
}
