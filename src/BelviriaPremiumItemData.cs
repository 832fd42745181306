/// <summary>
/// Declared for BelviriaGameData.allPremiumItemData; nothing loads it.
/// </summary>
public class BelviriaPremiumItemData {
}
