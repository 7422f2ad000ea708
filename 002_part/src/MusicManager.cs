using UnityEngine;

/// <summary>
/// The scene's music and sounds. The AudioSource on this object plays the music (house, forest,
/// run) and is the one PlayerData mutes; short sounds play on a second source at the same volume.
/// Each Play* plays the clip of its name; the clips are set in the scene.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public static MusicManager self;

	//音乐
	public AudioClip backgroundMusic;	//跑酷
	public AudioClip houseMusic;		//主界面
	public AudioClip shulinBGM;			//开场树林

	//音效
	public AudioClip coin;
	public AudioClip fly;
	public AudioClip gotJewel;
	public AudioClip shift;
	public AudioClip jump;
	public AudioClip monkeySound;
	public AudioClip fifaSound;
	public AudioClip gunShoot;
	public AudioClip kuaiPao;
	public AudioClip openDoor;
	public AudioClip pushUIMusic;
	public AudioClip playerRoleHurt;
	public AudioClip hurtVoice;
	public AudioClip dead;
	public AudioClip deadFall;
	public AudioClip deadRiver;
	public AudioClip deadVoice;
	public AudioClip shoesUnlockSuccess;
	public AudioClip shoesUpgrade;
	public AudioClip[] roleMusic = new AudioClip[0];		//按角色id
	public AudioClip[] shoesTipMusic = new AudioClip[0];	//按鞋子id

	private AudioSource sound;

	void Awake()
	{
		self = this;
		if (audio == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		sound = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Loops clip as the music, replacing whatever music was playing.
	/// </summary>
	private void PlayMusic(AudioClip clip)
	{
		audio.clip = clip;
		audio.loop = true;
		audio.Play();
	}

	private void PlaySound(AudioClip clip)
	{
		if (clip == null)
			return;
		sound.volume = audio.volume;
		sound.PlayOneShot(clip);
	}

	public void PlayBackgroundMusic()
	{
		PlayMusic(backgroundMusic);
	}

	public void PlayHouseMusic()
	{
		PlayMusic(houseMusic);
	}

	public void PlayShulinBGM()
	{
		PlayMusic(shulinBGM);
	}

	public void StopHouseMusic()
	{
		if (audio.clip == houseMusic)
		{
			audio.Stop();
		}
	}

	public void PauseBackMusic()
	{
		audio.Pause();
	}

	/// <summary>
	/// Resumes the paused music; music that is still playing goes on undisturbed.
	/// </summary>
	public void ContinueBackMusic()
	{
		if (!audio.isPlaying)
		{
			audio.Play();
		}
	}

	public void PlayCoin()
	{
		PlaySound(coin);
	}

	public void PlayFly()
	{
		PlaySound(fly);
	}

	public void playGotJewel()
	{
		PlaySound(gotJewel);
	}

	public void PlayShift()
	{
		PlaySound(shift);
	}

	public void PlayJump()
	{
		PlaySound(jump);
	}

	public void PlayMonkeySound()
	{
		PlaySound(monkeySound);
	}

	public void PlayFIFASound()
	{
		PlaySound(fifaSound);
	}

	public void PlayGunShoot()
	{
		PlaySound(gunShoot);
	}

	public void PlayKuaiPao()
	{
		PlaySound(kuaiPao);
	}

	public void PlayOpenDoor()
	{
		PlaySound(openDoor);
	}

	public void PlayPushUIMusic()
	{
		PlaySound(pushUIMusic);
	}

	/// <summary>
	/// The hit, and the role's cry when it has one (PlayerControl passes false for role 8).
	/// </summary>
	public void PlayerRoleHurt(bool isVoice)
	{
		PlaySound(playerRoleHurt);
		if (isVoice)
			PlaySound(hurtVoice);
	}

	/// <summary>
	/// The death sound of the way the role died, and its cry when it has one.
	/// </summary>
	public void PlayDead(DeadMode deadMode, bool isVoice)
	{
		switch (deadMode)
		{
			case DeadMode.Falloff:
				PlaySound(deadFall);
				break;
			case DeadMode.River:
				PlaySound(deadRiver);
				break;
			default:
				PlaySound(dead);
				break;
		}
		if (isVoice)
			PlaySound(deadVoice);
	}

	/// <summary>
	/// The role's own music on the role screen; it cuts the previous role's short.
	/// </summary>
	public void PlayRoleMusic(bool isPlay, int roleId)
	{
		sound.Stop();
		if (isPlay && roleId >= 0 && roleId < roleMusic.Length)
			PlaySound(roleMusic[roleId]);
	}

	/// <summary>
	/// The shoe's voice line; it cuts the previous one short.
	/// </summary>
	public void PlayShoesTipMusic(int shoeId)
	{
		sound.Stop();
		if (shoeId >= 0 && shoeId < shoesTipMusic.Length)
			PlaySound(shoesTipMusic[shoeId]);
	}

	public void PlayShoesBuy(AudioClip clip)
	{
		PlaySound(clip);
	}
}
