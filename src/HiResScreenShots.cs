/*
 * Captures the main camera to a PNG at the canvas size and passes the bytes to OnScreenShot.
 * TakeHiResShot only sets a static flag; the next LateUpdate of an instance of this component does
 * the capture and clears the flag. The camera and the active render texture are pointed at a
 * temporary texture during the capture and set back to null afterwards.
 */
using UnityEngine;

// ======================================== //
// SyneVo Hires Screenshot (HiResScreenShots.cs)
// -------------------------------------------
// Hi-res screenshot
// ======================================== //

public class HiResScreenShots : MonoBehaviour {

    private static bool takeHiResShot = false;

	public int ResWidth {
		get { return (int)Overlord.CanvasWidth;}
	}

	public int ResHeight {
		get { return (int)Overlord.CanvasHeight;}
	}

	
	/// <summary>
	/// Builds a timestamped path under the data folder, for example screen_1920x1080_ followed by
	/// the date and time and .png for a 1920 by 1080 capture.
	/// </summary>
	public static string ScreenShotName(int width, int height) {
		return string.Format("{0}/screenshots/screen_{1}x{2}_{3}.png", 
			Application.dataPath, 
			width, height, 
			System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") );
	}

    public static void TakeHiResShot() {
        Log("TakeHiRersShot...");
        takeHiResShot = true;
    }

	private static void Log(object obj){
		Util.Log ("HiResScreenShots "+obj);
	}

	void LateUpdate() {
        if (takeHiResShot) {
            // The flag is static, so if several instances exist, each one whose LateUpdate runs
            // before the flag is cleared takes its own capture.
            CaptureHighResScreenShot();
		}
	}

	void CaptureHighResScreenShot() {
        RenderTexture rt = new RenderTexture(ResWidth, ResHeight, 24);
		// The camera must render into the texture and that texture must be active before
		// ReadPixels, which copies from the active render texture.
		Camera.main.targetTexture = rt;
		Texture2D screenShot = new Texture2D(ResWidth, ResHeight, TextureFormat.RGB24, false);
		Camera.main.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, ResWidth, ResHeight), 0, 0);
		Camera.main.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
		byte[] bytes = screenShot.EncodeToPNG();
		Destroy(screenShot);
        if (OnScreenShot != null) {
            OnScreenShot(bytes);
        }
        // The flag is cleared only after the callback has run, so a capture is taken once per
        // request.
        takeHiResShot = false;
	}

    public static System.Action<byte[]> OnScreenShot = null;
}
