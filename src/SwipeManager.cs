/*
 * Detects an upward swipe each frame and raises OnSwipeEvent, passing the press and current
 * positions in world space as the sender.
 */
using UnityEngine;
using System;

public class SwipeManager : MonoBehaviour
{


    public OnSwipeEventHandler OnSwipeEvent;
    
    private Vector2 firstPressPosition;
    private float firstPressTime;
    private Vector2 currentSwipe;

    private bool SwipeFlag = false;

	public static bool ControlTouchInBall = false;

    public SwipeManager()
    {
    }

    // Update is called once per frame
    void Update()
    {
		DetectSwipe();
    }

    public void DetectSwipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            firstPressTime = Time.time;
            SwipeFlag = true;
        }
        
        if (Input.GetMouseButton(0) && SwipeFlag)
        {
            currentSwipe = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Fires once the drag rises more than 0.4 world units within a second: pressing at y
            // -2.0 and reaching y -1.5 after 0.3 s fires. If a second passes first, nothing fires
            // until the next press sets SwipeFlag again.
            if ((currentSwipe.y - firstPressPosition.y) > 0.4f && (Time.time - firstPressTime) <1)
            {
				Vector2[] positions = { firstPressPosition, currentSwipe };
                OnSwipeEvent(positions, EventArgs.Empty);
                firstPressPosition = Vector2.zero;
                currentSwipe = Vector2.zero;
                SwipeFlag = false;
            }
        }
    }
}
