using UnityEngine;

public class PlayerData {
    /// <summary>
    /// Single shared instance. This is a plain class, not a MonoBehaviour, so Unity never calls
    /// Start and Update here.
    /// </summary>
    public static readonly PlayerData sharedInstance = new PlayerData();
    public bool thisPlayerID;
    public int playerGold;
    public int playerExp;

    public GameController gc;

    public string debugText = "Not Ready";

    void Start () {	
    }
    void Update () {
    }

    int PlayerGold {
        get { return playerGold;  }
        set { playerGold = value; }
    }
    int PlayerExp {
        get { return playerExp; }
        set { playerExp = value; }
    }

    public static PlayerData getSharedInstance()
    {
        return sharedInstance;
    }
}
