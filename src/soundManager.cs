using UnityEngine;

/// <summary>
/// Plays the effects by number and the looping music through two AudioSources; volumes are 0 or
/// 100 as userData keeps them.
/// </summary>
[System.Serializable]
public class soundManager : MonoBehaviour
{
	public AudioClip[] sounds;
	public AudioClip bgm;
	public AudioSource soundSource;
	public AudioSource bgmSource;

	public void Awake()
	{
		soundSource = new GameObject("sound").AddComponent<AudioSource>();
		bgmSource = new GameObject("bgm").AddComponent<AudioSource>();
		bgmSource.clip = bgm;
		bgmSource.loop = true;
	}

	public void Start()
	{
		bgmSource.Play();
	}

	public void setSoundVol(int v)
	{
		soundSource.volume = v * 0.01f;
	}

	public void setBgmVol(int v)
	{
		bgmSource.volume = v * 0.01f;
	}

	public void playSound(int i)
	{
		soundSource.PlayOneShot(sounds[i]);
	}

	public void soundPause(bool b)
	{
		if (b) bgmSource.Pause();
		else bgmSource.UnPause();
	}
}
