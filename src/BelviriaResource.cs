/*
 * Holds shared audio clips, sprites and an item list behind a static instance set in Awake, and
 * routes music and sound effects through two AudioSources. The volume setters record the last
 * value set for each source, so unmuting restores that value instead of full volume. Item lookup
 * is a linear scan by id.
 */
using UnityEngine;

public class BelviriaResource : BelviriaMonoBehaviour {

	public AudioClip gameBGM;

	public AudioClip buttonSfxClick;
	public AudioClip buttonSfxBack;
	public AudioClip scoreSfx;
	public AudioClip fanfareSfx;
	public AudioClip timesUpSfx;
	public AudioClip showDialogSfx;
	public AudioClip jumpSfx;
	public AudioClip healSfx;

	public AudioSource bgmAudioSource;
	public AudioSource sfxAudioSource;

	public AudioClip[] chatSE;

	public static BelviriaResource instance;

	void Awake(){
		// The instance refers to whichever object of this class ran Awake most recently. Disabling
		// the component does not stop callers from using its public methods.
		instance = this;
		enabled = false;

	}

	/// <summary>
	/// Skips the reassignment when the clip is already set, so requesting the current track does
	/// not restart it from the beginning.
	/// </summary>
	public void PlayBGM(AudioClip clip){
		if (bgmAudioSource.clip != clip) {
			bgmAudioSource.clip = clip;
			bgmAudioSource.Play ();
		}
	}

	/// <summary>
	/// Muting leaves the stored last volumes untouched, so UnMuteAllSound restores them. Both start
	/// at 1.0.
	/// </summary>
	public void MuteAllSound(){
		bgmAudioSource.GetComponent<AudioSource> ().volume = 0;
		sfxAudioSource.GetComponent<AudioSource> ().volume = 0;
	}

	public void UnMuteAllSound(){
		bgmAudioSource.GetComponent<AudioSource> ().volume = lastBGMSliderVolume;
		sfxAudioSource.GetComponent<AudioSource> ().volume = lastSfxSliderVolume;
	}

	private float lastBGMSliderVolume = 1.0f;
	private float lastSfxSliderVolume = 1.0f;
	/// <summary>
	/// For example, SetBGMVolume(0.4) then MuteBGM(true) gives a volume of 0, and MuteBGM(false)
	/// then restores it to 0.4.
	/// </summary>
	public void MuteBGM(bool cond){
		if (cond) {
			bgmAudioSource.GetComponent<AudioSource> ().volume = 0;
		} else {
			SetBGMVolume( lastBGMSliderVolume );
		}
	}

	public void MuteSFX(bool cond){
		if (cond) {
			sfxAudioSource.GetComponent<AudioSource> ().volume = 0;
		} else {
			SetSfxVolume( lastSfxSliderVolume );
		}
	}

	public void SetBGMVolume(float vol){
		bgmAudioSource.GetComponent<AudioSource> ().volume = vol;
		lastBGMSliderVolume = vol;
	}

	public void SetSfxVolume(float vol){
		sfxAudioSource.GetComponent<AudioSource> ().volume = vol;
		lastSfxSliderVolume = vol;
	}

	public void MainMenuBGM(){
		AudioClip backgroundSong = gameBGM;

		if (bgmAudioSource.clip != backgroundSong) {
			bgmAudioSource.clip = backgroundSong;
			bgmAudioSource.Play ();
		}
	}

	/// <summary>
	/// PlayOneShot lets overlapping effects on the same source play together rather than cutting
	/// each other off.
	/// </summary>
	public void PlaySE(AudioClip clip){
		sfxAudioSource.PlayOneShot (clip);
	}

	public void PlayOKSound(){
		sfxAudioSource.PlayOneShot (buttonSfxClick);
	}
	public void PlayCancelSound(){
		sfxAudioSource.PlayOneShot (buttonSfxBack);
	}

	public void PlayScore(){
		sfxAudioSource.PlayOneShot (scoreSfx);
	}

	public void PlayTimesUp(){
		sfxAudioSource.PlayOneShot (timesUpSfx);
	}

	public void PlayFanfare(){
		sfxAudioSource.PlayOneShot (fanfareSfx);
	}

	public void PlayJump(){
		sfxAudioSource.PlayOneShot (jumpSfx);
	}


	public Sprite goldSprite;
	public Sprite diamondSprite;
	public Sprite goldButtonSprite;
	public Sprite diamondButtonSprite;
	public Sprite usdButtonSprite;

	public BelviriaItem[] gameItems;

	/// <summary>
	/// Returns the first item whose id matches exactly, or null if none does.
	/// </summary>
	public BelviriaItem GetItem(string id){
		for (int i = 0, n = gameItems.Length; i < n; i++) {
			if (gameItems [i].id == id) {
				return gameItems [i];
			}
		}
		return null;
	}
}
