/*
 * Plays one-shot game sound effects through a single AudioSource and keeps one on/off sound
 * setting. Awake reads the saved "soundVolume" from PlayerPrefs, using 1 when it is absent, and
 * applies it through SetSound. SetSound starts or stops the source, sets its volume, blocks
 * PlaySound while muted and passes the volume to the gun audio in PlayerShooting. Every Play
 * method hands its clip to PlayOneShot at the stored volume, so when sound is off the clips still
 * play, at volume 0. Other scripts reach the manager through the static current field set in
 * Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake with no duplicate check, so the last AudioManager to wake is the one every
	/// caller uses.
	/// </summary>
	public static AudioManager current;
	/// <summary>
	/// SetSound keeps this equal to (volume == 0); only PlaySound reads it.
	/// </summary>
	private bool NotAllowSound = false;

	public AudioClip buttonSounds;
	public AudioClip errorSounds;
	public AudioClip coinSound;
	public AudioClip weaponSound;
	public AudioClip contunueSound;
	public AudioClip contunueEndSound;
	public AudioClip manHitSound;
	public AudioClip smokeHitSound;
	public AudioClip swipeSound;
	public AudioClip zombiHitSound;
	public AudioClip zombiDeathSound;
	public AudioClip prizeMachineSound;
	public AudioClip freeGiftSound;
	public AudioClip slowMoInSound;
	public AudioClip slowMoOutSound;
	public AudioClip doubleSpeedInSound;
	public AudioClip doubleSpeedOutSound;
	public AudioClip CatMeowSound;
	public AudioClip levelCompleteSound;
	public AudioClip continueDestroyEnemySound;
	public AudioClip bestScoreSound;
	
	private AudioSource source;
	/// <summary>
	/// Holds either the saved value or 1; SwitchSound only ever writes 0 or 1.
	/// </summary>
	private float volume;

	private bool soundOn;

	private void Awake()
	{
		current = this;
		source = GetComponent<AudioSource>();

		if(PlayerPrefs.HasKey("soundVolume"))
		{
			volume = PlayerPrefs.GetFloat("soundVolume");
		} else
		{
			volume = 1;
		}

		SetSound();
	}

	public void PlayContinueDestroyEnemySound()
	{
		source.PlayOneShot(continueDestroyEnemySound, volume);
	}
	
	/// <summary>
	/// Plays any clip the caller supplies, such as the one held by a SoundGameObject, at the shared
	/// volume.
	/// </summary>
	public void PlayReferenceSound(AudioClip au)
	{
		source.PlayOneShot(au, volume);
	}

	public void PlayStartSound (int type)
	{
		switch (type)
		{
		case 1:
			source.PlayOneShot(CatMeowSound, volume);
		break;
		case 2:
		break;					
		case 3:
		break;					
		case 4:
		break;					
		case 5:
		break;
		case 6:
		break;
		case 7:
		break;
		case 8:
		break;
		case 9:
		break;
		case 20:
		break;
		case 21:
		break;
		case 22:
		break;
		case 100:
		break;
		}
	}
	
	public void PlayBestSocreSound()
	{
		source.PlayOneShot(bestScoreSound, volume);
	}
	
	public void PlaylevelCompleteSound()
	{
		source.PlayOneShot(levelCompleteSound, volume);
	}
	
	public void PlayButton()
	{
		source.PlayOneShot(buttonSounds, volume);
	}
	
	public void PlayError()
	{
		source.PlayOneShot(errorSounds, volume);
	}
	
	public void PlayCoin()
	{
		source.PlayOneShot(coinSound, volume);
	}
	
	public void PlayWeapon()
	{
		source.PlayOneShot(weaponSound, volume);
	}
	
	public void PlayContinue ()
	{
		source.PlayOneShot (contunueSound, volume);
	}
	
	public void PlayContinueEnd ()
	{
		source.PlayOneShot (contunueEndSound, volume);
	}
	
	public void PlayManHitSound ()
	{
		source.PlayOneShot (manHitSound, volume);
	}
	
	public void PlaySmokeHitSound ()
	{
		source.PlayOneShot (smokeHitSound, volume);
	}
	
	public void PlaySlowMoInSound ()
	{
		source.PlayOneShot (slowMoInSound, volume);
	}
	
	public void PlaySlowMoOutSound ()
	{
		source.PlayOneShot (slowMoOutSound, volume);
	}
	
	public void PlayDoubleSpeedInSound ()
	{
		source.PlayOneShot (doubleSpeedInSound, volume);
	}
	
	public void PlayDoubleSpeedOutSound ()
	{
		source.PlayOneShot (doubleSpeedOutSound, volume);
	}
	
	public void PlaySwipeSound ()
	{
		source.PlayOneShot (swipeSound, volume);
	}

	public void PlayZombiHitSoundSound ()
	{
		source.PlayOneShot (zombiHitSound, volume);
	}
	
	public void PlayZombiDeathSoundSound ()
	{
		source.PlayOneShot (zombiDeathSound, volume);
	}
	
	public void PlayPrizeMachineSound ()
	{
		source.PlayOneShot (prizeMachineSound, volume);
	}
	
	public void PlayFreeGiftSoundSound ()
	{
		source.PlayOneShot (freeGiftSound, volume);
	}
		
	private SoundHelper MoveMark(SoundHelper hlp)
	{
		if (hlp.current < hlp.max-1)
		{
			hlp.current++;
		} 
		else 
		{
			hlp.current = 0;
			hlp.suffle = true;
		}
		
		return hlp;
	}
	
	/// <summary>
	/// Shuffles in place with Fisher–Yates: walking i down from the last index, it swaps arr[i]
	/// with a random index in 0..i. Random.Range with int bounds excludes the upper bound, hence i
	/// + 1. Arrays of length 0 or 1 are left unchanged.
	/// </summary>
	public static void ShuffleArray<T>(T[] arr)
	{
		for(int i = arr.Length - 1; i > 0; i--)
		{
			int r = Random.Range(0, i + 1);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	} 
	
	
	public float GetVolume()
	{
		return volume;
	}
	
	public void SwitchSound()
	{
		
		// Toggles on exact zero. A saved 0.5 counts as on and becomes 0, and switching back on
		// gives 1, not 0.5.
		if(volume == 0)
		{
			volume = 1f;
		} else
		{
			volume = 0f;
		}
		
		// Written and saved at once, so the next Awake restores this state.
		PlayerPrefs.SetFloat("soundVolume", volume);
		PlayerPrefs.Save();
		SetSound();
	}
	
	public void StopSound()
	{
		source.Stop();
	}
	
	public void PlaySound()
	{
		// Stays silent while muted, so callers can use PlaySound without checking the setting
		// first.
		if (NotAllowSound == true) 
		{
			return;		
		}

		source.Play();
	}
	
	/// <summary>
	/// Play and Stop here act on the source's assigned clip, not on one-shots. This also passes the
	/// volume to PlayerShooting.current, so that instance has to exist whenever this runs,
	/// including from Awake.
	/// </summary>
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

		PlayerShooting.current.SetGunAudioVolume(volume);
	}
	
	/// <summary>
	/// Reports on for any nonzero volume.
	/// </summary>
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
