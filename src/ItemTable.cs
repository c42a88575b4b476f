/*
 * Holds seven item dictionaries, one per equipment kind, each keyed by Id and filled from its own
 * CSV sheet. load() fills all seven through LoadTable. getData and getCount go through GetTable,
 * which maps an eItemType to the matching dictionary. Ids only need to be unique within one kind,
 * since each kind has its own dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTable 
{
    Dictionary<int, ItemData> itemArmors = new Dictionary<int, ItemData>();
    Dictionary<int, ItemData> itemHelmets = new Dictionary<int, ItemData>();
    Dictionary<int, ItemData> itemNecklaces = new Dictionary<int, ItemData>();
    Dictionary<int, ItemData> itemPants = new Dictionary<int, ItemData>();
    Dictionary<int, ItemData> itemShields = new Dictionary<int, ItemData>();
    Dictionary<int, ItemData> itemShoess = new Dictionary<int, ItemData>();
    Dictionary<int, ItemData> itemSwords = new Dictionary<int, ItemData>();

    public void load()
	{
        // The sheets load in this fixed order, and an exception in one sheet stops the remaining
        // sheets from loading.
        LoadTable( "ItemTable - Armor", ref itemArmors );
        LoadTable( "ItemTable - Helmet", ref itemHelmets );
        LoadTable( "ItemTable - Necklace", ref itemNecklaces );
        LoadTable( "ItemTable - Pants", ref itemPants );
        LoadTable( "ItemTable - Shield", ref itemShields );
        LoadTable( "ItemTable - Shoes", ref itemShoess );
        LoadTable( "ItemTable - Sword", ref itemSwords );
	}

    /// <summary>
    /// Converts every row of the named sheet into ItemData and adds it to the given dictionary. A
    /// repeated Id within the sheet throws.
    /// </summary>
    void LoadTable( string tableName, ref Dictionary<int, ItemData> table )
    {
        List<Dictionary<string, object>> dataList = CSVReader.Read( tableName );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            ItemData data = new ItemData();

            data.id      = System.Convert.ToInt32 ( dataList[ i ][ "Id" ] );
            // The Type text must name an eItemType member or Enum.Parse throws.
            data.type    = (eItemType)System.Enum.Parse( typeof( eItemType ), dataList[ i ][ "Type" ].ToString() );
            // The sprite is resolved at load time from the parsed type and the Sprite name, so
            // Type must be parsed first.
            data.sprite  = ResourceUtils.ItemImageLoad( data.type, dataList[ i ][ "Sprite" ].ToString() );
            data.name    = dataList[ i ][ "Name" ].ToString();
            data.cost    = System.Convert.ToInt32 ( dataList[ i ][ "Cost" ] );
            data.maxStr  = System.Convert.ToInt32 ( dataList[ i ][ "MaxStr" ] );
            data.minStr  = System.Convert.ToInt32 ( dataList[ i ][ "MinStr" ] );
            data.maxInt  = System.Convert.ToInt32 ( dataList[ i ][ "MaxInt" ] );
            data.minInt  = System.Convert.ToInt32 ( dataList[ i ][ "MinInt" ] );
            data.def     = System.Convert.ToInt32 ( dataList[ i ][ "Def" ] );
            data.chance  = System.Convert.ToInt32 ( dataList[ i ][ "Chance" ] );

            table.Add( data.id, data );
        }
    }

    /// <summary>
    /// Returns null when the dictionary for that kind has no entry for id.
    /// </summary>
    public ItemData getData( eItemType type, int id )
    {
        Dictionary< int, ItemData > item = GetTable( type );

        if ( !item.ContainsKey( id ) )
            return null;

        return item[ id ];
    }

    /// <summary>
    /// Only these seven members map to a dictionary, and any other value returns null.
    /// </summary>
    Dictionary< int, ItemData > GetTable( eItemType type )
    {
        switch ( type )
        {
            case eItemType.Armor:    return itemArmors;
            case eItemType.Helmet:   return itemHelmets;
            case eItemType.Necklace: return itemNecklaces;
            case eItemType.Pants:    return itemPants;
            case eItemType.Shield:   return itemShields;
            case eItemType.Shoes:    return itemShoess;
            case eItemType.Sword:    return itemSwords;
        }

        return null;
    }

    public int getCount( eItemType type )
    {
        return GetTable( type ).Count;
    }
}
