/// <summary>
/// A plain map record: id, display name and description text.
/// </summary>
public class BelviriaMapData {
	public string id;
	public string name;
	public string desc;
}
