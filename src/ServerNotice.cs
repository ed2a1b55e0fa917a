using UnityEngine;
using System.Collections;
using LitJson;

public class ServerNotice : SingletonMonoBehaviour<ServerNotice> {

	/// <summary>
	/// Shows the server's notice, if it has one, and answers whether it did.
	/// </summary>
	public void CheckServerNotice(System.Action<bool> callback)
	{
		StartCoroutine(this.GetNotice(callback));
	}

	IEnumerator GetNotice(System.Action<bool> callback)
	{
		WWW www = new WWW (Define.SERVER_NOTICE_URL);
		yield return www;
		// An error, an empty body or "[]" means no notice.
		if (www.error != null || !www.text.Trim ().StartsWith ("{")) {
			callback (false);
			yield break;
		}
		JsonData notice = JsonMapper.ToObject (www.text);
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog ((string)notice["title"], (string)notice["body"], delegate(bool result) {
			return ;
		});
		callback (true);
	}
}
