/// <summary>
/// A plain vehicle record: texts plus available and coming-soon flags.
/// </summary>
public class BelviriaVehicleData {
	public string id;
	public string name;
	public string desc;
	public bool available;
	public bool comingSoon;
}
