using UnityEngine;

/// <summary>
/// A tab button of the shop and equipment menus; they only move its transform.
/// </summary>
public class BelviriaButton : MonoBehaviour {
}
