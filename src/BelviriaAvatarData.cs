/// <summary>
/// A plain avatar record: id, texts, and gold and diamond prices.
/// </summary>
public class BelviriaAvatarData {
	public string id;
	public string name;
	public string position;
	public string desc;
	public int priceGold;
	public int priceDiamond;
}
