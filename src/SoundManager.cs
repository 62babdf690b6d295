/*
 * Plays sound effects and music by enum. Each enum's int value is the index into its clip array,
 * so the clip order in seClip and bgmClip must match the enum order.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public enum SE {
		BUTTON_OK,
		BUTTON_SELECT,
		BUTTON_LOCK,
		POINT,
		ENEMY_DEFEAT,
		NAKAMA_DEAD,
		NAKAMA_REBORN,
		SUIT_DAMAGE,
		GANTZROOM_OK,
		GANTZROOM_SELECT,
		TENSEI,
		WEAPON_LVUP,
		UNLOCK,
		SPECIAL_ATTACK5,
		GANTZ_SWORD,
		X_GUN,
		Y_GUN,
		SHOT_GUN,
		Z_GUN,
		HANDS_ATTACK,
		BIKE_ATTACK,
	}
	public enum BGM {
		MAIN,
		BOSS,
		BOSS_JIN,
	}
	public AudioClip[] seClip;		// SEの順
	public AudioClip[] bgmClip;		// BGMの順
	public AudioSource seSource;
	public AudioSource bgmSource;

	public void PlayBGM(BGM bgm, bool isLoop){
		bgmSource.clip = bgmClip [(int)bgm];
		bgmSource.loop = isLoop;
		bgmSource.Play ();
	}

	public void PlaySE(SE se){
		seSource.PlayOneShot (seClip [(int)se]);
	}

	public bool GetIsPlayingBgm(){
		return bgmSource.isPlaying;
	}

	public void OffBGM(){
		// Turning music off mutes and stops it; nothing in this class unmutes, so later PlayBGM
		// calls stay silent.
		bgmSource.mute = true;
		bgmSource.Stop ();
	}

	public void OffSE(){
		seSource.mute = true;
	}
}
