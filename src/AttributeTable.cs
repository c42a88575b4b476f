/*
 * Loads the stat-upgrade rows from the "AttributeTable - stat" CSV into a dictionary keyed by Id
 * and serves lookups by that Id. load() must run before getData or count return anything useful,
 * and getData returns null for an unknown Id.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttributeTable 
{
    Dictionary<int, AttributeData> itemData = new Dictionary<int, AttributeData>();

    public int count
    {
        get
        {
            if ( itemData == null )
                return 0;

            return itemData.Count;
        }
    }

    public void load()
	{
        List<Dictionary<string, object>> dataList = CSVReader.Read( "AttributeTable - stat" );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            AttributeData data = new AttributeData();

            data.id          = System.Convert.ToInt32 ( dataList[ i ][ "Id" ] );
            // The Type text must name an eCharStat member exactly, or Enum.Parse throws.
            data.type        = (eCharStat)System.Enum.Parse( typeof( eCharStat ), dataList[ i ][ "Type" ].ToString() );
            data.name        = dataList[ i ][ "Name" ].ToString();
            data.desc        = dataList[ i ][ "Desc" ].ToString();
            data.upgradeDia  = System.Convert.ToInt32 ( dataList[ i ][ "UpgradeDia" ] );
            data.maxPoint    = System.Convert.ToInt32 ( dataList[ i ][ "MaxPoint" ] );

            // Dictionary.Add throws on a repeated Id, whether it is repeated within the sheet or
            // load() is called a second time.
            itemData.Add( data.id, data );
        }
	}

    public AttributeData getData( int Id )
    {
        if ( !itemData.ContainsKey( Id ) )
            return null;

        return itemData[ Id ];
    }
}
