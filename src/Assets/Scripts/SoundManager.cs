/*
 * Plays music and effects through one shared instance that GetIns finds or creates and keeps
 * across scene loads. Awake adds two AudioSources, a looping one for music and one for one-shot
 * effects, each starting at its saved BC_Saver volume. Clips load from Resources by enum name; a
 * missing effect is skipped, and a missing music clip leaves music stopped.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private AudioSource m_music;
	private AudioSource m_sound;
	private static SoundManager instance;

	public static SoundManager GetIns()
	{
		if (!instance) {
			instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
			if(!instance)
			{
				instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				DontDestroyOnLoad(instance.gameObject);
			}
		}
		return instance;
	}

	private void Awake()
	{
		m_music = gameObject.AddComponent<AudioSource>();
		m_music.loop = true;
		m_music.volume = BC_Saver.getMusicVol();
		m_sound = gameObject.AddComponent<AudioSource>();
		m_sound.volume = BC_Saver.getSoundVol();
	}

	public void PlaySound(SoundType type)
	{
		PlaySound("Sound/" + type);
	}

	public void PlaySound(string path)
	{
		AudioClip clip = (AudioClip)Resources.Load(path);
		if(clip != null)
		{
			m_sound.PlayOneShot(clip);
		}
	}

	public void PlayMusic(MusicType type)
	{
		PlayMusic((AudioClip)Resources.Load("Sound/music/" + type));
	}

	public void PlayMusic(AudioClip clip)
	{
		m_music.Stop();
		m_music.clip = clip;
		if(clip != null)
		{
			m_music.Play();
		}
	}

	/// <summary>
	/// Changes only the live source; the saved volume is left as it was.
	/// </summary>
	public void setMusicVolume(float v)
	{
		m_music.volume = v;
	}

	public void setSoundVolume(float v)
	{
		m_sound.volume = v;
	}
}
