/*
 * Loads every AudioClip under Resources/Sounds into a map keyed by clip name, then plays effects
 * on one AudioSource and looping music on another, muting each according to the GameData sound
 * options.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoSingleton<SoundManager>
{
	private enum eSoundFade {In, Out};

	public AudioSource audioBgm;
	public AudioSource audioSfx;
	
	Dictionary<string, AudioClip> soundMap = new Dictionary<string, AudioClip>();
	string curSound = string.Empty;
	
	void Awake ()
	{
		Init();
	}
	
	public override void Init ()
	{
		loadSound();
	}
	
	private void loadSound()
	{
		AudioClip[] clips = Resources.LoadAll<AudioClip>("Sounds");
		for(int i = 0; i < clips.Length; ++i)
		{
			// Dictionary.Add throws on a repeated key, so two clips with the same name stop the
			// loading.
			soundMap.Add(clips[i].name, clips[i]);
		}
	}
	
	public void play_sfx(string name, bool loop = false)
	{
		var sound = soundMap[name];
		if(sound == null) return;

		if(audioSfx.name == name)
		{
			audioSfx.Stop();
		}

		if(loop)
		{
			audioSfx.clip = sound;
			audioSfx.loop = true;
			audioSfx.Play();
		}
		else
		{
			audioSfx.PlayOneShot(sound);
		}

		apply_sfx ();
	}

	public void play_bgm(string name)
	{
		var sound = soundMap[name];
		if(sound == null) return;

		// Requesting the music that is already loaded keeps it playing without a restart.
		if(audioBgm.clip != null && audioBgm.clip.name.Equals(name))
			return;

		audioBgm.Stop();
		audioBgm.clip = sound;
		audioBgm.loop = true;
		// Starts silent, and fade_in raises the volume to 1 over 3 seconds.
		audioBgm.volume = 0;

		audioBgm.Play();

		apply_bgm ();
		fade_in (3.0f);
	}

	public void apply_bgm()
	{
		audioBgm.mute = (GameData.optionBgm == 0);
	}
	
	public void apply_sfx()
	{
		audioSfx.mute = (GameData.optionSfx == 0);
	}

	private void fade_in(float time)
	{
		StartCoroutine(fadeAudio(time, eSoundFade.In));
	}

	private void fade_out(float time)
	{
		StartCoroutine(fadeAudio(time, eSoundFade.Out));
	}

	private IEnumerator fadeAudio(float time, eSoundFade type)
	{
		float start = (type == eSoundFade.In ? 0 : 1);
		float end = (type == eSoundFade.In ? 1 : 0);		

		float value = 0f;
		// value climbs from 0 past 1 at 1/time per second, so time 3 adds about 0.33 each second,
		// and Lerp clamps the volume at the end value.
		float step = 1.0f / time;

		while( value <= 1.0f )
		{
			value += step * Time.deltaTime;
			audioBgm.volume = Mathf.Lerp(start, end, value);
			yield return new WaitForSeconds(step * Time.deltaTime);
		}
	}
}
