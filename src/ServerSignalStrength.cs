/*
 * Shows connection quality as a fill level. On each server ping event it turns the reported lag
 * into a fill between 0 and 1, measured against a fixed ceiling from DataValues.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerSignalStrength : MonoBehaviour
{
	// make textures white to "unfill" the image
    [SerializeField]
    private Image SignalStrengthImage;

	private int _signalStrCeil;

	public int SignalStrCeil
	{
		get
		{
			return DataValues.SIGNAL_STR_CEIL;
		}
	}

	// Use this for initialization
	void Start()
	{
		AdvancedConnector.OnSFSPingPong += OnSFSPingPong;
	}

	private void OnSFSPingPong(Sfs2X.Core.BaseEvent obj)
	{
		// A destroyed Unity object evaluates to false, so events that arrive after this component
		// is gone are ignored.
		if (this)
		{
			var lag = (int)obj.Params["lagValue"];
			// Example: with a ceiling of 500 and lag 100 the fill is 400 / 500 = 0.8; lag at or
			// above the ceiling gives 0.
			var lagAfterCeil = SignalStrCeil - lag;

			//Server lag
			if (lagAfterCeil <= 0)
			{
				SignalStrengthImage.fillAmount = 0f;
			}
			else
			{
				SignalStrengthImage.fillAmount = (float)lagAfterCeil / SignalStrCeil;
			}
		}
	}
}
