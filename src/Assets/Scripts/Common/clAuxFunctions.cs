using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public class clAuxFunctions
{
	// The folder where the game saves its files, ending with a separator
	public static string mGetApplicationSavePath()
	{
		return Application.persistentDataPath + "/";
	}

	public static bool mIsMobile()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	// The Voodoo SDK runs in the device builds only
	public static bool IsVoodooSdkAvailable()
	{
		return mIsMobile();
	}

	public static string mFormatValue(long aValue)
	{
		return aValue.ToString("N0", CultureInfo.InvariantCulture);
	}

	// 950 -> "950", 1500 -> "1.5K", 2000000 -> "2M"
	public static string mGetNumberInKiloFormat(int aValue)
	{
		if (aValue >= 1000000)
		{
			return (aValue / 1000000.0f).ToString("0.#", CultureInfo.InvariantCulture) + "M";
		}

		if (aValue >= 1000)
		{
			return (aValue / 1000.0f).ToString("0.#", CultureInfo.InvariantCulture) + "K";
		}

		return aValue.ToString(CultureInfo.InvariantCulture);
	}

	// Wraps the text into lines of at most aCharCount characters, breaking at spaces where it can;
	// no line break at the end
	public static string mBoxStringAtCharCountNoReturnAtTheEnd(int aCharCount, string aText)
	{
		StringBuilder lBox = new StringBuilder();
		string lLine = string.Empty;

		foreach (string lWord in aText.Split(' '))
		{
			string lRest = lWord;

			while (lRest.Length > aCharCount)
			{
				if (lLine.Length > 0)
				{
					lBox.Append(lLine).Append('\n');
					lLine = string.Empty;
				}

				lBox.Append(lRest.Substring(0, aCharCount)).Append('\n');
				lRest = lRest.Substring(aCharCount);
			}

			if (lLine.Length > 0 && lLine.Length + 1 + lRest.Length > aCharCount)
			{
				lBox.Append(lLine).Append('\n');
				lLine = string.Empty;
			}

			lLine = (lLine.Length > 0) ? lLine + " " + lRest : lRest;
		}

		lBox.Append(lLine);

		return lBox.ToString().TrimEnd('\n');
	}

	public static void mSetTextureOnSpriteRenderer(Texture2D aTexture, SpriteRenderer aSpriteRenderer)
	{
		aSpriteRenderer.sprite = Sprite.Create(aTexture, new Rect(0.0f, 0.0f, aTexture.width, aTexture.height), new Vector2(0.5f, 0.5f));
	}
}
