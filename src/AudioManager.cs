/*
 * Plays a background track by finding its clip by name in bgmClipList and setting it on the
 * AudioSource that shares this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : SingletonMonoBehaviour<AudioManager> {

	public List<AudioClip> bgmClipList = new List<AudioClip>();

	public void PlayBgm(string name)
	{
		AudioSource source = this.GetComponent<AudioSource>();
		source.clip = this.bgmClipList.Find(clip => clip.name == name);
		source.Play();
	}

	public void StopBgmImmediately()
	{
		this.GetComponent<AudioSource>().Stop();
	}
}
