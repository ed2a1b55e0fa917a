using UnityEngine;

/// <summary>
/// A care state kept as the moment it was last done (birth, cleaning, feeding), saved in PlayerPrefs;
/// a missing moment is saved as now. The pet lives until limitDay days after it.
/// </summary>
public class CareManager : MonoBehaviour {

	protected string saveKey;
	protected double limitDay;

	protected double getElapsedDay()
	{
		string saved = PlayerPrefs.GetString(this.saveKey);
		if (saved == string.Empty) {
			this.saveNow();
			return 0.0;
		}
		return (System.DateTime.Now - new System.DateTime(long.Parse(saved))).TotalDays;
	}

	protected void saveNow()
	{
		PlayerPrefs.SetString(this.saveKey, System.DateTime.Now.Ticks.ToString());
	}

	public bool isAlive()
	{
		return this.getElapsedDay() < this.limitDay;
	}

	// Seconds from now until half of the limit; zero or less once passed.
	protected double getHalfSeconds()
	{
		return (this.limitDay / 2 - this.getElapsedDay()) * 86400;
	}

	// Seconds from now until one day before the end; zero or less once passed.
	protected double getNearDeathSeconds()
	{
		return (this.limitDay - 1 - this.getElapsedDay()) * 86400;
	}

	// What is left until the end, from 1 just after the care down to 0.
	protected float getRestRate()
	{
		return Mathf.Clamp01((float)(1 - this.getElapsedDay() / this.limitDay));
	}

	protected bool isLangJa {
		get { return FindObjectOfType<AppManager>().isLangJa; }
	}
}
