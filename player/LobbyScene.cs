/*
 * Builds the lobby scene: a camera, the "UI" spawn pool, the FrontMenuController and a canvas
 * holding the menus. Each menu is filled with the labels, images and buttons its fields point to,
 * then all of them are listed in the controller's allMenus. Only the main menu starts active,
 * because Menu builds every other menu as an inactive panel. The character view, status bar and
 * notification panel follow under the same canvas.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
	/// <summary>
	/// The lobby: the front menu controller and its menus, in the order of its MENU_ constants.
	/// </summary>
	public static class LobbyScene {
		public static void Build () {
			Kit.MainCamera (0, 0);
			Kit.Add<SpawnPool> ("UI Pool", null).poolName = "UI";
			FrontMenuController front = Kit.Add<FrontMenuController> ("Front Menu Controller", null);
			Transform canvas = Kit.Panel ("Canvas", null).transform;

			// The main menu uses Kit.Panel directly, so unlike the menus made through Menu it
			// starts active.
			MenuMain main = Kit.Panel ("Main Menu", canvas).AddComponent<MenuMain> ();
			main.goldText = Kit.Label ("Gold", main.transform);
			main.expText = Kit.Label ("EXP", main.transform);
			main.rankIcon = Kit.Picture ("Rank Icon", main.transform);

			MenuQuest quest = Menu<MenuQuest> ("Quest Menu", canvas);

			MenuVersus versus = Menu<MenuVersus> ("Versus Menu", canvas);
			// The unit-select canvas starts hidden inside the versus menu.
			versus.unitSelectCanvas = Kit.Panel ("Unit Select", versus.transform, false);

			MenuVehicle vehicle = Menu<MenuVehicle> ("Vehicle Menu", canvas);
			vehicle.paginationLabel = Kit.Label ("Page", vehicle.transform, "1/1");
			// Three attribute rows, each with a bar starting at fill 0. No menu field keeps them;
			// they are reachable only as children.
			for (int i = 1; i <= 3; i++) {
				VehicleAttribute attribute = Kit.Panel ("Attribute " + i, vehicle.transform).AddComponent<VehicleAttribute> ();
				attribute.bg = Kit.Picture ("BG", attribute.transform);
				attribute.bar = Kit.Picture ("Bar", attribute.transform, 0);
				attribute.valueLabel = Kit.Label ("Value", attribute.transform);
			}

			MenuEquipment equipment = Menu<MenuEquipment> ("Equipment Menu", canvas);
			// Tabs gives both the equipment and shop menus their own three tab buttons.
			equipment.categoryButtons = Tabs (equipment.transform);
			equipment.paginationLabel = Kit.Label ("Page", equipment.transform, "1/1");

			MenuShop shop = Menu<MenuShop> ("Shop Menu", canvas);
			shop.categoryButtons = Tabs (shop.transform);
			shop.itemName = Kit.Label ("Item Name", shop.transform);
			shop.itemDesc = Kit.Label ("Item Desc", shop.transform);
			shop.itemAttributesLabel = new Text[] { Kit.Label ("Attribute 1", shop.transform), Kit.Label ("Attribute 2", shop.transform) };
			shop.paginationLabel = Kit.Label ("Page", shop.transform, "1/1");

			MenuAchievement achievement = Menu<MenuAchievement> ("Achievement Menu", canvas);

			MenuMatchMaking matchMaking = Menu<MenuMatchMaking> ("Match Making", canvas);
			matchMaking.findingMatchText = Kit.Label ("Finding", matchMaking.transform);
			matchMaking.timerText = Kit.Label ("Timer", matchMaking.transform);
			// The versus menu gets a direct link to the match-making menu built just above.
			versus.matchMaking = matchMaking;

			// The array order sets each menu's index: the main menu is at 0 and match making at 7.
			front.allMenus = new Menu[] { main, quest, versus, vehicle, equipment, shop, achievement, matchMaking };
			front.versusMenu = versus;

			// The character view sits at y -1 under the canvas and is drawn 2 by 3.
			GameObject character = Kit.Make ("Character View", canvas, 0, -1);
			front.characterView = character.AddComponent<CharacterView> ();
			Kit.Sprite (character, 2, 3);
			character.AddComponent<SA_Texture> ();
			character.AddComponent<XScaleModifayer> ().calulateStartOnly = true;
			character.AddComponent<D2D_RuntimeSprite> ().Sprite = new Sprite { name = "character" };

			// The status bar at y 4 has two TextMeshes, a title and a shadow.
			SA_StatusBar status = Kit.Make ("Status Bar", canvas, 0, 4).AddComponent<SA_StatusBar> ();
			status.title = Kit.Add<TextMesh> ("Title", status.transform);
			status.shadow = Kit.Add<TextMesh> ("Shadow", status.transform);

			// The notification panel starts hidden; its title and content labels are children of
			// it.
			front.notificationPanel = Kit.Panel ("Notification Panel", canvas, false);
			front.notificationTitle = Kit.Label ("Title", front.notificationPanel.transform);
			front.notificationContent = Kit.Label ("Content", front.notificationPanel.transform);
		}

		/// <summary>
		/// Every menu built here starts inactive.
		/// </summary>
		static T Menu<T> (string name, Transform canvas) where T : Menu {
			return Kit.Panel (name, canvas, false).AddComponent<T> ();
		}

		/// <summary>
		/// Builds a "Tabs" holder with three buttons named "Tab 0" to "Tab 2" and returns them in
		/// that order.
		/// </summary>
		static BelviriaButton[] Tabs (Transform menu) {
			Transform tabs = Kit.Panel ("Tabs", menu).transform;
			BelviriaButton[] buttons = new BelviriaButton[3];
			for (int i = 0; i < 3; i++) {
				buttons [i] = Kit.Panel ("Tab " + i, tabs).AddComponent<BelviriaButton> ();
			}
			return buttons;
		}
	}
}
