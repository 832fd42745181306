/*
 * PlayerGold and PlayerExp read and write playerGold and playerExp unchanged, and both properties
 * are private.
 */
using UnityEngine;

public partial class PlayerData {
    public bool thisPlayerID;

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
}
