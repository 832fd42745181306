/// <summary>
/// Declared for BelviriaGameData.allItemStoreData; nothing loads it.
/// </summary>
public class BelviriaItemStoreData {
}
