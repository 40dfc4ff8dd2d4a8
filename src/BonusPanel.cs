/*
 * Shows queued bonuses one at a time as a sliding banner. AddBonus appends to a list, and Update
 * drives a four-state cycle (Hide, Showing, Show, Hiding) that moves the RectTransform pivot x
 * from 0 to 1 and back, then drops the finished bonus. Slide and hold times are divided by the
 * queue length, so a backlog plays faster.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusPanel : MonoBehaviour {

    public State state;

    public static BonusPanel instance;
    private RectTransform rTrasform;
    public Text text;

    float startTime;
    /// <summary>
    /// Pending bonuses; index 0 is the one on screen and is removed only when its Hiding slide
    /// ends.
    /// </summary>
    private List<Bonus> bonus = new List<Bonus>();
    private float showTime =  1.5f;
    private float moveTime = 0.25f;

    public enum State {
        Hide,
        Showing,
        Show,
        Hiding
    }

    // Use this for initialization
    void Awake()
    {
        instance = this;
        rTrasform = GetComponent<RectTransform>();
        rTrasform.pivot = new Vector2(0, 1f);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (state == State.Hide)
        {
            if (bonus.Count==0)
                return;
            state = State.Showing;
            // Falls straight into the Showing branch below in the same frame, with progress
            // starting at 0.
            text.text = bonus[0].description +"\n" + "+ " + bonus[0].coinsGained.ToString("0") + " $";
            startTime = Time.time;
        }

        if (state == State.Showing || state == State.Hiding)
        {
            // Slide progress from 0 to 1; the duration shrinks with the backlog, e.g. 4 queued
            // gives 0.25 / 4 = 0.0625 s.
            float p = Mathf.Clamp01((Time.time - startTime) / (moveTime / bonus.Count));
            if (state == State.Showing)
            {
                p = Mathf.Lerp(0f, 1f, p);
                // Clamp01 returns exactly 1 at the end, so this equality test is reached.
                if (p == 1f)
                {
                    GetComponent<AudioSource>().Play();
                    state = State.Show;
                    startTime = Time.time;
                }
            }
            else
            {
                p = Mathf.Lerp(1f, 0f, p);
                if (p == 0)
                {
                    bonus.RemoveAt(0);
                    state = State.Hide;
                }
            }
            rTrasform.pivot = new Vector2(p, 1f);
        }

        // The hold time scales the same way: with 3 queued a banner stays 1.5 / 3 = 0.5 s.
        if (state == State.Show && Time.time > startTime + showTime / bonus.Count)
        {
            state = State.Hiding;
            startTime = Time.time;
        }

	}

    public void AddBonus(Bonus b)
    {
        bonus.Add(b);
    }
}
