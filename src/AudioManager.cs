using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<AudioManager>();
			}
			return _instance;
		}
	}
	private static AudioManager _instance;

	#region Public Variables
	// Each array is indexed by its enum: SFX2DEnum, LoopSFX2DEnum and BGMEnum.
	public AudioClip[] sfxClips;
	public AudioClip[] loopClips;
	public AudioClip[] bgmClips;
	#endregion

	#region Private Variables
	AudioSource[] sfxSources;
	AudioSource[] loopSources;
	AudioSource bgmSource;
	AudioSource coinSource;
	// Raised by each PlayBGM, so an older fade-in stops touching the volume.
	int bgmFadeCount = 0;
	#endregion

	/// <summary>
	/// One source per sound effect and per loop, in enum order, then one for the music. The coin
	/// source sits on a child object of its own, so it can be moved to each coin.
	/// </summary>
	void Awake()
	{
		sfxSources = new AudioSource[System.Enum.GetValues(typeof(SFX2DEnum)).Length];
		for (int i=0;i<sfxSources.Length;i++)
		{
			sfxSources[i] = gameObject.AddComponent<AudioSource>();
		}

		loopSources = new AudioSource[System.Enum.GetValues(typeof(LoopSFX2DEnum)).Length];
		for (int i=0;i<loopSources.Length;i++)
		{
			loopSources[i] = gameObject.AddComponent<AudioSource>();
		}

		bgmSource = gameObject.AddComponent<AudioSource>();

		GameObject coinObject = new GameObject("CoinSFX");
		coinObject.transform.SetParent(transform);
		coinSource = coinObject.AddComponent<AudioSource>();
	}

	#region Sound Effects
	public void Play2DSFX(SFX2DEnum sfx, float pitch, float volume)
	{
		AudioSource source = sfxSources[(int)sfx];
		source.clip = sfxClips[(int)sfx];
		source.pitch = pitch;
		source.volume = volume;
		source.Play();
	}

	public void Play2DSFXDelay(float delay, SFX2DEnum sfx, float pitch, float volume)
	{
		StartCoroutine(Playing2DSFXDelay(delay, sfx, pitch, volume));
	}

	IEnumerator Playing2DSFXDelay(float delay, SFX2DEnum sfx, float pitch, float volume)
	{
		yield return new WaitForSeconds(delay);
		Play2DSFX(sfx, pitch, volume);
	}

	/// <summary>
	/// PlayOneShot lets plays of the same sound overlap instead of restarting it.
	/// </summary>
	public void PlayMultiple2DSFX(SFX2DEnum sfx, float pitch, float volume)
	{
		AudioSource source = sfxSources[(int)sfx];
		source.pitch = pitch;
		source.PlayOneShot(sfxClips[(int)sfx], volume);
	}

	public void PlayCoinSFX(Vector3 position)
	{
		coinSource.transform.position = position;
		coinSource.PlayOneShot(sfxClips[(int)SFX2DEnum.Coin], .7f);
	}
	#endregion

	#region Loops
	/// <summary>
	/// Starting a loop that is already playing leaves it running from where it is.
	/// </summary>
	public void PlayLoop2DSFX(LoopSFX2DEnum loopSFX, bool play)
	{
		AudioSource source = loopSources[(int)loopSFX];
		if (play)
		{
			if (!source.isPlaying)
			{
				source.clip = loopClips[(int)loopSFX];
				source.loop = true;
				source.Play();
			}
		}
		else
		{
			source.Stop();
		}
	}

	public void StopAllLoop2DSFX()
	{
		for (int i=0;i<loopSources.Length;i++)
		{
			loopSources[i].Stop();
		}
	}
	#endregion

	#region Music
	public void PlayBGM(BGMEnum bgm, bool loop, float fadeInSeconds)
	{
		bgmSource.clip = bgmClips[(int)bgm];
		bgmSource.loop = loop;
		bgmSource.volume = 0;
		bgmSource.Play();

		bgmFadeCount++;
		StartCoroutine(FadeInBGM(fadeInSeconds, bgmFadeCount));
	}

	/// <summary>
	/// Raises the music volume from 0 to 1 over fadeInSeconds of game time. It stops early once a
	/// newer PlayBGM has started its own fade.
	/// </summary>
	IEnumerator FadeInBGM(float fadeInSeconds, int fadeNumber)
	{
		float time = 0;
		while (time < fadeInSeconds)
		{
			bgmSource.volume = time / fadeInSeconds;
			yield return null;
			if (fadeNumber != bgmFadeCount)
			{
				yield break;
			}
			time += Time.deltaTime;
		}
		bgmSource.volume = 1;
	}
	#endregion
}
