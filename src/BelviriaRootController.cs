using System.Collections;
using UnityEngine;

/// <summary>
/// The persistent root: loads the game data once and changes scenes.
/// </summary>
public class BelviriaRootController : MonoBehaviour {
	public static BelviriaRootController instance;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);

		BelviriaGameData.InitUnitData(Resources.Load<TextAsset>("Units"));
		BelviriaGameData.InitVehicleData(Resources.Load<TextAsset>("Vehicles"));
		BelviriaGameData.InitAvatarData(Resources.Load<TextAsset>("Avatars"));
		BelviriaGameData.InitMapData(Resources.Load<TextAsset>("Maps"));
		BelviriaGameData.InitItemData(Resources.Load<TextAsset>("Items"));
	}

	/// <summary>
	/// Loads sceneName after delay seconds. The four flags are not used.
	/// </summary>
	public void LoadScene(string sceneName, float delay, bool flag1, bool flag2, bool flag3, bool flag4) {
		StartCoroutine(LoadSceneAfter(sceneName, delay));
	}

	IEnumerator LoadSceneAfter(string sceneName, float delay) {
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(sceneName);
	}
}
