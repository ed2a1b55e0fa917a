public class Define {

	public const bool DEBUG_MODE = false;

	public const string DEFAULT_PLAYER_NAME = "宠物";

	public const string NORMAL_DIALOG_SELECT_TEXT_1 = "是";
	public const string NORMAL_DIALOG_SELECT_TEXT_2 = "否";
	public const string NORMAL_DIALOG_SELECT_TEXT_3 = "确定";

	public const string REVIEW_DIALOG_TITLE = "喜欢这个游戏吗？";
	public const string REVIEW_DIALOG_BODY = "如果喜欢的话，请给我们一个评价吧。";
	public const string REVIEW_DIALOG_SELECT_TEXT_1 = "去评价";
	public const string REVIEW_DIALOG_SELECT_TEXT_2 = "以后再说";
	public const string REVIEW_DIALOG_SELECT_TEXT_3 = "确定";

	public const string AN_STORE_URL = "market://details?id=com.example.pet";

	// [p1] is replaced with the pet's name.
	public const string SHARE_TEXT = "我的[p1]又长大了！";
	public const string SHARE_URL_TEXT = "https://example.com/pet";

	// The game's server; static so that a test can point them elsewhere.
	public static string SERVER_ADTYPE_URL = "http://localhost:8080/adtype.json";
	public static string SERVER_NOTICE_URL = "http://localhost:8080/notice.json";
}
