using UnityEngine;

/// <summary>
/// Ties the lifetime of a sprite made at runtime to this GameObject.
/// </summary>
public class D2D_RuntimeSprite : MonoBehaviour 
{
	// This stores a reference to the sprite, so we can destroy it later
	public Sprite Sprite;

	// This ensures the sprite stored gets destroyed when this object gets destroyed
	protected virtual void OnDestroy()
	{
		D2D_Helper.Destroy(Sprite);
	}
}
