/*
 * Tracks the last feeding with a four-day limit, shows what is left as a rounded-up percentage and
 * gives the reminder times.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodManager : CareManager {

	public Text foodText;

	// Food runs out four days after feeding.
	public FoodManager()
	{
		this.saveKey = "LAST_FEED_TIME_SAVE_KEY";
		this.limitDay = 4.0;
	}

	public void updateFoodText()
	{
		// Any food left rounds up: 0.2% shows as 1%.
		int percent = (int)System.Math.Ceiling(this.getRestRate() * 100);
		this.foodText.text = this.isLangJa ? "饱食度 " + percent + "%" : "Food " + percent + "%";
	}

	public double getHungryNoticeSeconds()
	{
		return this.getHalfSeconds();
	}

	public double getNearDeathHungryNoticeSeconds()
	{
		return this.getNearDeathSeconds();
	}
}
