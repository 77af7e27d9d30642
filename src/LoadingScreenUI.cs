using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading screen over logins and scene loads. The Panel is what shows; the progress bar follows
/// a scene load, or a fake progress while waiting on the server, which gives up after
/// CONNECTION_TIME_OUT_LIMIT seconds and runs its timeout action.
/// </summary>
public class LoadingScreenUI : MonoBehaviour
{
	public GameObject Panel;
	public Slider ProgressBar;

	private Coroutine _fakeLoading;

	public void Show()
	{
		Panel.SetActive(true);
	}

	public void Hide()
	{
		Panel.SetActive(false);
	}

	public void EnterViewport()
	{
		UpdateProgressBar(0f);
		Show();
	}

	/// <summary>
	/// completeAction runs at once, also when the screen was already hidden.
	/// </summary>
	public void ExitViewport(Action completeAction = null)
	{
		Hide();
		if (completeAction != null)
		{
			completeAction();
		}
	}

	public void StartFakeLoading(Action onTimeOut = null)
	{
		StopFakeLoading();
		_fakeLoading = StartCoroutine(FakeLoading(onTimeOut));
	}

	public void StopFakeLoading()
	{
		if (_fakeLoading != null)
		{
			StopCoroutine(_fakeLoading);
			_fakeLoading = null;
		}
	}

	public void UpdateProgressBar(float progress)
	{
		ProgressBar.value = progress;
	}

	/// <summary>
	/// The bar creeps towards 0.9 over the timeout; only the real end fills it.
	/// </summary>
	private IEnumerator FakeLoading(Action onTimeOut)
	{
		float elapsed = 0f;
		while (elapsed < DataValues.CONNECTION_TIME_OUT_LIMIT)
		{
			elapsed += Time.deltaTime;
			UpdateProgressBar(0.9f * elapsed / DataValues.CONNECTION_TIME_OUT_LIMIT);
			yield return null;
		}

		_fakeLoading = null;
		Util.Log("Fake loading timed out");
		ExitViewport(onTimeOut);
	}
}
