/*
 * Plays menu, game or glass music through one AudioSource, with its own saved on/off setting.
 * Awake loads "musicVolume" (0.6 when absent), forces it to 0 when the inspector flag soundOn is
 * false, and applies it with SetSound. The Play methods swap the clip even while muted, so
 * SetSound picks up the latest choice when music is switched back on.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	
	public bool soundOn;
	
	public AudioClip gameSound;
	public AudioClip menuSound;
	public AudioClip glassSound;

	public static MusicManager current;
	
	private AudioSource source;
	private float volume;
	private bool NotAllowSound = false;
	private float maxVolume = 0.6f;
	
	private void Awake()
	{
		current = this;
		source = GetComponent<AudioSource>();
		// Runs while volume still holds its default 0, so it only assigns the menu clip; SetSound
		// below then starts that clip if music is on.
		PlayMenu();
		
		if(PlayerPrefs.HasKey("musicVolume"))
		{
			volume = PlayerPrefs.GetFloat("musicVolume");
		} else
		{
			volume = maxVolume;
		}
		
		// This override is not written to PlayerPrefs, so the saved value stays as it was.
		if (soundOn == false) 
		{
			volume = 0;
		} 

		SetSound();
	}
	
	public void PlayGlass ()
	{
		source.clip = glassSound;

		// While muted, the clip is still swapped, so it is the one that plays after unmuting.
		if (volume == 0)
		{
			return;
		}
		
		source.Stop();
		source.Play();		
	}
	
	public void PlayGame ()
	{
		source.clip = gameSound;

		if (volume == 0)
		{
			return;
		}
	
		source.Stop();
		source.Play();
	}
	
	public void PlayMenu()
	{
		source.clip = menuSound;	

		if (volume == 0)
		{
			return;
		}
		
		source.Stop();
		source.Play();
	}
	
	public void SwitchSound()
	{	
		// Toggles between 0 and maxVolume (0.6); a saved 0.3 counts as on and becomes 0.
		if(volume == 0)
		{
			volume = maxVolume;
		} else
		{
			volume = 0f;
		}
		
		
		PlayerPrefs.SetFloat("musicVolume", volume);
		PlayerPrefs.Save();
		SetSound();
	}
	
	public void StopSound()
	{
		source.volume = 0;
		source.Stop();
	}
	
	public void PlaySound()
	{
		if (NotAllowSound == true) 
		{
			return;
		}
		
		// Restores maxVolume rather than the stored volume, and only when music is not muted.
		source.volume = maxVolume;
		source.Play();
	}
	
	private void SetSound()
	{
		if (volume == 0)
		{
			NotAllowSound = true;
			source.Stop();
		} else 
		{
			NotAllowSound = false;
			source.Play();
		}
		
		source.volume = volume;
	}
	
	public bool SoundOn()
	{
		
		if(volume == 0)
		{
			return false;
		} 
		else
		{
			return true;
		}
	}
}
