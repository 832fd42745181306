/*
 * Keeps the player's progress and settings on one object that survives scene loads, reached
 * through getSharedInstance. Gold and exp are loaded here; GameController saves them after a win.
 */
using UnityEngine;

public partial class PlayerData: MonoBehaviour {
    private static PlayerData sharedInstance;
    public int RoomPosX;
    public int RoomPosY;
    public bool isFirst;
    public int playerGold;
    public int playerExp;
    public int GameLimitPerDay;
    public bool isLimited;
    public long lowestTime;
    public long extraTime;
    public int playerGem;
    public bool doubleReward;
    public bool rotateRoom;
    public bool isSoundEnabled;
    public GameController gc;
	
    public void Awake()
    {
        // Each Awake replaces the static reference. DontDestroyOnLoad keeps the object across
        // scene loads.
        sharedInstance = this;
        DontDestroyOnLoad(gameObject);
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with nothing.
        playerGold = PlayerPrefs.GetInt ("PlayerGold");
        playerExp = PlayerPrefs.GetInt ("PlayerExp");
    }
    
    public static PlayerData getSharedInstance()
    {
        return sharedInstance;
    }
}
