using UnityEngine;
using UnityEngine.UI;

public class DialogManager : SingletonMonoBehaviour<DialogManager> {

	public GameObject panel;
	public Text titleText;
	public Text bodyText;
	// Labels 1 and 2 are the select dialog's buttons, label 3 the submit dialog's one.
	public Text label1;
	public Text label2;
	public Text label3;

	private System.Action<bool> callback;

	public void SetLabel(string text1, string text2, string text3)
	{
		this.label1.text = text1;
		this.label2.text = text2;
		this.label3.text = text3;
	}

	public void ShowSubmitDialog(string title, string body, System.Action<bool> callback)
	{
		this.Show(title, body, false, callback);
	}

	public void ShowSubmitDialog(string body, System.Action<bool> callback)
	{
		this.Show(string.Empty, body, false, callback);
	}

	public void ShowSelectDialog(string title, string body, System.Action<bool> callback)
	{
		this.Show(title, body, true, callback);
	}

	private void Show(string title, string body, bool isSelect, System.Action<bool> callback)
	{
		this.titleText.text = title;
		this.bodyText.text = body;
		this.label1.gameObject.SetActive(isSelect);
		this.label2.gameObject.SetActive(isSelect);
		this.label3.gameObject.SetActive(!isSelect);
		this.callback = callback;
		this.panel.SetActive(true);
	}

	// Button press: the submit button and the select dialog's first button answer true.
	// The panel is hidden first, since the callback may show the next dialog.
	public void OnButton(bool result)
	{
		this.panel.SetActive(false);
		this.callback(result);
	}
}
