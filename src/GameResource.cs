using UnityEngine;

public class GameResource : MonoBehaviour {
	
	public AudioClip[] gameplayBGM;
	
	public UnitHPBar hpBar;
	
	public Damage damageUI;
	
	/// <summary>
	/// Set in Awake, so other scripts can use it from Start onward.
	/// </summary>
	public static GameResource core;

    void Awake() {
        core = this;
    }
    /// <summary>
    /// Falls back to the local AudioSource when no BelviriaResource instance exists, for example
    /// when the scene runs on its own. randIndex must be within gameplayBGM.
    /// </summary>
    public void PlayGameplayBGM(int randIndex) {
		AudioClip bgm = gameplayBGM[randIndex];
		
		if(BelviriaResource.instance == null) {
			GetComponent<AudioSource>().clip = bgm;
			GetComponent<AudioSource>().Play();
		} else {
			BelviriaResource.instance.PlayBGM(bgm);
		}
	}
	
	public void PlaySE(AudioClip clip) {
		if(BelviriaResource.instance == null) {
			GetComponent<AudioSource>().PlayOneShot(clip);
		} else {
			BelviriaResource.instance.PlaySE(clip);
		}
	}
}
