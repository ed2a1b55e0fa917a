/*
 * Plays the background track chosen by an index saved in PlayerPrefs; an index equal to the list
 * count means music off.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgmManager : MonoBehaviour {

	public List<string> bgmNameList = new List<string>();

	private const string CURRENT_BGM_INDEX_SAVE_KEY = "CURRENT_BGM_INDEX_SAVE_KEY";

	public void PlayCurrentBgm()
	{
		int index = this.GetCurrentBgmIndex();
		if(this.bgmNameList.Count > index ) {
			AudioManager.Instance.PlayBgm(this.bgmNameList[index]);
		}else{
			AudioManager.Instance.StopBgmImmediately();
		}
	}

	private int GetCurrentBgmIndex(){
		return PlayerPrefs.GetInt (CURRENT_BGM_INDEX_SAVE_KEY, 0);
	}

	public string GetCurrentBgmNoText()
	{
		int index = this.GetCurrentBgmIndex();
		if(this.bgmNameList.Count > index ) {
			// A single track shows ON rather than a number; otherwise the text is the 1-based
			// track number.
			if( this.bgmNameList.Count == 1 ){
				return "ON";
			}
			return (index + 1).ToString();
		}else{
			return "OFF";
		}
	}

	public void ProgressCurrentBgmIndex()
	{
		int index = this.GetCurrentBgmIndex();
		index = index + 1;
		// With three tracks the index cycles 0, 1, 2, 3 (off) and back to 0.
		if( index > this.bgmNameList.Count ) {
			index = 0;
		}
		PlayerPrefs.SetInt(CURRENT_BGM_INDEX_SAVE_KEY, index);
	}
}
