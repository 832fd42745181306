/*
 * A turn-order list row that shows a player's name and turn delay and lights up its highlight when
 * given the matching player.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayerTurnList : MonoBehaviour {

	public Image highlight;
	public Text name;
	public Text delay;
	
	public BelviriaPlayer player;
	
	public void SetName(string name) {
		this.name.text = name;
	}
	
	public void SetPlayer(BelviriaPlayer player) {
		this.player = player;
		
		SetName(player.connectionUserName);
	}
	
	public void SetDelay(int delay) {
		this.delay.text = delay.ToString();
	}
	
	/// <summary>
	/// Matches players by connectionUserName; a row with no player leaves its highlight as it was.
	/// </summary>
	public void CheckHighlight(BelviriaPlayer player) {
		if(this.player != null) {
			if(this.player.connectionUserName == player.connectionUserName) {
				highlight.gameObject.SetActive(true);
			} else {
				highlight.gameObject.SetActive(false);
			}
		}
	}
}
