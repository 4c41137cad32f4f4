/*
 * Each builder makes a bare GameObject, hangs it under the given parent (or leaves it a root when
 * the parent is null), places it at a local position, adds one component and returns that
 * component so the caller can fill in its fields. The sprite builders also attach a new Sprite
 * whose name is the only thing that tells sprites apart. The button and pivot builders preset the
 * fields of the menu components they add.
 */
using TMPro;
using UnityEngine;

// Small builders for the blank placeholder objects of the scene and the prefabs: nothing is drawn,
// a sprite or a text only holds what the scripts put in it.
public static class clBuild
{
	public static GameObject mObject(string aName, Transform aParent, float aX, float aY, float aZ)
	{
		GameObject lObject = new GameObject(aName);
		if (aParent != null)
		{
			lObject.transform.parent = aParent;
		}
		// This is set after the parent because assigning a parent keeps the world position. In the
		// other order, (aX, aY, aZ) would be measured from the world origin instead of from the
		// parent.
		lObject.transform.localPosition = new Vector3(aX, aY, aZ);
		return lObject;
	}

	public static GameObject mObject(string aName, Transform aParent)
	{
		return mObject(aName, aParent, 0.0f, 0.0f, 0.0f);
	}

	public static Sprite mSpriteAsset(string aName)
	{
		Sprite lSprite = new Sprite();
		lSprite.name = aName;
		return lSprite;
	}

	public static SpriteRenderer mSprite(string aName, Transform aParent, float aX, float aY)
	{
		SpriteRenderer lRenderer = mObject(aName, aParent, aX, aY, 0.0f).AddComponent<SpriteRenderer>();
		// The sprite takes the lowercased object name, so an object named "Logo" carries a sprite
		// named "logo".
		lRenderer.sprite = mSpriteAsset(aName.ToLowerInvariant());
		return lRenderer;
	}

	public static TextMeshPro mTmp(string aName, Transform aParent, float aX, float aY)
	{
		return mObject(aName, aParent, aX, aY, 0.0f).AddComponent<TextMeshPro>();
	}

	public static TextMesh mText(string aName, Transform aParent, float aX, float aY)
	{
		return mObject(aName, aParent, aX, aY, 0.0f).AddComponent<TextMesh>();
	}

	// A button: a sprite with a box of its own that posts aNotification when released on it
	public static clMenuTouchComponent mButton(string aName, Transform aParent, float aX, float aY, float aWidth, float aHeight, string aNotification)
	{
		GameObject lObject = mObject(aName, aParent, aX, aY, 0.0f);
		SpriteRenderer lSprite = lObject.AddComponent<SpriteRenderer>();
		lSprite.sprite = mSpriteAsset("button");
		clMenuTouchComponent lTouch = lObject.AddComponent<clMenuTouchComponent>();
		// This relies on adding the touch component having already put a BoxCollider2D on the
		// object.
		lObject.GetComponent<BoxCollider2D>().size = new Vector2(aWidth, aHeight);
		lTouch.touchEventsEnabled = true;
		lTouch.touchUpNotification = aNotification;
		return lTouch;
	}

	public static clMenuPositionComponent mPivot(string aName, Transform aParent, Vector3 aShowing, Vector3 aHidden, bool aHidding)
	{
		GameObject lObject = mObject(aName, aParent, aShowing.x, aShowing.y, aShowing.z);
		clMenuPositionComponent lPivot = lObject.AddComponent<clMenuPositionComponent>();
		lPivot.showingPosition = aShowing;
		lPivot.hiddenPosition = aHidden;
		lPivot.isHidding = aHidding;
		lPivot.showSceneViewGizmos = false;
		return lPivot;
	}

	public static clMenuPositionComponent mPivot(string aName, Transform aParent)
	{
		// The pivot shows at its parent's origin and hides 20 units below it, and it starts out
		// shown.
		return mPivot(aName, aParent, Vector3.zero, new Vector3(0.0f, -20.0f, 0.0f), false);
	}

	public static clMenuColorFader mFader(GameObject aObject, float aTime)
	{
		clMenuColorFader lFader = aObject.AddComponent<clMenuColorFader>();
		lFader.interpolationTime = aTime;
		lFader.initialState = clMenuColorFader.STATE.STATE_IDLE;
		return lFader;
	}

	public static GameObject mParticle(string aName)
	{
		GameObject lObject = mObject(aName, null);
		lObject.AddComponent<ParticleSystem>();
		return lObject;
	}
}
