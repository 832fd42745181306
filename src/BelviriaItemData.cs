/// <summary>
/// A plain item record: id, display name and description text.
/// </summary>
public class BelviriaItemData {
	public string id;
	public string name;
	public string desc;
}
