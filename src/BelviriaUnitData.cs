/// <summary>
/// A plain unit record: id, display name and description text.
/// </summary>
public class BelviriaUnitData {
	public string unitID;
	public string unitName;
	public string unitDescription;
}
