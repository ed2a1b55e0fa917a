/// <summary>
/// Serializable partner, media and spot ids passed to the plugin's register calls.
/// </summary>
[System.Serializable]
public class IMobileAdIds
{
	public string partnerId;
	public string mediaId;
	public string spotId;
}
