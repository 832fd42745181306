/*
 * Runs the front menu as a static singleton. Start activates the menus and makes index 0 current.
 * ChangeMenu deactivates the current menu and activates the chosen one, unless activateButtons is
 * false. Escape on the main menu opens a native exit dialog, and a YES reply quits the app.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using UnionAssets.FLE;

public class FrontMenuController : MonoBehaviour {
	public static FrontMenuController core;
	
	public const int MENU_MAIN = 0;
	public const int MENU_QUEST = 1;
	public const int MENU_VERSUS = 2;
	public const int MENU_VEHICLE = 3;
	public const int MENU_EQUIPMENT = 4;
	public const int MENU_SHOP = 5;
	public const int MENU_ACHIEVEMENT = 6;
    public const int MENU_MATCHMAKING = 7;

    [Header("Dynamic UI")]
    [Header("Components")]
    public CharacterView characterView;

    [Header("Panels")]
    public Menu[] allMenus;

 
	private Menu currentMenu;
	private int currentMenuIndex;
	
	public MenuVersus versusMenu;

    private SpawnPool uiPool;

	//setting
	public bool IsOptionMenuShowing;
	
	[Header("NotificationPanel")]
	public GameObject notificationPanel;
	public Text notificationTitle;
	public Text notificationContent;
	
	[Header("Flags")]
	public bool activateButtons = true;
	
	void Awake() {
		core = this;
	}
	
	void Start () {
		if(BelviriaResource.instance != null) {
			BelviriaResource.instance.MainMenuBGM();
		}
		
		uiPool = PoolManager.Pools["UI"];

		InitAllMenus();

        currentMenuIndex = 0;
		currentMenu = allMenus[currentMenuIndex];
		
	}//start
	
	void Update() {
		
		// The exit dialog opens only on the main menu while the versus panel is closed.
		if(currentMenuIndex == 0) {
			if(!versusMenu.IsActive) {
				if (Input.GetKeyUp (KeyCode.Escape)) {
					AndroidDialog dlg = AndroidDialog.Create ("Confirmation", "Are you sure you want to Exit?", "YES", "NO");
					dlg.addEventListener ("complete", OnDialogClose);
				}
			}
		}
	}
	
	void OnDialogClose(CEvent e) {
		AndroidDialog dlg = e.dispatcher as AndroidDialog;
		dlg.removeEventListener ("complete", OnDialogClose);
		
		// e.data holds the dialog result as an integer, which is cast to the enum.
		AndroidDialogResult res = (AndroidDialogResult )(int) e.data;
		switch(res) {
			case AndroidDialogResult.YES:
				Application.Quit ();
				break;
			case AndroidDialogResult.NO:
				break;
		}
	}
	
	private void InitAllMenus() {
		foreach(Menu menu in allMenus) {
			menu.Init();
		}
	}
	
	public void ChangeMenu(int menuIndex) {
		if(!activateButtons) {
			return;
		}
		
		if(BelviriaResource.instance != null)	BelviriaResource.instance.PlayOKSound();
				
		if(currentMenu != null) {
			currentMenu.Deactivate();
		}

		// The shop index only hides the character view and leaves currentMenuIndex as it was. The
		// menu reactivated below is therefore the one at the index already held.
		if(menuIndex == MENU_SHOP) {
			characterView.Hide();
		} else {
			currentMenuIndex = menuIndex;
		}
		
		currentMenu = allMenus[currentMenuIndex];
		currentMenu.Activate();
	}
	
	public void OnVersus() {
		versusMenu.Activate();
        
		BelviriaResource.instance.PlayOKSound();
	}
	
	/// <summary>
	/// Only shows the notification panel with the given text; quitting is left to Exit.
	/// </summary>
	public void OnExit(string title, string content) {
		notificationPanel.SetActive(true);
		
		notificationTitle.text = title;
		notificationContent.text = content;
	}
	
	public void Exit() {
		Application.Quit();
	}
	
	public void DismissNotification() {
		notificationPanel.SetActive(false);
	}
}
