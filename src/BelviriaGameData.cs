/*
 * Holds game-wide constants and static settings, and loads XML TextAssets into static catalogs of
 * units, vehicles, avatars, maps and items. Each Init method parses one asset through BelviriaXML
 * and BelviriaXMLNode, builds a fresh array and stores it in a shared static field; the matching
 * Get method then scans that array by id. A catalog's Init call has to run before its Get method,
 * because the arrays start out null and the lookups read their Length. Every Init call replaces
 * its catalog rather than merging into it.
 */
using UnityEngine;

public class BelviriaGameData  {
	public const string GAME_ID = "com.pellarix.name";
	
	// Vehicle equipment part position
	public const int EQUIPMENT_HEAD = 0;
	public const int EQUIPMENT_ARMOR = 1;
	public const int EQUIPMENT_ACC = 2;
	
	// Ids for monetization third party
	public const string googleAnalyticsTrackID = "YOUR_GOOGLE_ANALYTICS_TRACK_ID";
	public const string chartBoost = "YOUR_CHARTBOOST_APP_ID";
	public const string chartBoostSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
	
	public static int gameTimer            = 60;
	
	public static bool useLeaderboard;
	public static string IAPAdsID 	       = string.Empty;
	public static bool buttonEnabled 	   = true;
	public static bool showLogs 	       = true;
	
	public static BelviriaVehicleData[] allVehicleData;
	public static BelviriaUnitData[] allUnitData;
	public static BelviriaAvatarData[] allAvatarData;
	public static BelviriaMapData[] allMapData;
	public static BelviriaItemData[] allItemData;
	public static BelviriaPremiumItemData[] allPremiumItemData;
	public static BelviriaItemStoreData[] allItemStoreData;
	
	public static void InitConstant(TextAsset data){//Constant Value
	}
	
	static string GetConstant(string value){
		string returnValue = "Undefined";
		return returnValue;
	}
	
	/// <summary>
	/// Every child of a Units element becomes one entry whatever its tag name, while the other
	/// loaders count only children with their own item tag. The array is reallocated for each Units
	/// element found, so with two Units elements only the second one's children remain.
	/// </summary>
	public static void InitUnitData(TextAsset data){//Unit Data Value
		BelviriaXML xmlObject = new BelviriaXML(data);
		for(int i1 = 0 , j1 = xmlObject.GetElementLength("Units"); i1 < j1; i1++){
			BelviriaXMLNode units = new BelviriaXMLNode(xmlObject.GetElementsByTagName("Units")[i1]);
			int unitsChildCount = units.GetChildNodesLength();
			allUnitData = new BelviriaUnitData[unitsChildCount];
			// loop unit child
			for(int i2 = 0 ; i2 < unitsChildCount; i2++){
				BelviriaXMLNode unitNode = new BelviriaXMLNode(units.ChildNodes()[i2]);
				BelviriaUnitData unitData; unitData = new BelviriaUnitData();
				unitData.unitID = unitNode.GetAttributes("id");
				unitData.unitName = unitNode.GetAttributes("name");
				// loop unit child's child
				for(int i3 = 0, j3 = unitNode.GetChildNodesLength(); i3 < j3; i3++){
					BelviriaXMLNode unitChildNode = new BelviriaXMLNode(unitNode.ChildNodes()[i3]);
					// Only a child named Desc is read; if there are several, the last one's value
					// wins, and children with other names are skipped.
					if (unitChildNode.Name == "Desc") unitData.unitDescription = unitChildNode.GetAttributes("value");
				}
				allUnitData[i2] = unitData;
			}
		}
	}
	
	/// <summary>
	/// Linear search in array order, so with duplicate ids the first match is returned. An unknown
	/// id gives a new default instance instead of null, and a null id never matches because entries
	/// with a null id are skipped. The other Get methods follow the same pattern.
	/// </summary>
	public static BelviriaUnitData GetUnitData(string id){
		for(int a = 0, b = allUnitData.Length; a < b; a++){
			BelviriaUnitData unit = allUnitData[a];
			if(unit.unitID != null && unit.unitID == id) return unit;
		}
		return new BelviriaUnitData();
	}
	
	public static void InitVehicleData(TextAsset data){//Vehilce Data Value
		
		BelviriaXML xmlObject = new BelviriaXML(data);
		for(int i1 = 0 , j1 = xmlObject.GetElementLength("Vehicles"); i1 < j1; i1++){
			
			BelviriaXMLNode vehicles = new BelviriaXMLNode(xmlObject.GetElementsByTagName("Vehicles")[i1]);
			
			// Counts only children tagged Vehicle, so other children of Vehicles get no slot; the
			// array is replaced for each Vehicles element.
			int vehiclesCount = vehicles.GetNodesLength("Vehicle");
			allVehicleData = new BelviriaVehicleData[vehiclesCount];
			
			for(int i2 = 0; i2 < vehiclesCount; i2++){
				BelviriaXMLNode vehicleNode = new BelviriaXMLNode(vehicles.SelectNodes("Vehicle")[i2]);
				BelviriaVehicleData vehicleData;
				vehicleData = new BelviriaVehicleData();
				vehicleData.id = vehicleNode.GetAttributes("id");
				vehicleData.name = vehicleNode.GetAttributes("name");
				for (int i3 = 0, j3 = vehicleNode.GetChildNodesLength(); i3 < j3; i3++){
					BelviriaXMLNode vehicleChildNode = new BelviriaXMLNode(vehicleNode.ChildNodes()[i3]);
					if (vehicleChildNode.Name == "Desc") vehicleData.desc = vehicleChildNode.GetAttributes("value");
				}
				// bool.Parse accepts only True or False, ignoring case and surrounding whitespace,
				// and throws on anything else. Because allVehicleData was already assigned above,
				// a bad available or comingSoon attribute leaves the catalog partly filled, with
				// nulls or defaults in the later slots.
				vehicleData.available = bool.Parse(vehicleNode.GetAttributes("available"));
				vehicleData.comingSoon = bool.Parse(vehicleNode.GetAttributes("comingSoon"));
				allVehicleData[i2] = vehicleData;
			}
		}
	}
	
	/// <summary>
	/// Same first-match scan as GetUnitData; InitVehicleData must have run first or Length throws
	/// on the null array.
	/// </summary>
	public static BelviriaVehicleData GetVehicleData(string id){
		for(int a = 0, b = allVehicleData.Length; a < b; a++){
			BelviriaVehicleData vehicle = allVehicleData[a];
			if(vehicle.id != null && vehicle.id == id) return vehicle;
		}
		return new BelviriaVehicleData();
	}
	
	public static void InitAvatarData(TextAsset data){//Avatar Data Value
		
		BelviriaXML xmlObject = new BelviriaXML(data);
		for(int i1 = 0 , j1 = xmlObject.GetElementLength("Avatars"); i1 < j1; i1++){
			
			BelviriaXMLNode avatars = new BelviriaXMLNode(xmlObject.GetElementsByTagName("Avatars")[i1]);
			
			int avatarsCount = avatars.GetNodesLength("Avatar");
			allAvatarData = new BelviriaAvatarData[avatarsCount];
			
			for(int i2 = 0; i2 < avatarsCount; i2++){
				BelviriaXMLNode avatarNode = new BelviriaXMLNode(avatars.SelectNodes("Avatar")[i2]);
				BelviriaAvatarData avatarData;
				avatarData = new BelviriaAvatarData();
				avatarData.id = avatarNode.GetAttributes("id");
				avatarData.name = avatarNode.GetAttributes("name");
				avatarData.position = avatarNode.GetAttributes("position");
				for (int i3 = 0, j3 = avatarNode.GetChildNodesLength(); i3 < j3; i3++){
					BelviriaXMLNode avatarChildNode = new BelviriaXMLNode(avatarNode.ChildNodes()[i3]);
					// Desc, PriceGold and PriceDiamond each read a value attribute; int.Parse
					// throws on non-numeric text, and a missing price child leaves that price at
					// its default.
					if (avatarChildNode.Name == "Desc") avatarData.desc = avatarChildNode.GetAttributes("value");
					else if (avatarChildNode.Name == "PriceGold") avatarData.priceGold = int.Parse(avatarChildNode.GetAttributes("value"));
					else if (avatarChildNode.Name == "PriceDiamond") avatarData.priceDiamond = int.Parse(avatarChildNode.GetAttributes("value"));
				}
				allAvatarData[i2] = avatarData;
			}
		}
	}
	
	public static BelviriaAvatarData GetAvatarData(string id){
		for(int a = 0, b = allAvatarData.Length; a < b; a++){
			BelviriaAvatarData avatar = allAvatarData[a];
			if(avatar.id != null && avatar.id == id) return avatar;
		}
		return new BelviriaAvatarData();
	}
	
	public static void InitMapData(TextAsset data){//Map Data Value
		
		BelviriaXML xmlObject = new BelviriaXML(data);
		for(int i1 = 0 , j1 = xmlObject.GetElementLength("Maps"); i1 < j1; i1++){
			
			BelviriaXMLNode maps = new BelviriaXMLNode(xmlObject.GetElementsByTagName("Maps")[i1]);
			
			int mapsCount = maps.GetNodesLength("Map");
			// Sized by Map children only, like the vehicle and avatar catalogs.
			allMapData = new BelviriaMapData[mapsCount];
			
			for(int i2 = 0; i2 < mapsCount; i2++){
				BelviriaXMLNode mapNode = new BelviriaXMLNode(maps.SelectNodes("Map")[i2]);
				BelviriaMapData mapData;
				mapData = new BelviriaMapData();
				mapData.id = mapNode.GetAttributes("id");
				mapData.name = mapNode.GetAttributes("name");
				for (int i3 = 0, j3 = mapNode.GetChildNodesLength(); i3 < j3; i3++){
					BelviriaXMLNode mapChildNode = new BelviriaXMLNode(mapNode.ChildNodes()[i3]);
					if (mapChildNode.Name == "Desc") mapData.desc = mapChildNode.GetAttributes("value");
				}
				allMapData[i2] = mapData;
			}
		}
	}
	
	/// <summary>
	/// Returns the first map whose id matches, or a new default instance when none does.
	/// </summary>
	public static BelviriaMapData GetMapData(string id){
		for(int a = 0, b = allMapData.Length; a < b; a++){
			BelviriaMapData map = allMapData[a];
			if(map.id != null && map.id == id) return map;
		}
		return new BelviriaMapData();
	}
	
	public static void InitItemData(TextAsset data){//Item Data Value
		
		BelviriaXML xmlObject = new BelviriaXML(data);
		for(int i1 = 0 , j1 = xmlObject.GetElementLength("Items"); i1 < j1; i1++){
			
			BelviriaXMLNode items = new BelviriaXMLNode(xmlObject.GetElementsByTagName("Items")[i1]);
			
			int itemsCount = items.GetNodesLength("Item");
			// Sized by Item children only and replaced for each Items element.
			allItemData = new BelviriaItemData[itemsCount];
			
			for(int i2 = 0; i2 < itemsCount; i2++){
				BelviriaXMLNode itemNode = new BelviriaXMLNode(items.SelectNodes("Item")[i2]);
				BelviriaItemData itemData;
				itemData = new BelviriaItemData();
				itemData.id = itemNode.GetAttributes("id");
				itemData.name = itemNode.GetAttributes("name");
				for (int i3 = 0, j3 = itemNode.GetChildNodesLength(); i3 < j3; i3++){
					BelviriaXMLNode itemChildNode = new BelviriaXMLNode(itemNode.ChildNodes()[i3]);
					if (itemChildNode.Name == "Desc") itemData.desc = itemChildNode.GetAttributes("value");
				}
				allItemData[i2] = itemData;
			}
		}
	}
	
	/// <summary>
	/// Returns the first item whose id matches, or a new default instance when none does.
	/// </summary>
	public static BelviriaItemData GetItemData(string id){
		for(int a = 0, b = allItemData.Length; a < b; a++){
			BelviriaItemData item = allItemData[a];
			if(item.id != null && item.id == id) return item;
		}
		return new BelviriaItemData();
	}
}
