using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;

// The Unity player's part: loads the first scene, runs the frames and turns the commands of
// standard input into touches, keys and clicks; `screen` prints what the screen shows.
public class clPlayer
{
	private readonly TextWriter pOut;
	/// <summary>
	/// This is set only by `quit`, and the caller's read loop checks it through pHasQuit to stop
	/// reading.
	/// </summary>
	private bool pQuit;

	public clPlayer(string aDataPath, TextWriter aOut)
	{
		pOut = aOut;
		// The output and the absolute data path, without a trailing slash, go to StandIn before
		// clScene.mBuild, so the scene is built with both already in place.
		Directory.CreateDirectory(aDataPath);
		StandIn.Out = aOut;
		StandIn.DataPath = Path.GetFullPath(aDataPath).TrimEnd('/');
		clScene.mBuild();
	}

	public bool pHasQuit
	{
		get { return pQuit; }
	}

	public void mRunFrames(int aCount)
	{
		for (int i = 0; i < aCount; i++)
		{
			StandIn.RunFrame();
		}
	}

	// One command line; false for an unknown command or bad arguments
	public bool mExecute(string aLine)
	{
		// The line splits into at most two parts, so `gui New Game` gives the argument "New Game".
		// Blank lines and lines starting with # are skipped without an echo.
		string[] lWords = aLine.Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (lWords.Length == 0 || lWords[0].StartsWith("#", StringComparison.Ordinal))
		{
			return true;
		}
		string lArgument = lWords.Length > 1 ? lWords[1].Trim() : string.Empty;
		pOut.WriteLine("> " + aLine.Trim());

		switch (lWords[0])
		{
			case "wait":
				float lSeconds;
				if (!mParse(lArgument, out lSeconds))
				{
					break;
				}
				// At sixty frames a second, `wait 0.5` runs 30 frames and `wait 0.01` runs one,
				// since 0.6 rounds to 1. A negative time runs none. An unreadable number breaks
				// out to the unknown-command message.
				mRunFrames(Mathf.RoundToInt(lSeconds * 60.0f));
				return true;
			case "tap":
				return mTap(lArgument);
			case "drag":
				return mDrag(lArgument);
			case "key":
				// Press and release fall on separate frames, so a script polling the key sees it
				// down on one frame and up on the next.
				StandIn.KeyDown(lArgument);
				StandIn.RunFrame();
				StandIn.KeyUp(lArgument);
				StandIn.RunFrame();
				return true;
			case "gui":
				StandIn.ClickGui(lArgument);
				StandIn.RunFrame();
				return true;
			case "pause":
				StandIn.Pause(true);
				return true;
			case "resume":
				StandIn.Pause(false);
				StandIn.RunFrame();
				return true;
			case "screen":
				mScreen();
				return true;
			case "offline":
			case "online":
				StandIn.Offline = lWords[0] == "offline";
				return true;
			case "quit":
				pQuit = true;
				return true;
		}

		pOut.WriteLine("unknown command or arguments: " + aLine.Trim());
		return false;
	}

	private static bool mParse(string aText, out float aValue)
	{
		return float.TryParse(aText, NumberStyles.Float, CultureInfo.InvariantCulture, out aValue);
	}

	// Touches the centre of the active object through the camera that sees it
	private bool mTap(string aName)
	{
		GameObject lTarget = null;
		foreach (GameObject lObject in mActiveObjects())
		{
			if (lObject.name != aName)
			{
				continue;
			}
			// Several active objects may share the name. mTapsBefore keeps the better one, and on
			// a full tie the object met first in the walk stays.
			if (lTarget == null || mTapsBefore(lObject, lTarget))
			{
				lTarget = lObject;
			}
		}
		if (lTarget == null)
		{
			pOut.WriteLine("tap: no active object " + aName);
			return false;
		}

		clMenuTouchComponent lTouch = lTarget.GetComponent<clMenuTouchComponent>();
		// An object whose touch component asks for the game camera is projected through
		// Camera.main, and anything else through the menu camera.
		Camera lCamera = (lTouch != null && lTouch.useGameCamera) ? Camera.main : clScene.pMenuCamera;
		Vector2 lPosition = lCamera.WorldToScreenPoint(lTarget.transform.position);
		mTouch(lPosition, TouchPhase.Began);
		mTouch(lPosition, TouchPhase.Ended);
		// Each mTouch call already ran its frame, so this empties the touch list and later frames
		// see no finger.
		StandIn.SetTouches();
		return true;
	}

	// Of objects of one name: those that take taps first, then the nearest to the camera, then the
	// nearest to the middle of the screen
	private static bool mTapsBefore(GameObject aObject, GameObject aOther)
	{
		// For example, of two "Back" objects, one with an enabled BoxCollider2D at z 0 wins over
		// one without a collider at z -5. Only between equals does the lower z win, and only at
		// equal z does the x-y distance to the menu camera decide.
		bool lTaps = mTakesTaps(aObject);
		if (lTaps != mTakesTaps(aOther))
		{
			return lTaps;
		}
		float lZ = aObject.transform.position.z;
		float lOtherZ = aOther.transform.position.z;
		if (lZ != lOtherZ)
		{
			return lZ < lOtherZ;
		}
		Vector2 lMiddle = clScene.pMenuCamera.transform.position;
		return Vector2.Distance(aObject.transform.position, lMiddle) < Vector2.Distance(aOther.transform.position, lMiddle);
	}

	private static bool mTakesTaps(GameObject aObject)
	{
		BoxCollider2D lBox = aObject.GetComponent<BoxCollider2D>();
		return lBox != null && lBox.enabled;
	}

	// One touch across the screen (fractions of width and height, 0,0 bottom left) over S seconds
	private bool mDrag(string aArguments)
	{
		string[] lParts = aArguments.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		float[] lValues = new float[5];
		if (lParts.Length != 5)
		{
			pOut.WriteLine("drag: X0 Y0 X1 Y1 S");
			return false;
		}
		for (int i = 0; i < 5; i++)
		{
			if (!mParse(lParts[i], out lValues[i]))
			{
				pOut.WriteLine("drag: X0 Y0 X1 Y1 S");
				return false;
			}
		}

		// There are at least two steps, so a Moved touch always comes between Began and Ended, and
		// the loop sends lFrames + 1 touches. For example, `drag 0 0.5 1 0.5 0.5` gives 30 steps
		// and 31 frames, with step 15 at half the screen width.
		int lFrames = Math.Max(2, Mathf.RoundToInt(lValues[4] * 60.0f));
		for (int i = 0; i <= lFrames; i++)
		{
			float t = (float)i / lFrames;
			Vector2 lPosition = new Vector2((lValues[0] + (lValues[2] - lValues[0]) * t) * Screen.width, (lValues[1] + (lValues[3] - lValues[1]) * t) * Screen.height);
			mTouch(lPosition, i == 0 ? TouchPhase.Began : (i == lFrames ? TouchPhase.Ended : TouchPhase.Moved));
		}
		StandIn.SetTouches();
		return true;
	}

	private static void mTouch(Vector2 aPosition, TouchPhase aPhase)
	{
		Touch lTouch = new Touch();
		lTouch.position = aPosition;
		lTouch.phase = aPhase;
		StandIn.SetTouches(lTouch);
		StandIn.RunFrame();
	}

	private static List<GameObject> mActiveObjects()
	{
		List<GameObject> lActive = new List<GameObject>();
		foreach (GameObject lRoot in StandIn.Roots)
		{
			mCollectActive(lRoot.transform, lActive);
		}
		return lActive;
	}

	private static void mCollectActive(Transform aTransform, List<GameObject> aActive)
	{
		// An inactive object hides its whole subtree, so only objects active all the way up are
		// collected.
		if (!aTransform.gameObject.activeSelf)
		{
			return;
		}
		aActive.Add(aTransform.gameObject);
		foreach (Transform lChild in aTransform)
		{
			mCollectActive(lChild, aActive);
		}
	}

	// ---------------------------------------------------------------- screen

	private void mScreen()
	{
		pOut.WriteLine("--- screen");
		foreach (GameObject lRoot in StandIn.Roots)
		{
			List<string> lLines = new List<string>();
			mDescribe(lRoot.transform, 0, lLines);
			foreach (string lLine in lLines)
			{
				pOut.WriteLine(lLine);
			}
		}
		foreach (string lLabel in StandIn.GuiLabels)
		{
			pOut.WriteLine("gui: " + lLabel);
		}
		pOut.WriteLine("---");
	}

	// The lines of an active object that draws or takes taps, and of its parents on the way
	private static bool mDescribe(Transform aTransform, int aDepth, List<string> aLines)
	{
		GameObject lObject = aTransform.gameObject;
		if (!lObject.activeSelf)
		{
			return false;
		}

		string lWhat = mDrawn(lObject);
		// The object's line is inserted ahead of its children's lines once those are known. That
		// way a parent prints above the children that made it visible, indented two spaces per
		// level.
		int lAt = aLines.Count;
		bool lShown = false;
		foreach (Transform lChild in aTransform)
		{
			lShown |= mDescribe(lChild, aDepth + 1, aLines);
		}
		if (lWhat.Length > 0 || lShown)
		{
			aLines.Insert(lAt, new string(' ', aDepth * 2) + lObject.name + lWhat);
			return true;
		}
		return false;
	}

	private static string mDrawn(GameObject aObject)
	{
		// A sprite counts only when one is set, GUIText and GUITexture only when enabled, and the
		// collider only when enabled. TextMesh and TMP_Text count in any state. A button shows,
		// for example, " sprite=button [tap]".
		string lWhat = string.Empty;
		SpriteRenderer lSprite = aObject.GetComponent<SpriteRenderer>();
		if (lSprite != null && lSprite.sprite != null)
		{
			lWhat += " sprite=" + lSprite.sprite.name;
		}
		TextMesh lText = aObject.GetComponent<TextMesh>();
		if (lText != null)
		{
			lWhat += " text=\"" + mEscape(lText.text) + "\"";
		}
		TMP_Text lTmp = aObject.GetComponent<TMP_Text>();
		if (lTmp != null)
		{
			lWhat += " text=\"" + mEscape(lTmp.text) + "\"";
		}
		GUIText lGuiText = aObject.GetComponent<GUIText>();
		if (lGuiText != null && lGuiText.enabled)
		{
			lWhat += " text=\"" + mEscape(lGuiText.text) + "\"";
		}
		GUITexture lGuiTexture = aObject.GetComponent<GUITexture>();
		if (lGuiTexture != null && lGuiTexture.enabled && lGuiTexture.texture != null)
		{
			lWhat += " texture=" + lGuiTexture.texture.name;
		}
		BoxCollider2D lBox = aObject.GetComponent<BoxCollider2D>();
		if (lBox != null && lBox.enabled)
		{
			lWhat += " [tap]";
		}
		return lWhat;
	}

	private static string mEscape(string aText)
	{
		// Null prints as empty text and newlines as \n, which keeps every object on one output
		// line.
		return (aText ?? string.Empty).Replace("\n", "\\n");
	}
}
