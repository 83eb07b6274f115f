using System.Collections.Generic;
using UnityEngine;

public enum SwipeDirection
{
	None,
	Left,
	Right,
}

/// <summary>
/// Reads the touches each frame: a finger that moves sideways far enough is one swipe, reported
/// while it is still down and once per touch.
/// </summary>
public class GestureDetector
{
	#region Constants

	/// <summary>
	/// The share of the screen width a finger must travel to swipe.
	/// </summary>
	const float minSwipeWidthShare = 0.1f;

	#endregion

	#region Private members

	static GestureDetector mSharedInstance = null;

	/// <summary>
	/// Where each finger down that has not swiped yet began.
	/// </summary>
	Dictionary<int, Vector2> mStartPositions = new Dictionary<int, Vector2>();
	SwipeDirection mSwipeDirection;

	#endregion

	#region Public members

	public static GestureDetector sharedInstance
	{
		get { return mSharedInstance ?? (mSharedInstance = new GestureDetector()); }
	}

	/// <summary>
	/// Called once a frame, before IsSwiping.
	/// </summary>
	public void DetectSwipeUsingTouchInputOptimize()
	{
		mSwipeDirection = SwipeDirection.None;

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				mStartPositions[touch.fingerId] = touch.position;
				continue;
			}

			Vector2 startPosition;
			if (!mStartPositions.TryGetValue(touch.fingerId, out startPosition))
				continue;

			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				mStartPositions.Remove(touch.fingerId);
				continue;
			}

			float deltaX = touch.position.x - startPosition.x;
			if (Mathf.Abs(deltaX) >= Screen.width * minSwipeWidthShare)
			{
				mSwipeDirection = deltaX < 0 ? SwipeDirection.Left : SwipeDirection.Right;
				mStartPositions.Remove(touch.fingerId);
			}
		}
	}

	/// <summary>
	/// True in the frame the swipe was detected.
	/// </summary>
	public bool IsSwiping(SwipeDirection direction)
	{
		return mSwipeDirection == direction;
	}

	#endregion
}
