using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShot : SingletonMonoBehaviour<ScreenShot> {

	private const string FILE_NAME = "screenshot.png";

	/// <summary>
	/// Calls back with the screenshot's path once the file is written.
	/// </summary>
	public void Take(System.Action<string> callback)
	{
		StartCoroutine(this.Capture(callback));
	}

	IEnumerator Capture(System.Action<string> callback)
	{
		// Waits a frame so that what the caller hid is gone from the screen.
		yield return null;
		string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
		File.Delete(path);
		Application.CaptureScreenshot(FILE_NAME);
		while (!File.Exists(path)) {
			yield return null;
		}
		callback(path);
	}
}
