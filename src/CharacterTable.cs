/*
 * Loads player character rows from the "CharacterTable - player" CSV into CharacterData objects
 * keyed by Id, converting each stat column to an int. It answers lookups by Id. load() must run
 * before any lookup, and getData returns null for an unknown Id.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterTable 
{
    Dictionary<int, CharacterData> itemData = new Dictionary<int, CharacterData>();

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
        List<Dictionary<string, object>> dataList = CSVReader.Read( "CharacterTable - player" );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            CharacterData data = new CharacterData();

            data.id        = System.Convert.ToInt32 ( dataList[ i ][ "Id" ] );
            // The class comes from the Job column, whose text must name an eCharType member or
            // Enum.Parse throws.
            data.type      = (eCharType)System.Enum.Parse( typeof( eCharType ), dataList[ i ][ "Job" ].ToString() );
            data.name      = dataList[ i ][ "Name" ].ToString();
            data.level     = System.Convert.ToInt32 ( dataList[ i ][ "Level" ] );
            data.str       = System.Convert.ToInt32 ( dataList[ i ][ "Str" ] );
            data.dex       = System.Convert.ToInt32 ( dataList[ i ][ "Dex" ] );
            // The Int column is stored in the field inte.
            data.inte      = System.Convert.ToInt32 ( dataList[ i ][ "Int" ] );
            data.def       = System.Convert.ToInt32 ( dataList[ i ][ "Def" ] );
            data.mp        = System.Convert.ToInt32 ( dataList[ i ][ "Mp" ] );
            data.hp        = System.Convert.ToInt32 ( dataList[ i ][ "Hp" ] );
            data.skill01   = System.Convert.ToInt32 ( dataList[ i ][ "Skill01" ] );
            data.skill02   = System.Convert.ToInt32 ( dataList[ i ][ "Skill02" ] );

            // A repeated Id throws here, including when load() is called a second time.
            itemData.Add( data.id, data );
        }
	}

    public CharacterData getData( int Id )
    {
        if ( !itemData.ContainsKey( Id ) )
            return null;

        return itemData[ Id ];
    }
}
