/*
 * Tracks the last water change with a seven-day limit and tints the water from clean to dirty as
 * the week runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterManager : CareManager {

	public Image waterImage;
	public Color cleanColor = new Color(0.6f, 0.85f, 1.0f);
	public Color dirtyColor = new Color(0.45f, 0.4f, 0.2f);

	// The water goes bad a week after cleaning.
	public WaterManager()
	{
		this.saveKey = "LAST_CLEAN_TIME_SAVE_KEY";
		this.limitDay = 7.0;
	}

	public void updateWaterColor()
	{
		// A rest rate of 1 gives cleanColor and 0 gives dirtyColor; after 3.5 days the tint is
		// halfway between them.
		this.waterImage.color = Color.Lerp(this.dirtyColor, this.cleanColor, this.getRestRate());
	}

	public void SetWaterClean()
	{
		this.saveNow();
		this.updateWaterColor();
	}

	public void changeWater()
	{
		this.SetWaterClean();
		FindObjectOfType<AppManager>().state = AppManager.STATE.WATER_CHANGE_END;
	}

	public double getHalfWaterQualitySeconds()
	{
		return this.getHalfSeconds();
	}

	public double getNearDeathWaterQualitySeconds()
	{
		return this.getNearDeathSeconds();
	}
}
