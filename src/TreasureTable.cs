/*
 * Loads treasure rows from the "ItemTable - Treasure" CSV into TreasureData keyed by Id. The rows
 * are exposed both as the whole dictionary and by Id. The Sprite column is kept as a name only and
 * is not loaded into an image.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureTable
{
    Dictionary<int, TreasureData> _itemData = new Dictionary<int, TreasureData>();

    /// <summary>
    /// Returns the live dictionary, so edits made by callers change what getData finds.
    /// </summary>
    public Dictionary<int, TreasureData> itemData
    {
        get { return _itemData; }
    }

    public int count
    {
        get
        {
            if ( _itemData == null )
                return 0;

            return _itemData.Count;
        }
    }

    public void load()
    {
        List<Dictionary<string, object>> dataList = CSVReader.Read( "ItemTable - Treasure" );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            TreasureData data = new TreasureData();

            data.id       = System.Convert.ToInt32( dataList[ i ][ "Id" ] );
            data.sprite   = dataList[ i ][ "Sprite" ].ToString();
            // Type must name an eTreasureType member, or Enum.Parse throws.
            data.type     = (eTreasureType)System.Enum.Parse( typeof( eTreasureType ), dataList[ i ][ "Type" ].ToString() );
            data.name     = dataList[ i ][ "Name" ].ToString();
            data.desc     = dataList[ i ][ "Desc" ].ToString();
            data.rate     = System.Convert.ToInt32( dataList[ i ][ "Rate" ] );
            data.value    = System.Convert.ToInt32( dataList[ i ][ "Value" ] );
            data.nameId   = dataList[ i ][ "NameID" ].ToString();
            data.descId   = dataList[ i ][ "DescID" ].ToString();

            // A repeated Id throws, including on a second call to load().
            _itemData.Add( data.id, data );
        }
    }

    public TreasureData getData( int Id )
    {
        if ( !itemData.ContainsKey( Id ) )
            return null;

        return itemData[ Id ];
    }
}
