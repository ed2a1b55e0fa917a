/*
 * Sets a prefab clone's Text; closing destroys the clone, then runs the callback given to Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalDialog : MonoBehaviour {

	private System.Action onClose;

	public void Show(string text, System.Action onClose)
	{
		this.GetComponent<Text>().text = text;
		this.onClose = onClose;
	}

	// Close button.
	public void OnClose()
	{
		Destroy(this.gameObject);
		this.onClose();
	}
}
