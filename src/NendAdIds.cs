/// <summary>
/// Serializable API key and spot id that NendInterstitial passes to Load.
/// </summary>
[System.Serializable]
public class NendAdIds
{
	public string API_KEY;
	public string SPOT_ID;
}
