/*
 * Checks the game data tables and several small UI and scene parts. D1 reads the tables that Start
 * loads. The second test feeds InitUnitData and InitVehicleData hand-written XML to pin down how
 * children are counted and how a bad value fails. The P tests each drive one component by typed
 * commands or direct calls and compare its visible text, fill, position or texture.
 */
using System;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	public class DataAndPartsTests : GameTest {
		[Fact]
		public void D1_StartLoadsTheShippedTablesAndUnknownIdsGiveEmptyEntries () {
			Start ();
			Assert.Equal ("Tank", BelviriaGameData.GetUnitData ("tank").unitName);
			Assert.True (BelviriaGameData.GetVehicleData ("mortar").comingSoon);
			Assert.Equal ("1", BelviriaGameData.GetAvatarData ("plate").position);
			Assert.NotNull (BelviriaGameData.GetMapData ("desert").name);
			Assert.NotNull (BelviriaGameData.GetItemData ("bunge").desc);
			Assert.Null (BelviriaGameData.GetUnitData ("nothing").unitID);
			Assert.Equal (0, BelviriaGameData.GetAvatarData ("nothing").priceGold);
		}

		[Fact]
		public void UnitsCountEveryChildAndABadVehicleBoolStopsTheLoad () {
			// The XML comment counts as a child, so three entries load and the middle one has a
			// null unitID. When a unit has two Desc elements, the last one wins ("y").
			BelviriaGameData.InitUnitData (new TextAsset ("<Data><Units><Unit id='a'/><!-- note --><Unit id='b'><Desc value='x'/><Desc value='y'/></Unit></Units></Data>"));
			Assert.Equal (3, BelviriaGameData.allUnitData.Length);
			Assert.Null (BelviriaGameData.allUnitData [1].unitID);
			Assert.Equal ("y", BelviriaGameData.GetUnitData ("b").unitDescription);
			// "yes" is not a valid boolean, so parsing throws FormatException. The vehicle table
			// is then left unusable, and the next lookup throws NullReferenceException.
			TextAsset vehicles = new TextAsset ("<Data><Vehicles><Vehicle id='a' available='yes' comingSoon='false'/><Vehicle id='b' available='true' comingSoon='false'/></Vehicles></Data>");
			Assert.Throws<FormatException> (() => BelviriaGameData.InitVehicleData (vehicles));
			Assert.Throws<NullReferenceException> (() => BelviriaGameData.GetVehicleData ("b"));
		}

		[Fact]
		public void P1_VehicleAttributeShowsValueAndFillsOverAFifthOfASecond () {
			Start ();
			// SetValue shows the number at once, while the bar starts near empty and fills to 0.25
			// for 250 over 0.2 s.
			Type ("FrontMenuController.ChangeMenu 3", "Attribute 1.SetValue 250");
			VehicleAttribute attribute = GameObject.Find ("Attribute 1").GetComponent<VehicleAttribute> ();
			Assert.Equal ("250", attribute.valueLabel.text);
			Assert.InRange (attribute.bar.fillAmount, 0.01f, 0.04f);
			Type ("wait 0.2");
			Assert.Equal (0.25f, attribute.bar.fillAmount, 3);
		}

		[Fact]
		public void P2_ShootBarTurnListAndTurnIndicator () {
			Start ();
			// Charge and Release on the shoot bar toggle IsCharging. "Turn 2" is the row at index
			// 1 of turnLists.
			Type ("MenuVersus.SelectUnit 0", "wait 2", "UnitShootBar.Charge");
			Assert.True (Get<UnitShootBar> ().IsCharging);
			Type ("UnitShootBar.Release", "Turn 2.SetDelay 7");
			Assert.False (Get<UnitShootBar> ().IsCharging);
			GamePlayerTurnList row = GameController.core.turnLists [1];
			Assert.Equal ("7", row.delay.text);
			// A row is highlighted only when it is checked against its own player.
			row.CheckHighlight (row.player);
			Assert.True (row.highlight.gameObject.activeSelf);
			row.CheckHighlight (GameController.core.turnLists [0].player);
			Assert.False (row.highlight.gameObject.activeSelf);
			BelviriaUnit unit = GameController.core.myUnit;
			// The turn indicator sits 2.3 units above the player's unit.
			Assert.Equal (unit.transform.position + new Vector3 (0, 2.3f, 0), Get<BelviriaTurnIndicator> ().transform.position);
		}

		[Fact]
		public void P3_StatusBarTextAndTexturePerRenderer () {
			// The status text is empty before anything has started. Setting it also copies the
			// text to the Shadow TextMesh.
			Assert.Equal ("", SA_StatusBar.text);
			Start ();
			Type ("SA_StatusBar.set_text Ready");
			Assert.Equal ("Ready", SA_StatusBar.text);
			Assert.Equal ("Ready", GameObject.Find ("Shadow").GetComponent<TextMesh> ().text);
			Material shared = new Material ();
			SA_Texture one = null;
			EngineHost.Build (() => {
				GameObject a = new GameObject ("A", typeof (SpriteRenderer));
				GameObject b = new GameObject ("B", typeof (SpriteRenderer));
				// Both renderers share one material, so the check on B shows whether A's texture
				// was written into that shared material; it is not.
				a.GetComponent<Renderer> ().material = b.GetComponent<Renderer> ().material = shared;
				one = a.AddComponent<SA_Texture> ();
			});
			one.texture = new Texture ();
			Assert.NotNull (one.texture);
			Assert.Null (GameObject.Find ("B").GetComponent<Renderer> ().material.mainTexture);
		}

		[Fact]
		public void P4_ScaleToScreenWidthAndPlaceAtAnchors () {
			Start ();
			GameObject view = GameObject.Find ("Character View");
			// A scaleDownOnly modifier leaves a scale that is already small at 0.1 instead of
			// enlarging it.
			Assert.Equal (80, PreviewScreenUtil.getObjectBounds (view).width, 1);
			XScaleModifayer small = new GameObject ("Small", typeof (SpriteRenderer)).AddComponent<XScaleModifayer> ();
			small.transform.localScale = new Vector3 (0.1f, 0.1f, 1);
			small.scaleDownOnly = true;
			small.Calculate ();
			Assert.Equal (0.1f, small.transform.localScale.x);
			Type ("Character View.ScreenPlacement UpperRight");
			// UpperRight puts the view at screen x 800, depth 10. LowerLeft with offset (10, 20)
			// puts it at screen point (10, 20).
			Assert.Equal (Camera.main.ScreenToWorldPoint (new Vector3 (800, 480, 10)).x, view.transform.position.x, 3);
			view.ScreenPlacement (ScreenPosition.LowerLeft, new Vector2 (10, 20));
			Vector3 screen = Camera.main.WorldToScreenPoint (view.transform.position);
			Assert.Equal (10, screen.x, 3);
			Assert.Equal (20, screen.y, 3);
		}

		[Fact]
		public void P5_RuntimeSpriteGoesWithItsObject () {
			Start ();
			Sprite sprite = Get<D2D_RuntimeSprite> ().Sprite;
			Type ("MenuVersus.SelectUnit 0", "wait 2");
			// Unity's overloaded == makes a destroyed Sprite compare equal to null, so this shows
			// that the sprite was destroyed when the lobby scene was left.
			Assert.True (sprite == null);
		}
	}
}
