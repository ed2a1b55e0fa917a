/*
 * Counts the pet's age in days from the saved birth moment and scales the pet by that age and the
 * saved pool level. It tells each new day once in a modal dialog, saving the last day told so that
 * a later start on the same day stays silent.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrowManager : CareManager {

	public GameObject player;
	public Text dayText;
	public GameObject modalDialogPrefab;

	private const string POOL_LV_SAVE_KEY = "POOL_LV_SAVE_KEY";
	private const string TOLD_DAY_SAVE_KEY = "TOLD_DAY_SAVE_KEY";

	// The moment kept here is the birth.
	public GrowManager()
	{
		this.saveKey = "BIRTH_TIME_SAVE_KEY";
	}

	// Day 1 is the day of birth.
	public int getDay()
	{
		return (int)this.getElapsedDay() + 1;
	}

	// The pet grows a tenth each day and looks smaller in each bigger pool.
	public void updatePlayerSizeOnly()
	{
		// Day 4 at pool level 1 gives (0.9 + 0.4) / 2 = 0.65; day 1 at level 0 gives 1.
		float scale = (0.9f + 0.1f * this.getDay()) / (1 + PlayerPrefs.GetInt(POOL_LV_SAVE_KEY));
		this.player.transform.localScale = new Vector3(scale, scale, scale);
	}

	public void updatePlayerSizeAndDispDialog()
	{
		this.updatePlayerSizeOnly();
		int day = this.getDay();
		if (day <= PlayerPrefs.GetInt(TOLD_DAY_SAVE_KEY)) {
			return;
		}
		PlayerPrefs.SetInt(TOLD_DAY_SAVE_KEY, day);
		GameObject.Instantiate (modalDialogPrefab)
			.GetComponent<ModalDialog> ()
			.Show (this.isLangJa ? "今天是第" + day + "天，又长大了一点！" : "Day " + day + ". Grown a little!", delegate {
		});
	}

	public void updateDayText()
	{
		this.dayText.text = this.isLangJa ? "第" + this.getDay() + "天" : "Day " + this.getDay();
	}

	public void incrementPoolLv()
	{
		PlayerPrefs.SetInt(POOL_LV_SAVE_KEY, PlayerPrefs.GetInt(POOL_LV_SAVE_KEY) + 1);
		this.updatePlayerSizeOnly();
		FindObjectOfType<AppManager>().state = AppManager.STATE.NORMAL;
	}
}
