/*
 * Moves a GameObject or Transform to one of the screen anchors, optionally offset by a pixel
 * amount. Every public overload forwards to DoScreenPlacement, filling in Vector2.zero for the
 * offset and Camera.main for the camera when they are left out. DoScreenPlacement picks a
 * screen-space point for the anchor, converts it to world space at the target's current depth from
 * the camera, and writes it to the target's world position.
 */
using UnityEngine;

public static class ScreenPlacementExtension {
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
		// Camera.main is the first enabled camera tagged MainCamera; with none in the scene it is
		// null, and reading its transform in DoScreenPlacement throws.
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);;
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}


	public static void ScreenPlacement(this Transform target, ScreenPosition position) {
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}



	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		// Stays at the world origin if position matches no case below. The zMod difference equals
		// the depth ScreenToWorldPoint expects only while the camera looks straight along world
		// +z; for example, a camera at z -10 and a target at z 0 give 10, so the target keeps its
		// distance from the camera.
		Vector3 finalScreenPos = Vector3.zero;

		//This is a little hackish, but works to find the distance from the 
		//editor/runtime camera to find our target's relative distance.
		float zMod = -renderingCamera.transform.position.z + target.position.z;   //Position of target relative to camera


		// Screen coordinates start at the lower-left corner with y growing upward, so upper
		// anchors subtract pixelsFromEdge.y from Screen.height and lower ones count it up from 0.
		// Example on an 800x600 screen with offset (20,30): UpperRight gives (780,570), LowerLeft
		// gives (20,30) and Middle gives (420,270).
		switch(position) {
			
		case ScreenPosition.UpperLeft:
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height-pixelsFromEdge.y, zMod));
			break;
			
		case ScreenPosition.UpperMiddle:
			// Screen.width/2 is integer division, so an odd width such as 801 centres at 400; on
			// middle columns a positive pixelsFromEdge.x shifts the point right.
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2)+pixelsFromEdge.x, Screen.height-pixelsFromEdge.y, zMod));
			break;
			
		case ScreenPosition.UpperRight:
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, Screen.height-pixelsFromEdge.y, zMod));
			break;


		case ScreenPosition.Left:
			// Middle rows subtract pixelsFromEdge.y from half the height, so a positive y moves
			// the point down.
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, (Screen.height/2)-pixelsFromEdge.y, zMod));
			break;
			
		case ScreenPosition.Middle:
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2)+pixelsFromEdge.x, (Screen.height/2)-pixelsFromEdge.y, zMod));
			break;
			
		case ScreenPosition.Right:
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, (Screen.height/2)-pixelsFromEdge.y, zMod));
			break;


		case ScreenPosition.LowerLeft:
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zMod));
			break;
			
		case ScreenPosition.LowerMiddle:
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2)+pixelsFromEdge.x, pixelsFromEdge.y, zMod));
			break;
			
		case ScreenPosition.LowerRight:
			finalScreenPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, pixelsFromEdge.y, zMod));
			break;
		}


		// target is already a Transform, so .transform returns itself; this sets the world
		// position, not localPosition.
		target.transform.position = finalScreenPos;
	}

}
