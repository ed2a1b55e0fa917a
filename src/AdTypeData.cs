/// <summary>
/// Which ad network serves each kind of ad, as the server answers it; null falls back to nend.
/// </summary>
public class AdTypeData
{
	public string banner_type;
	public string inst_type;
	public string nativead_type;
}
