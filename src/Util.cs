/*
 * Gathers static helpers on a MonoBehaviour for a rummy-style board game. It buffers log lines
 * that can be dumped to a file and runs coroutine HTTP requests for images, login, rewarded video,
 * reports and purchases. It decodes integer piece codes, then validates and scores melds from
 * them. It also groups pieces on the board, formats numbers and drives DOTween UI animations.
 * Shared state lives in the static StringBuilders and in Overlord's static dictionaries. Image
 * loading goes from RequestLocalFile to the disk copy, falling back to AssetLoader; SendURLRequest
 * downloads, may save to disk, then GetTexture caches a sprite in Overlord.AssetDictionary. Every
 * IEnumerator here runs only when started as a coroutine, for example through
 * GlobalStartCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.renredex.goxlib.messages;
using com.renredex.goxlib.model.rummyboard;
using DG.Tweening;
using Facebook.Unity;
using SimpleJSON;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Util : MonoBehaviour
{
	/// <summary>
	/// LogColorPrefix and LogColorSufix are the two halves of a Unity rich-text tag that
	/// EditorColorWrap puts around a card label, giving "&lt;color=#hex&gt;5&lt;/color&gt;".
	/// </summary>
	public const string LogColorPrefix = "<color=";
	public const string LogColorSufix = "</color>";
	private static StringBuilder _utilStringBuilder;
	/// <summary>
	/// Created on first read. The NumeralCommaSplit overloads replace it with a new builder on each
	/// call, so text from an earlier call is never carried over.
	/// </summary>
	public static StringBuilder UtilStringBuilder { get { if (_utilStringBuilder == null) { _utilStringBuilder = new StringBuilder(); } return _utilStringBuilder; } set { _utilStringBuilder = value; } }
	private static StringBuilder _logStringBuilder;
	/// <summary>
	/// Collects every buffered log line with its timestamp, and WriteToFile dumps it. Nothing in
	/// this class clears it, so it grows for the whole session.
	/// </summary>
	public static StringBuilder LogStringBuilder { get { if (_logStringBuilder == null) { _logStringBuilder = new StringBuilder(); } return _logStringBuilder; } set { _logStringBuilder = value; } }
	public static bool LogDictionaryTryCatchExceptions = false;

	/// <summary>
	/// Lets callers skip a download when a sprite is already cached under the key that
	/// SaveSpriteAsset uses.
	/// </summary>
	public static bool AssetDictionaryContainsCachedKey(string cacheKey)
	{
		if (Overlord.AssetDictionary.ContainsKey(cacheKey))
		{
			return true;
		}
		return false;
	}

	#region Local Logs

	/// <summary>
	/// Outside the two named scenes the message goes only to the Unity console and is not kept in
	/// LogStringBuilder. Inside them, console output depends on Overlord.Instance.DebugMode. The
	/// line is still always appended to the buffer, prefixed with the timestamp, tag and match
	/// state.
	/// </summary>
	public static void Log(object obj)
	{
		if (SceneManager.GetActiveScene().name != "GameScene" && SceneManager.GetActiveScene().name != "MainMenuScene")
		{
			Debug.Log(obj);
			return;
		}
		if (Overlord.Instance.DebugMode)
		{
			Debug.Log("\n" + Overlord.RECONNECT_DEBUG_TAG + Overlord.MatchState + obj + "\n");
		}
		if (Overlord.DebugRobotInit)
		{
			LeaveBreadcrumb(Overlord.RECONNECT_DEBUG_TAG + Overlord.MatchState + obj.ToString());
		}
		LogStringBuilder.AppendLine(LogTimeStamp() + Overlord.RECONNECT_DEBUG_TAG + Overlord.MatchState + obj + "");
	}

	/// <summary>
	/// Unlike Log(object), this overload has no scene check, and a null Overlord.Instance only
	/// skips the console output. It can therefore run before Overlord exists, and the line is still
	/// buffered.
	/// </summary>
	public static void Log(object obj, Color color)
	{
		if (Overlord.Instance != null && Overlord.Instance.DebugMode)
		{
			Debug.Log("\n" + Overlord.RECONNECT_DEBUG_TAG + Overlord.MatchState + obj + "\n");
		}
		if (Overlord.DebugRobotInit)
		{
			LeaveBreadcrumb(Overlord.RECONNECT_DEBUG_TAG + Overlord.MatchState + obj.ToString());
		}
		LogStringBuilder.AppendLine(LogTimeStamp() + Overlord.RECONNECT_DEBUG_TAG + Overlord.MatchState + obj + "");
	}

	private static void LeaveBreadcrumb(string s)
	{
	}

	/// <summary>
	/// The file name joins the output prefix, the username and uid (or "NONE" when there is no
	/// local user), the app version with dots turned into underscores, the bundle code, day-month,
	/// and hour followed by minute. Any exception while building the name or writing is caught and
	/// passed to Notify instead of reaching the caller.
	/// </summary>
	public static void WriteToFile()
	{
		try
		{
			File.WriteAllText(DataValues.DEBUG_FILE_OUTPUT + "_" + (LocalUserData.IsNotNull ? LocalUserData.UserPublicProfile.username : "NONE") + "_" + (LocalUserData.IsNotNull ? LocalUserData.UserPublicProfile.uid + "" : "NONE") + "_" + Application.version.Replace('.', '_') + "_" + CurrentBundleVersion.bundleVersionCode + "_" + DateTime.Now.Day + "-" + DateTime.Now.Month + "_" + DateTime.Now.Hour + DateTime.Now.Minute, LogStringBuilder.ToString());
		}
		catch (Exception e)
		{
			Notify(e);
		}
	}

	private static void Notify(Exception exception)
	{
	}

	/// <summary>
	/// Overlord.Instance must exist, since DebugMode is read without a null check. The breadcrumb
	/// text leaves out the match state that the buffered line carries.
	/// </summary>
	public static void LogError(object obj, UnityEngine.Object context = null)
	{
		if (Overlord.Instance.DebugMode)
		{
			if (context == null)
			{
				Debug.LogError(obj);
			}
			else
			{
				Debug.LogError(obj, context);
			}
		}
		if (Overlord.DebugRobotInit)
		{
			LeaveBreadcrumb(Overlord.RECONNECT_DEBUG_TAG + obj.ToString());
		}
		LogStringBuilder.AppendLine(LogTimeStamp() + Overlord.RECONNECT_DEBUG_TAG + Overlord.MatchState + obj + "");
	}

	#endregion
	
	#region Http Requests

	/// <summary>
	/// Nothing runs until this is started as a coroutine. logRnd only tags the log lines so a
	/// request and its reply can be paired. On a network error only onerror runs. On success the
	/// image may be written to disk first, then GetTexture caches it as a sprite and calls
	/// oncomplete.
	/// </summary>
	public static IEnumerator SendURLRequest(int logRnd, string url, string cacheKey, System.Action onerror = null, System.Action oncomplete = null, bool saveOnDisk = false)
	{
		WWW www = new WWW(url);

		Log(logRnd + " Image Request Sent! " + cacheKey + " \n" + url);

		yield return www;

		Log(logRnd + " Image Request Received! " + cacheKey);

		if (!string.IsNullOrEmpty(www.error))
		{
			Log(logRnd + " Image Request Failed! " + cacheKey);
			if (onerror != null)
			{
				onerror();
			}
		}
		else
		{
			if (saveOnDisk)
			{
				SaveToDisk(www.texture, cacheKey);
			}

			GetTexture(www, cacheKey, oncomplete);
		}
	}

	public static IEnumerator RequestLocalFile(int logNo, string externalURL, string cacheKey, System.Action onError = null, System.Action onComplete = null)
	{
		// Looks for the image in the app's persistent data folder, named by cacheKey plus
		// DataValues.PNG_EXT.
		string localPathUrl = Application.persistentDataPath + "/" + cacheKey + DataValues.PNG_EXT;
		WWW www = new WWW(DataValues.LOCAL_PATH_PREFIX + localPathUrl);

		Log("" + logNo + " Local Request! url: " + localPathUrl);

		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			// Download image from external URL
			Log("" + logNo + " Local Request! onError: " + www.error + " " + localPathUrl, Color.red);
			// A missing or unreadable local file is not reported to onError here; the same
			// callbacks are handed to the external request instead.
			AssetLoader.RequestExternalFile(logNo, externalURL, cacheKey, onError, onComplete, true);

		}
		else
		{
			Log(logNo + " Local Request! onSucccess!");
			GetTexture(www, cacheKey, onComplete);
		}
	}

	#endregion

	#region Helpers

	/// <summary>
	/// Any failure to encode or write is swallowed, so the caller's flow continues and the image is
	/// simply not on disk.
	/// </summary>
	private static void SaveToDisk(Texture2D texture, string cacheKey)
	{
		try
		{
			Log("Writing to path: " + Application.persistentDataPath + "/" + cacheKey + ".png");
			var bytes = texture.EncodeToPNG();

			File.WriteAllBytes(Application.persistentDataPath + "/" + cacheKey + ".png", bytes);
		}
		catch (Exception)
		{
		}
	}

	private static void AssignSpriteToImageComponents(Image[] imageComponent, Sprite spr)
	{
		if (spr && imageComponent != null && imageComponent.Length > 0)
		{
			for (int i = 0; i < imageComponent.Length; i++)
			{
				if (imageComponent[i])
				{
					Log("Image Component being populated: " + imageComponent[i].name);
					imageComponent[i].sprite = spr;
				}
			}
		}
	}

	/// <summary>
	/// Uses the whole texture; the pivot (1,1) is the sprite's top-right corner in normalized
	/// coordinates.
	/// </summary>
	private static Sprite GetSpriteFromTexture(Texture2D tex)
	{
		return Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(1, 1));
	}

	/// <summary>
	/// The first sprite stored under a key wins. A later sprite for the same key is created but not
	/// kept.
	/// </summary>
	private static void SaveSpriteAsset(Sprite spr, string cacheKey)
	{
		if (!Overlord.AssetDictionary.ContainsKey(cacheKey))
		{
			Overlord.AssetDictionary.Add(cacheKey, spr);
		}
	}

	private static void GetTexture(WWW www, string cacheKey, System.Action callback = null)
	{
		Log("Sprites Array is being populated...! " + cacheKey);
		// A 1x1 placeholder; LoadImageIntoTexture replaces its contents and size with the
		// downloaded image.
		Texture2D texture = new Texture2D(1, 1);

		www.LoadImageIntoTexture(texture);
		Sprite spr = GetSpriteFromTexture(texture);

		SaveSpriteAsset(spr, cacheKey);

		// Runs even when the key was already cached and the new sprite was dropped.
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Runs the coroutine on Overlord.Instance, so it lives as long as that object rather than the
	/// caller.
	/// </summary>
	public static void GlobalStartCoroutine(IEnumerator enumerator)
	{
		Overlord.Instance.StartCoroutine(enumerator);
	}

	/// <summary>
	/// Stopping needs the same IEnumerator instance that was started; calling the coroutine method
	/// again makes a new instance that matches nothing. Null is ignored.
	/// </summary>
	public static void GlobalStopCoroutine(IEnumerator enumerator)
	{
		if (enumerator != null)
		{
			Overlord.Instance.StopCoroutine(enumerator);
		}
	}

	#endregion

	#region Card Codes

	/// <summary>
	/// The code's last three digits index the piece. Values 1 to 104 cover four colors of 26 each,
	/// which is two sets of 13 numbers per color. Example: code 2040 gives (40 - 1) / 26 = 1, and
	/// jolly codes from 105 give 4.
	/// </summary>
	public static int GetCardColor(int code)
	{
		return Mathf.FloorToInt((code % 1000 - 1) / 26);
	}

	/// <summary>
	/// Example: code 2040 gives ((40 - 1) % 13) + 1 = 1. Code 14 also gives 1, while code 13 gives
	/// 13.
	/// </summary>
	public static int GetCardNumber(int code)
	{
		return ((code % 1000 - 1) % 13) + 1;
	}

	/// <summary>
	/// The thousands part of the code; for example 2040 gives 2.
	/// </summary>
	public static int GetCardOwner(int code)
	{
		return code / 1000;
	}

	/// <summary>
	/// Anything above 104 in the last three digits is a jolly.
	/// </summary>
	public static bool CardIsJolly(int code)
	{
		return code % 1000 > 104;
	}

	/// <summary>
	/// Colors 0 to 3 map to the four DataValues piece colors, and 4 (the jolly range) maps to a
	/// fixed dark red. Any other value falls back to white.
	/// </summary>
	public static Color GetColorFromCardColorCode(int cardColor)
	{
		Color color = Color.white;

		switch (cardColor)
		{
			case 0:
				color = DataValues.COLOR_RED;
				break;
			case 1:
				color = DataValues.COLOR_BLACK;
				break;
			case 2:
				color = DataValues.COLOR_BLUE;
				break;
			case 3:
				color = DataValues.COLOR_YELLOW;
				break;
			case 4:
				color = ColorX.FromHex("#B30000FF");
				break;
		}

		return color;
	}

	/// <summary>
	/// Returns a leading space followed by the short label from GetCardNumberAndColor, for example
	/// " 1B" for code 2040, so labels concatenate into a spaced list.
	/// </summary>
	public static string LogCardNumberAndColor(int code, bool editorColorWrap = true)
	{
		string str = " ";

		bool cardIsJolly = Util.CardIsJolly(code);
		
		if (editorColorWrap)
		{
			editorColorWrap = false;
		}

		if (editorColorWrap)
		{
			str += EditorColorWrap(code, cardIsJolly);
		}
		else
		{
			str += GetCardNumberAndColor(code, cardIsJolly);
		}

		return str;
	}

	/// <summary>
	/// Picks the letter by comparing the resolved Color with the DataValues colors: "b" for blue,
	/// "B" black, "R" red, "Y" yellow. Jolly pieces are just "J". Example: code 40 is color 1
	/// (black) and number 1, so it gives "1B".
	/// </summary>
	public static string GetCardNumberAndColor(int code, bool cardIsJolly)
	{
		string str = string.Empty;

		if (!cardIsJolly)
		{
			str += GetCardNumber(code);
			if (GetColorFromCardColorCode(GetCardColor(code)) == DataValues.COLOR_BLUE)
			{
				str += "b";
			}
			else if (GetColorFromCardColorCode(GetCardColor(code)) == DataValues.COLOR_BLACK)
			{
				str += "B";
			}
			else if (GetColorFromCardColorCode(GetCardColor(code)) == DataValues.COLOR_RED)
			{
				str += "R";
			}
			else if (GetColorFromCardColorCode(GetCardColor(code)) == DataValues.COLOR_YELLOW)
			{
				str += "Y";
			}
		}
		else
		{
			str += "J";
		}

		return str;
	}

	public static string EditorColorWrap(int code, bool isJolly)
	{
		return  LogColorPrefix + ColorX.ToHex(GetColorFromCardColorCode(GetCardColor(code)), true) + ">"+ (isJolly ? "J" : GetCardNumber(code) + "") + LogColorSufix + " ";
	}

	/// <summary>
	/// Elements must be boxed ints or the cast throws. Null or empty input gives "".
	/// </summary>
	public static string LogArrayCardNumberAndColor(System.Collections.ArrayList newMeld)
	{
		StringBuilder str = new StringBuilder();
		if (newMeld != null && newMeld.Count > 0)
		{
			for (int i = 0; i < newMeld.Count; i++)
			{
				str.Append(LogCardNumberAndColor((int)newMeld[i]));
			}
		}

		return str.ToString();
	}

	/// <summary>
	/// The list must not be null; each piece's PieceCode is labelled in list order.
	/// </summary>
	public static string LogArrayCardNumberAndColor(List<PieceScript> newMeld)
	{
		StringBuilder str = new StringBuilder();
		for (int i = 0; i < newMeld.Count; i++)
		{
			str.Append(LogCardNumberAndColor(newMeld[i].PieceCode));
		}
		return str.ToString();
	}

	/// <summary>
	/// Fields are not zero-padded, so 09:05:03 prints as "[9:5:3]".
	/// </summary>
	public static string LogTimeStamp()
	{
		return "[" + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + "]";
	}

	#endregion

	#region UI Handling

	/// <summary>
	/// With zero or negative duration the alpha is set at once and null is returned, so callers
	/// must null-check before chaining. Otherwise the tween runs from the current alpha to the
	/// target and keeps RGB.
	/// </summary>
	public static Tweener FadeColor(Image image, float alpha, float duration = 0.0f)
	{
		if (duration <= 0.0f)
		{
			image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
			return null;
		}

		return image.DOColor(new Color(image.color.r, image.color.g, image.color.b, alpha), duration);
	}

	public static Tweener FadeColor(TextMeshProUGUI text, float alpha, float duration = 0.0f)
	{
		if (duration <= 0.0f)
		{
			text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
			return null;
		}

		// The text version first drops alpha to 0, so it always fades in from transparent, unlike
		// the Image overload, which starts from its current alpha.
		text.color = new Color(text.color.r, text.color.g, text.color.b, 0.0f);
		return text.DOColor(new Color(text.color.r, text.color.g, text.color.b, alpha), duration);
	}

	#endregion

	#region Lists and Arrays

	#endregion

	#region Pieces Logic

	/// <summary>
	/// Books are checked first, so a meld valid both ways is scored as a book. In a book, the first
	/// non-jolly number sets the points per piece, multiplied by the piece count: PIECE_NO_1_POINTS
	/// for an ace, low for 2 to 9, high from 10. An all-jolly book keeps no = 0 and scores low
	/// points. A meld that is neither book nor run returns 0.
	/// </summary>
	public static int GetMeldPoints(List<PieceScript> meld)
	{
		if (EvaluateMeldBook(meld))
		{
			int no = 0;
			for (int i = 0; i < meld.Count; i++)
			{
				if (!CardIsJolly(meld[i].PieceCode))
				{
					no = GetCardNumber(meld[i].PieceCode);
					break;
				}
			}

			if (no == 1)
			{
				return DataValues.PIECE_NO_1_POINTS * meld.Count;
			}
			else if (no < 10)
			{
				return DataValues.PIECE_LOW_POINTS * meld.Count;
			}
			else
			{
				return DataValues.PIECE_HIGH_POINTS * meld.Count;
			}
		}
		else if (EvaluateMeldRun(meld))
		{
			// In a run, the first non-jolly piece fixes the starting value: its number minus its
			// index, since earlier jollies stand for lower numbers. An ace after index 0 is read
			// as 14. Examples: [J, 5, 6] starts at 4, and [J, J, J, J, A] starts at 14 - 4 = 10.
			int no = 0;
			int score = 0;
			for (int i = 0; i < meld.Count; i++)
			{
				if (!CardIsJolly(meld[i].PieceCode))
				{
					no = GetCardNumber(meld[i].PieceCode);
					if (no == 1 && i > 0)
					{
						no = 14 - i;
					}
					else
					{
						no -= i;
					}

					break;
				}
			}

			// Each value in the run scores low below 10 and high from 10. [Q, K, A] covers 12, 13
			// and 14, so it scores three highs; [A, 2, 3] covers 1, 2 and 3, so it scores three
			// lows. A run ace therefore never earns PIECE_NO_1_POINTS.
			for (int i = no; i < no + meld.Count; i++)
			{
				if (i < 10)
				{
					score += DataValues.PIECE_LOW_POINTS;
				}
				else
				{
					score += DataValues.PIECE_HIGH_POINTS;
				}
			}

			return score;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Same scoring as the List overload, reading boxed int piece codes.
	/// </summary>
	public static int GetMeldPoints(ArrayList meld)
	{
		if (EvaluateMeldBook(meld))
		{
			int no = 0;
			for (int i = 0; i < meld.Count; i++)
			{
				if (!CardIsJolly((int)meld[i]))
				{
					no = GetCardNumber((int)meld[i]);
					break;
				}
			}

			if (no == 1)
			{
				return DataValues.PIECE_NO_1_POINTS * meld.Count;
			}
			else if (no < 10)
			{
				return DataValues.PIECE_LOW_POINTS * meld.Count;
			}
			else
			{
				return DataValues.PIECE_HIGH_POINTS * meld.Count;
			}
		}
		else if (EvaluateMeldRun(meld))
		{
			int no = 0;
			int score = 0;
			for (int i = 0; i < meld.Count; i++)
			{
				if (!CardIsJolly((int)meld[i]))
				{
					no = GetCardNumber((int)meld[i]);
					if (no == 1 && i > 0)
					{
						no = 14 - i;
					}
					else
					{
						no -= i;
					}

					break;
				}
			}

			for (int i = no; i < no + meld.Count; i++)
			{
				if (i < 10)
				{
					score += DataValues.PIECE_LOW_POINTS;
				}
				else
				{
					score += DataValues.PIECE_HIGH_POINTS;
				}
			}

			return score;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Checks pieces in list order. A run needs at least three pieces, all non-jolly pieces in one
	/// color, and each numbered piece exactly one above the value counted before it. A jolly after
	/// the first numbered piece takes the next value and may not pass 14. A king may be followed by
	/// an ace, counted as 14, but nothing can follow that ace: [K, A, 2] fails because 2 is checked
	/// against 15. A list made only of jollies passes, since starting stays 0.
	/// </summary>
	public static bool EvaluateMeldRun(List<PieceScript> meld)
	{
		int colors = -1;
		int starting = 0;

		//it must have at least 3 pieces
		if (meld.Count < 3)
		{
			return false;
		}

		for (int i = 0; i < meld.Count; i++)
		{
			if (!CardIsJolly(meld[i].PieceCode))
			{
				int no = GetCardNumber(meld[i].PieceCode);
				int color = GetCardColor(meld[i].PieceCode);

				if (colors == -1)
				{
					colors = color;
				}
				else if (colors != color)
				{
					return false;
				}

				if (starting == 0)
				{
					starting = no;
				}
				else
				{
					starting++;
					if (starting != no)
					{
						if (starting != 14 || no != 1)
						{
							return false;
						}
					}
				}
			}
			else
			{
				if (starting > 0)
				{
					starting++;
					if (starting > 14)
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Same rules as the List overload, reading boxed int codes.
	/// </summary>
	public static bool EvaluateMeldRun(ArrayList meld)
	{
		int colors = -1;
		int starting = 0;

		//it must have at least 3 pieces
		if (meld.Count < 3)
		{
			return false;
		}

		for (int i = 0; i < meld.Count; i++)
		{
			if (!CardIsJolly((int)meld[i]))
			{
				int no = GetCardNumber((int)meld[i]);
				int color = GetCardColor((int)meld[i]);

				if (colors == -1)
				{
					colors = color;
				}
				else if (colors != color)
				{
					return false;
				}

				if (starting == 0)
				{
					starting = no;
				}
				else
				{
					starting++;
					if (starting != no)
					{
						if (starting != 14 || no != 1)
						{
							return false;
						}
					}
				}
			}
			else
			{
				if (starting > 0)
				{
					starting++;
					if (starting > 14)
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// A book needs three or four pieces, with every non-jolly piece the same number and no color
	/// used twice; colors are tallied in values by index 0 to 3. Jollies fill the remaining places
	/// unchecked. Examples: [7R, 7B, J] passes, [7R, 7R, 7B] fails on the repeated red, and three
	/// jollies pass.
	/// </summary>
	public static bool EvaluateMeldBook(List<PieceScript> meld)
	{
		//cant have more than 4 pieces or less than 3
		if (meld.Count > 4 || meld.Count < 3)
		{
			return false;
		}

		int[] values = { 0, 0, 0, 0 };
		int number = 0;

		for (int i = 0; i < meld.Count; i++)
		{
			if (!CardIsJolly(meld[i].PieceCode))
			{
				int no = GetCardNumber(meld[i].PieceCode);
				int color = GetCardColor(meld[i].PieceCode);

				values[color]++;

				if (number > 0)
				{
					if (number != no)
					{
						return false;
					}
				}
				else
				{
					number = no;
				}
			}
		}

		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] > 1)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Same checks as the List overload, on boxed int codes.
	/// </summary>
	public static bool EvaluateMeldBook(ArrayList meld)
	{
		//cant have more than 4 pieces or less than 3
		if (meld.Count > 4 || meld.Count < 3)
		{
			return false;
		}

		int[] values = { 0, 0, 0, 0 };
		int number = 0;

		for (int i = 0; i < meld.Count; i++)
		{
			if (!CardIsJolly((int)meld[i]))
			{
				int no = GetCardNumber((int)meld[i]);
				int color = GetCardColor((int)meld[i]);

				values[color]++;

				if (number > 0)
				{
					if (number != no)
					{
						return false;
					}
				}
				else
				{
					number = no;
				}
			}
		}

		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] > 1)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Null or empty input gives an empty ArrayList; otherwise the result holds the piece codes in
	/// order.
	/// </summary>
	public static ArrayList GetArrayListFromList(List<PieceScript> list)
	{
		ArrayList arrayList = new ArrayList();

		if (list != null && list.Any())
		{
			for (int i = 0; i < list.Count; i++)
			{
				arrayList.Add(list[i].PieceCode);
			}
		}

		return arrayList;
	}

	/// <summary>
	/// Produces one inner ArrayList of piece codes per meld, in the same order, so melds travel as
	/// plain values.
	/// </summary>
	public static ArrayList GetArrayListFromMelds(List<List<PieceScript>> melds)
	{
		ArrayList meldsArrayList = new ArrayList();

		if (melds != null && melds.Any())
		{
			for (int i = 0; i < melds.Count; i++)
			{
				ArrayList thisMeldArrayList = new ArrayList();

				for (int j = 0; j < melds[i].Count; j++)
				{
					thisMeldArrayList.Add(melds[i][j].PieceCode);
				}

				meldsArrayList.Add(thisMeldArrayList);
			}
		}

		return meldsArrayList;
	}

	/// <summary>
	/// Copies the CStealS objects themselves, not codes. Null or empty input gives an empty list.
	/// </summary>
	public static ArrayList GetArrayListFromStolen(List<CStealS> stolen)
	{
		ArrayList arrayList = new ArrayList();

		if (stolen != null && stolen.Any())
		{
			for (int i = 0; i < stolen.Count; i++)
			{
				arrayList.Add(stolen[i]);
			}
		}

		return arrayList;
	}

	#endregion

	#region Helpers

	/// <summary>
	/// Works in place. Destroyed or missing pieces are removed first, stepping i back so the
	/// element that slides into the gap is still checked.
	/// </summary>
	public static void BubbleSort(List<PieceScript> pieceList)
	{
		for (int i = 0; i < pieceList.Count; i++)
		{
			if (!pieceList[i] || !pieceList[i].transform)
			{
				pieceList.RemoveAt(i);
				i--;
			}
		}

		// For each i, the inner pass swaps whenever piece i lies left of piece j. After all passes
		// the list is in ascending localPosition.x order, at n squared comparisons.
		for (int i = 0; i < pieceList.Count; i++)
		{
			for (int j = 0; j < pieceList.Count; j++)
			{
				if (i != j)
				{
					if (pieceList[i].transform.localPosition.x < pieceList[j].transform.localPosition.x)
					{
						PieceScript piece = pieceList[j];
						pieceList[j] = pieceList[i];
						pieceList[i] = piece;
					}
				}
			}
		}

		// Names follow the sorted order, so the hierarchy shows board position.
		for (int i = 0; i < pieceList.Count; i++)
		{
			RenamePiece(pieceList[i], i);
		}
	}

	private static void RenamePiece(PieceScript piece, int i)
	{
		if (piece)
		{
			// Example: code 2040 at index 0 gives "Piece -  1B - 1"; the double space comes from
			// the label's leading space.
			piece.name = "Piece - " + LogCardNumberAndColor(piece.PieceCode, false) + " - " + (i + 1);
		}
	}

	public static string NumeralCommaSplit(int bet)
	{
		UtilStringBuilder = new StringBuilder();
		UtilStringBuilder.Append(bet);

		// Walks from the end and inserts a comma before every group of three digits. Example:
		// 1234567 becomes "1,234,567". Only plain digit strings group correctly, so a minus sign
		// is counted as a digit.
		for (int i = UtilStringBuilder.Length; i >= 0; i--)
		{
			if ((UtilStringBuilder.Length - i) % 4 == 0 && UtilStringBuilder.Length - i != 0)
			{
				UtilStringBuilder.Insert(i + 1, ",");
			}
		}

		return UtilStringBuilder.ToString();
	}

	/// <summary>
	/// Grouping covers only the integer part. Example: "1234.5" has the separator at index 4, so
	/// fraction is 2. The loop starts at i = 4 and inserts at index 1 when the distance reaches 4,
	/// giving "1,234.5". The separator is read from the current culture, which matches how Append
	/// formats the double.
	/// </summary>
	public static string NumeralCommaSplit(double bet)
	{
		UtilStringBuilder = new StringBuilder();
		UtilStringBuilder.Append(bet);
		// The decimal point and the digits after it are left out of the grouping.
		int point = UtilStringBuilder.ToString().IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
		int fraction = point < 0 ? 0 : UtilStringBuilder.Length - point;

		for (int i = UtilStringBuilder.Length - fraction; i >= 0; i--)
		{
			if ((UtilStringBuilder.Length - fraction - i) % 4 == 0 && UtilStringBuilder.Length - fraction - i != 0)
			{
				UtilStringBuilder.Insert(i + 1, ",");
			}
		}

		return UtilStringBuilder.ToString();
	}

	/// <summary>
	/// Same as the double overload, for float values.
	/// </summary>
	public static string NumeralCommaSplit(float bet)
	{
		UtilStringBuilder = new StringBuilder();
		UtilStringBuilder.Append(bet);
		// The decimal point and the digits after it are left out of the grouping.
		int point = UtilStringBuilder.ToString().IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
		int fraction = point < 0 ? 0 : UtilStringBuilder.Length - point;

		for (int i = UtilStringBuilder.Length - fraction; i >= 0; i--)
		{
			if ((UtilStringBuilder.Length - fraction - i) % 4 == 0 && UtilStringBuilder.Length - fraction - i != 0)
			{
				UtilStringBuilder.Insert(i + 1, ",");
			}
		}

		return UtilStringBuilder.ToString();
	}

	/// <summary>
	/// Same grouping as the int overload, for long values.
	/// </summary>
	public static string NumeralCommaSplit(long bet)
	{
		UtilStringBuilder = new StringBuilder();
		UtilStringBuilder.Append(bet);

		for (int i = UtilStringBuilder.Length; i >= 0; i--)
		{
			if ((UtilStringBuilder.Length - i) % 4 == 0 && UtilStringBuilder.Length - i != 0)
			{
				UtilStringBuilder.Insert(i + 1, ",");
			}
		}

		return UtilStringBuilder.ToString();
	}

	/// <summary>
	/// A from of Vector3.zero means start where the piece already is, so the world origin cannot be
	/// requested as a start. Callbacks are attached only when given, and every variant uses the
	/// same delay and InOutQuad ease. The tween is not returned to the caller.
	/// </summary>
	public static void AnimatePiece(PieceScript pieceScript, Vector3 from, Vector3 to, float duration, float delay = 0, TweenCallback OnStart = null, TweenCallback OnComplete = null)
	{
		if (from != Vector3.zero)
		{
			pieceScript.RectTransform.position = from;
		}

		if (OnComplete != null)
		{
			if (OnStart != null)
			{
				pieceScript.RectTransform.DOMove(to, duration).OnStart(OnStart).OnComplete(OnComplete).SetDelay(delay).SetEase(Ease.InOutQuad);
			}
			else
			{
				pieceScript.RectTransform.DOMove(to, duration).OnComplete(OnComplete).SetDelay(delay).SetEase(Ease.InOutQuad);
			}
		}
		else if (OnStart != null)
		{
			pieceScript.RectTransform.DOMove(to, duration).OnStart(OnStart).SetDelay(delay).SetEase(Ease.InOutQuad);
		}
		else
		{
			pieceScript.RectTransform.DOMove(to, duration).SetDelay(delay).SetEase(Ease.InOutQuad);
		}
	}

	/// <summary>
	/// A null object is reported through Notify rather than throwing.
	/// </summary>
	public static void HideObject(GameObject go)
	{
		if (go != null)
		{
			go.SetActive(false);
		}
		else
		{
			Notify(new Exception("Not possible to disable null gameobject..."));
		}
	}

	public static void ShowObject(GameObject go)
	{
		if (go != null)
		{
			go.SetActive(true);
		}
		else
		{
			Notify(new Exception("Not possible to enable null gameobject..."));
		}
	}

	/// <summary>
	/// Moves world x to the target over one second, then calls itself with the target negated. The
	/// object swings between to and -to until its tweens are killed. Example: to = 3 goes to 3, -3,
	/// 3 and so on.
	/// </summary>
	public static void LoopMoveX(Transform tr, float to)
	{
		tr.transform.DOMoveX(to, 1).OnComplete(() =>
		{
			LoopMoveX(tr, to * -1);
		});
	}

	/// <summary>
	/// Makes relative moves of to and then -to, half a second each, so the object rocks around its
	/// start. The blendable tween can combine with other blendable moves on the same transform.
	/// </summary>
	public static void LoopMoveXBy(Transform tr, Vector3 to)
	{
		tr.transform.DOBlendableLocalMoveBy(to, 0.5f).OnComplete(() =>
		{
			LoopMoveXBy(tr, to * -1);
		});
	}

	public static void LoopMoveY(Transform tr, float to)
	{
		tr.DOMoveY(to, 1).OnComplete(() =>
		{
			LoopMoveY(tr, to * -1);
		});
	}

	/// <summary>
	/// The negated target is built from x and y only, so after the first leg z is 0.
	/// </summary>
	public static void LoopMoveXY(Transform tr, Vector3 to)
	{
		tr.transform.DOMove(to, 1).OnComplete(() =>
		{
			LoopMoveXY(tr, new Vector3(to.x * -1, to.y * -1));
		});
	}

	/// <summary>
	/// Kills every tween targeting this transform without completing it, so OnComplete does not
	/// fire and the LoopMove cycles stop.
	/// </summary>
	public static void KillTween(Transform tr)
	{
		tr.DOKill();
	}

	/// <summary>
	/// A plain GET request. onComplete receives the response body; onError takes no arguments, and
	/// the error text only goes to the log.
	/// </summary>
	public static IEnumerator EdgeRequest(string URL, System.Action onError = null, System.Action<string> onComplete = null)
	{
		WWW request = new WWW(URL);
		Log("EdgeRequest URL: " + URL);

		yield return request;
		if (!string.IsNullOrEmpty(request.error))
		{
			Log("EdgeRequest Error: \n" + request.error);

			if (onError != null)
			{
				onError();
			}
		}
		else
		{
			if (onComplete != null)
			{
				onComplete(request.text);
			}
		}
	}

	public static IEnumerator SynevoRewardedVideoEdgeRequest(string URL, System.Action onRewardVideoError, System.Action<string> onRewardVideoComplete)
	{
		// Adds the user's uid and the lowercased game zone after "?", so URL should arrive without
		// a query string. LocalUserData.UserPublicProfile must be set.
		URL += "?uid=" + LocalUserData.UserPublicProfile.uid + "&game=" + DataValues.GAME_ZONE.ToLower();
		WWW request = new WWW(URL);
		Log("SynevoRewardedVideoEdgeRequest URL: " + URL);

		yield return request;

		if (!string.IsNullOrEmpty(request.error))
		{
			Log("SynevoRewardedVideoEdgeRequest Error: \n" + request.error);

			if (onRewardVideoError != null)
			{
				onRewardVideoError();
			}
		}
		else
		{
			if (onRewardVideoComplete != null)
			{
				onRewardVideoComplete(request.text);
			}
		}
	}

	/// <summary>
	/// Only "mobile" (iOS, Android) and "webgl" (Windows editor, WebGL) are supported; any other
	/// platform throws ArgumentException. Because this is an iterator, the throw happens on the
	/// coroutine's first step, not when the method is called.
	/// </summary>
	public static IEnumerator SynevoServerLoginRequest(string fbLoginCredentials, IGraphResult profile, Action<string> Callback)
	{
		WWWForm dataForm = new WWWForm();

		string platform = string.Empty;
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.Android:
				platform = "mobile";
				break;
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.WebGLPlayer:
				platform = "webgl";
				break;
		}

		if (string.IsNullOrEmpty(platform))
		{
			throw new ArgumentException("Platform not supported!");
		}

		// The form sends the platform, the raw Graph result as fbObj and the login credentials as
		// tokenObj.
		dataForm.AddField("platform", platform);
		dataForm.AddField("fbObj", profile.RawResult);
		dataForm.AddField("tokenObj", fbLoginCredentials);

		Log("profile.RawResult: " + profile.RawResult);
		Log("fbLoginCredentials: " + (string.IsNullOrEmpty(fbLoginCredentials) ? "none" : "set"));
		Log("platform: " + platform);
		Log("Request to : " + GetFacebookLoginUrl());
		WWW request = new WWW(GetFacebookLoginUrl(), dataForm);

		yield return request;

		// On failure an error event is dispatched and the UI returns to login. Callback runs only
		// on success and must not be null.
		if (!string.IsNullOrEmpty(request.error))
		{
			Log("SynevoServerLoginRequest Error: " + request.error);
			LocalEventDispatcher.DispatchEvent_Error(Overlord.CreateError("EN", "CLIENT_LOGIN_ERROR", !string.IsNullOrEmpty(request.error) ? request.error : "Unknown login Error..."));
			LocalEventDispatcher.DispatchEvent_MainMenuToLogin();
		}
		else
		{
			Callback(request.text);
		}
	}

	/// <summary>
	/// The dev flag on AdvancedConnector chooses between the dev and live login URL.
	/// </summary>
	private static string GetFacebookLoginUrl()
	{
		return (AdvancedConnector.IsSynevoBoxDevEnv) ? DataValues.FB_MOBILE_USER_LOGIN_URL_DEV : DataValues.FB_MOBILE_USER_LOGIN_URL;
	}

	#endregion

	/// <summary>
	/// Sends a multipart POST with the PNG bytes as "file", plus the reporter, the reported user,
	/// the room, the message and the game zone. onError receives the error string and onComplete
	/// the response body.
	/// </summary>
	public static IEnumerator SendScreenshotRequest(byte[] bytes, int userUID, int reportedUID, int roomID, string message, Action<object> onComplete, Action<object> onError)
	{
		WWWForm data = new WWWForm();
		data.AddBinaryData("file", bytes, "screenshot.png", "image/png");
		data.AddField("uid", userUID);
		data.AddField("uid_reported", reportedUID);
		data.AddField("room", roomID);
		data.AddField("message", message);
		data.AddField("game", DataValues.GAME_ZONE.ToLower());

		WWW request = new WWW(DataValues.REPORT_USER_URL, data);
		yield return request;

		if (!string.IsNullOrEmpty(request.error))
		{
			if (onError != null)
			{
				onError(request.error);
			}
		}
		else
		{
			if (onComplete != null)
			{
				onComplete(request.text);
			}
		}
	}

	/// <summary>
	/// Works like AnimatePiece without a delay: a zero start keeps the current position.
	/// </summary>
	public static void AnimateImage(Image availableImage, Vector3 startPosition, Vector3 endPosition, float duration, TweenCallback onStart = null, TweenCallback onComplete = null)
	{
		if (startPosition != Vector3.zero)
		{
			availableImage.rectTransform.position = startPosition;

		}

		if (onComplete != null)
		{
			if (onStart != null)
			{
				availableImage.rectTransform.DOMove(endPosition, duration).OnStart(onStart).OnComplete(onComplete).SetEase(Ease.InOutQuad);
			}
			else
			{
				availableImage.rectTransform.DOMove(endPosition, duration).OnComplete(onComplete).SetEase(Ease.InOutQuad);
			}
		}
		else if (onStart != null)
		{
			availableImage.rectTransform.DOMove(endPosition, duration).OnStart(onStart).SetEase(Ease.InOutQuad);
		}
		else
		{
			availableImage.rectTransform.DOMove(endPosition, duration).SetEase(Ease.InOutQuad);
		}
	}

	/// <summary>
	/// Mathf.Abs has no long overload, so the value passes through float. That keeps the quotient's
	/// fraction but loses precision on very large numbers. Thresholds use &gt;=, so a value equal
	/// to DataValues.MILLION shows in the million tier. Mathf.Sign restores the sign.
	/// </summary>
	public static string NumeralSubstitution(long rating)
	{
		StringBuilder sb = new StringBuilder();

		if (Mathf.Abs(rating) >= DataValues.BILLION)
		{
			sb.Append(Mathf.Sign(rating) * (((Mathf.Abs(rating) / DataValues.BILLION))) + " " + DataValues.BILLION_ACRONIM);
		}
		else if (Mathf.Abs(rating) >= DataValues.MILLION)
		{
			sb.Append(Mathf.Sign(rating) * (((Mathf.Abs(rating) / DataValues.MILLION))) + " " + DataValues.MILLION_ACRONIM);
		}
		else if (Mathf.Abs(rating) >= DataValues.THOUSAND)
		{
			sb.Append(Mathf.Sign(rating) * (((Mathf.Abs(rating) / DataValues.THOUSAND))) + " " + DataValues.THOUSAND_ACRONIM);
		}
		else
		{
			sb.Append(rating + "");
		}

		return sb.ToString();
	}

	/// <summary>
	/// Thresholds here are strict, so a value exactly at a threshold drops to the tier below. The
	/// quotient uses banker's rounding: with decimalsToRoundTo 0, 2.5 becomes 2 and 3.5 becomes 4.
	/// </summary>
	public static string NumeralSubstitution(long rating, int decimalsToRoundTo)
	{
		StringBuilder sb = new StringBuilder();

		if (Mathf.Abs(rating) > DataValues.BILLION)
		{
			sb.Append(Mathf.Sign(rating) * (Math.Round((Mathf.Abs(rating) / DataValues.BILLION), decimalsToRoundTo, MidpointRounding.ToEven)) + " " + DataValues.BILLION_ACRONIM);
		}
		else if (Mathf.Abs(rating) > DataValues.MILLION)
		{
			sb.Append(Mathf.Sign(rating) * (Math.Round((Mathf.Abs(rating) / DataValues.MILLION), decimalsToRoundTo, MidpointRounding.ToEven)) + " " + DataValues.MILLION_ACRONIM);
		}
		else if (Mathf.Abs(rating) > DataValues.THOUSAND)
		{
			sb.Append(Mathf.Sign(rating) * (Math.Round(Mathf.Abs(rating) / DataValues.THOUSAND, decimalsToRoundTo, MidpointRounding.ToEven)) + " " + DataValues.THOUSAND_ACRONIM);
		}
		else
		{
			sb.Append(rating + "");
		}

		return sb.ToString();
	}

	/// <summary>
	/// Boxes each int; null or empty input gives an empty list. The overloads below do the same for
	/// string, long and float.
	/// </summary>
	public static ArrayList GetArrayListFromArray(int[] array)
	{
		ArrayList arrayList = new ArrayList();

		if (array != null && array.Length > 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				arrayList.Add(array[i]);
			}
		}

		return arrayList;
	}

	public static ArrayList GetArrayListFromArray(string[] array)
	{
		ArrayList arrayList = new ArrayList();

		if (array != null && array.Length > 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				arrayList.Add(array[i]);
			}
		}

		return arrayList;
	}

	public static ArrayList GetArrayListFromArray(long[] array)
	{
		ArrayList arrayList = new ArrayList();

		if (array != null && array.Length > 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				arrayList.Add(array[i]);
			}
		}

		return arrayList;
	}

	public static ArrayList GetArrayListFromArray(float[] array)
	{
		ArrayList arrayList = new ArrayList();

		if (array != null && array.Length > 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				arrayList.Add(array[i]);
			}
		}

		return arrayList;
	}

	/// <summary>
	/// Searches the seats for this uid. The first lookup for a seat caches its ChatColorHex under
	/// CelIndex in Overlord.PlayerChatUIDColors. Later calls return the cached value even if the
	/// seat's color has changed since. Returns an empty string when no seated user has this uid.
	/// </summary>
	public static string GetPlayerUIDColor(int uid)
	{
		string chatColorHex = string.Empty;

		for (int i = 0; i < GameGUI.Instance.SeatsManager.Seats.Length; i++)
		{
			if (GameGUI.Instance.SeatsManager.Seats[i].UserProfile != null && uid == GameGUI.Instance.SeatsManager.Seats[i].UserProfile.uid)
			{
				if (!Overlord.PlayerChatUIDColors.TryGetValue(GameGUI.Instance.SeatsManager.Seats[i].CelIndex, out chatColorHex))
				{
					Overlord.PlayerChatUIDColors.Add(GameGUI.Instance.SeatsManager.Seats[i].CelIndex, GameGUI.Instance.SeatsManager.Seats[i].ChatColorHex);
					chatColorHex = GameGUI.Instance.SeatsManager.Seats[i].ChatColorHex;
				}

				break;
			}
		}

		return chatColorHex;
	}

	/// <summary>
	/// Examples: 5 gives "05", 9.5 gives "09.5" and 12 gives "12".
	/// </summary>
	public static string AddZeroIfSmallerThanTen(float value)
	{
		if (value < 10)
		{
			return "0" + value;
		}
		else
		{
			return "" + value;
		}
	}

	/// <summary>
	/// Every request carries the game zone, uid and paymentId, and LocalUserData.UserPublicProfile
	/// must be set. Android adds the Google receipt JSON, order id, signature, time, package name
	/// and developer payload. iOS adds only the receipt, as "data". Other platforms send just the
	/// common fields.
	/// </summary>
	public static IEnumerator SendPurchaseRequest(int productPaymentID, UM_PurchaseResult data, Action<object> onComplete, Action<object> onError)
	{
		WWWForm dataForm = new WWWForm();

		dataForm.AddField("game", DataValues.GAME_ZONE.ToLower());
		Log("game: " + DataValues.GAME_ZONE.ToLower());

		dataForm.AddField("uid", LocalUserData.UserPublicProfile.uid);
		Log("uid: " + LocalUserData.UserPublicProfile.uid);

		dataForm.AddField("paymentId", productPaymentID);
		Log("paymentId: " + productPaymentID);

		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				dataForm.AddField("type", "android");
				Log("type: android");

				dataForm.AddField("receipt", data.Google_PurchaseInfo.OriginalJson);
				Log("receipt: " + data.Google_PurchaseInfo.OriginalJson);

				dataForm.AddField("orderId", data.Google_PurchaseInfo.OrderId);
				Log("orderId: " + data.Google_PurchaseInfo.OrderId);

				dataForm.AddField("signature", data.Google_PurchaseInfo.Signature);
				Log("signature: " + data.Google_PurchaseInfo.Signature);

				dataForm.AddField("time", data.Google_PurchaseInfo.Time.ToString());
				Log("time: " + data.Google_PurchaseInfo.Time);

				dataForm.AddField("packageName", data.Google_PurchaseInfo.PackageName);
				Log("packageName: " + data.Google_PurchaseInfo.PackageName);

				dataForm.AddField("developerPayload", data.Google_PurchaseInfo.DeveloperPayload);
				Log("developerPayload: " + data.Google_PurchaseInfo.DeveloperPayload);

				break;
			case RuntimePlatform.IPhonePlayer:
				dataForm.AddField("type", "ios");
				Log("IOS_PurchaseInfo: " + data.IOS_PurchaseInfo.ToString());
				dataForm.AddField("data", data.IOS_PurchaseInfo.Receipt);
				break;
		}

		WWW request = new WWW(GetPurchaseURL(), dataForm);
		yield return request;

		if (!string.IsNullOrEmpty(request.error))
		{
			if (onError != null)
			{
				onError(request.error);
			}
		}
		else
		{
			if (onComplete != null)
			{
				onComplete(request.text);
			}
		}
	}

	/// <summary>
	/// Posts to the same URL as SendPurchaseRequest, but names the product code instead of a
	/// payment id and carries no receipt.
	/// </summary>
	public static IEnumerator SendSMSRequest(string iapcode, Action<object> onComplete, Action<object> onError)
	{
		WWWForm dataForm = new WWWForm();

		dataForm.AddField("game", DataValues.GAME_ZONE.ToLower());
		dataForm.AddField("uid", LocalUserData.UserPublicProfile.uid);
		dataForm.AddField("product", iapcode);

		WWW request = new WWW(GetPurchaseURL(), dataForm);
		yield return request;

		if (!string.IsNullOrEmpty(request.error))
		{
			if (onError != null)
			{
				onError(request.error);
			}
		}
		else
		{
			if (onComplete != null)
			{
				onComplete(request.text);
			}
		}
	}

	private static string GetPurchaseURL()
	{
		return (AdvancedConnector.IsSynevoBoxDevEnv) ? DataValues.PURCHASE_URL_DEV : DataValues.PURCHASE_URL;
	}

	/// <summary>
	/// Index 0 of the product entry serves as the display name.
	/// </summary>
	public static string GetProductDisplayName(JSONArray iap)
	{
		return iap[0];
	}

	/// <summary>
	/// Expects the entry to hold the Android id at index 0 and the iOS id at index 1. The Android
	/// id also becomes the display name and the id.
	/// </summary>
	public static void AddProduct(JSONArray iap)
	{
		UM_InAppProduct curProduct = new UM_InAppProduct
		{
			AndroidId = iap[0],
			IOSId = iap[1],
			DisplayName = GetProductDisplayName(iap),
			id = GetProductDisplayName(iap)
		};

		UltimateMobileSettings.Instance.AddProduct(curProduct);
	}

	public static void ClearUltimateMobileProducts()
	{
		UltimateMobileSettings.Instance.InAppProducts.Clear();
	}

	/// <summary>
	/// Sets absolute world Euler angles, replacing the current rotation rather than adding to it.
	/// </summary>
	public static void Rotate(Transform childToRotateTr, Vector3 eulerV3)
	{
		childToRotateTr.eulerAngles = eulerV3;
	}

	/// <summary>
	/// Relies on SimpleJSON's implicit conversion of the node to string.
	/// </summary>
	public static string GetDataFromJson(JSONNode jsonParsed, string key)
	{
		return jsonParsed[key];
	}

	public static QMessageError GetErrorClassObject(string behaviorType, string errorCode)
	{
		return new QMessageError
		{
			behavior = behaviorType,
			type = errorCode
		};
	}

	/// <summary>
	/// Splits pieces into melds by position. A piece joins the current meld when its world x minus
	/// the previous piece's x, floored, is at most PIECE_WIDTH + MELD_EVAL_POS_OFFSET and its y
	/// matches within 0.001. Otherwise it starts a new meld. A negative gap also passes, so the
	/// list must come sorted left to right.
	/// </summary>
	public static List<List<PieceScript>> CheckBoardForGroups(List<PieceScript> piecesList)
	{
		List<List<PieceScript>> meldsList = new List<List<PieceScript>>();
		List<PieceScript> meld = new List<PieceScript>();
		meldsList.Add(meld);

		for (int i = 0; i < piecesList.Count; i++)
		{
			meld = meldsList[meldsList.Count - 1];
			if (meld.Count == 0)
			{
				meld.Add(piecesList[i]);
				continue;
			}

			Log("piece: " + LogCardNumberAndColor(piecesList[i].PieceCode));
			Log("X check: " + (((Mathf.Floor(piecesList[i].RectTransform.position.x - piecesList[i - 1].RectTransform.position.x)) <= DataValues.PIECE_WIDTH + DataValues.MELD_EVAL_POS_OFFSET) + " piecewidth: " + DataValues.PIECE_WIDTH + " offset: " + DataValues.MELD_EVAL_POS_OFFSET));
			Log("Y check: " + ((Mathf.Abs(piecesList[i].RectTransform.position.y - piecesList[i - 1].RectTransform.position.y) < 0.001f)));


			if (Mathf.Floor((piecesList[i].RectTransform.position.x - piecesList[i - 1].RectTransform.position.x)) <= DataValues.PIECE_WIDTH + DataValues.MELD_EVAL_POS_OFFSET &&
				Mathf.Abs(piecesList[i].RectTransform.position.y - piecesList[i - 1].RectTransform.position.y) < 0.001f)
			{
				meld.Add(piecesList[i]);
			}
			else
			{
				meld = new List<PieceScript>();
				meld.Add(piecesList[i]);
				meldsList.Add(meld);
			}
		}

		// The last meld can only be empty when piecesList was empty, so empty input returns an
		// empty list.
		if (meldsList.Last().Count == 0)
		{
			meldsList.RemoveAt(meldsList.Count - 1);
		}

		return meldsList;
	}

	/// <summary>
	/// Groups the same way, but appends to the caller's list without clearing it. The width limit
	/// is scaled by MainGameCanvas's local x scale, since world gaps grow and shrink with the
	/// canvas.
	/// </summary>
	public static void CheckBoardForGroups(List<PieceScript> piecesList, List<List<PieceScript>> meldsList)
	{
		List<PieceScript> meld = new List<PieceScript>();
		meldsList.Add(meld);

		for (int i = 0; i < piecesList.Count; i++)
		{
			meld = meldsList[meldsList.Count - 1];
			if (meld.Count == 0)
			{
				meld.Add(piecesList[i]);
				continue;
			}

			Log("piece: " + LogCardNumberAndColor(piecesList[i].PieceCode));
			Log("piecewidth: " + DataValues.PIECE_WIDTH + " offset: " + DataValues.MELD_EVAL_POS_OFFSET + " scale: " + Overlord.Instance.MainGameCanvas.transform.localScale.x + " sum: " + (DataValues.PIECE_WIDTH + DataValues.MELD_EVAL_POS_OFFSET) * Overlord.Instance.MainGameCanvas.transform.localScale.x);
			Log("X check: prevPiecePos: " + piecesList[i - 1].RectTransform.position.x + " piecePos: " + piecesList[i].RectTransform.position.x + " checkRes: " + ((Mathf.Floor(piecesList[i].RectTransform.position.x - piecesList[i - 1].RectTransform.position.x)) <= (DataValues.PIECE_WIDTH + DataValues.MELD_EVAL_POS_OFFSET) * Overlord.Instance.MainGameCanvas.transform.localScale.x));
			Log("Y check: prevPiecePos: " + piecesList[i - 1].RectTransform.position.y + " piecePos: " + piecesList[i].RectTransform.position.y + " sum: " + Mathf.Abs(piecesList[i].RectTransform.position.y - piecesList[i - 1].RectTransform.position.y) + " checkRes: " + ((Mathf.Abs(piecesList[i].RectTransform.position.y - piecesList[i - 1].RectTransform.position.y) < 0.001f)));


			if (Mathf.Floor((piecesList[i].RectTransform.position.x - piecesList[i - 1].RectTransform.position.x)) <= (DataValues.PIECE_WIDTH + DataValues.MELD_EVAL_POS_OFFSET) * Overlord.Instance.MainGameCanvas.transform.localScale.x &&
				Mathf.Abs(piecesList[i].RectTransform.position.y - piecesList[i - 1].RectTransform.position.y) < 0.001f)
			{
				meld.Add(piecesList[i]);
			}
			else
			{
				meld = new List<PieceScript>();
				meld.Add(piecesList[i]);
				meldsList.Add(meld);
			}
		}

		// With empty input, the empty meld added above is removed, leaving the caller's list as it
		// was.
		if (meldsList.Last().Count == 0)
		{
			meldsList.RemoveAt(meldsList.Count - 1);
		}
	}



	/// <summary>
	/// Turns off interaction and also hides the object. The button itself must not be null, since
	/// it is read before HideObject's null check.
	/// </summary>
	public static void DisableButton(Button button)
	{
		button.interactable = false;
		Util.HideObject(button.gameObject);
	}
	public static void EnableButton(Button button)
	{
		button.interactable = true;
		Util.ShowObject(button.gameObject);
	}
	/// <summary>
	/// The book check comes first, and the run check runs only when it fails.
	/// </summary>
	public static bool EvaluateMeld(List<PieceScript> meldList)
	{
		return (Util.EvaluateMeldBook(meldList) || Util.EvaluateMeldRun(meldList));
	}
	public static bool EvaluateMeld(ArrayList meldList)
	{
		return (Util.EvaluateMeldBook(meldList) || Util.EvaluateMeldRun(meldList));
	}
	/// <summary>
	/// Values a single piece: a jolly gets PIECE_JOLLY_POINTS, an ace PIECE_NO_1_POINTS, 2 to 9 low
	/// and 10 to 13 high. Unlike run scoring, an ace here is always valued as an ace.
	/// </summary>
	public static int GetPiecePoints(int pieceCode)
	{
		int no = 0;
		if (!CardIsJolly(pieceCode))
		{
			no = GetCardNumber(pieceCode);
		}
		else
		{
			return DataValues.PIECE_JOLLY_POINTS;
		}

		if (no == 1)
		{
			return DataValues.PIECE_NO_1_POINTS;
		}
		else if (no < 10)
		{
			return DataValues.PIECE_LOW_POINTS;
		}
		else
		{
			return DataValues.PIECE_HIGH_POINTS;
		}
	}

}
