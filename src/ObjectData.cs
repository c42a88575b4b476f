/*
 * Defines the row type for objects and a table that loads them from the "CharacterTable - object"
 * CSV into a dictionary keyed by Id. Each row has its numeric fields converted and two sprite
 * frames loaded from the Sprite base name. getItemData returns null for an unknown Id.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectData
{
    public int id;
    public eObjectType type;
    public string name;
    public int hp;
    public int mp;
    public int dropMoney;
    public int score;
    public float hpRate;
    public float mpRate;
    public float keyRate;
    public float diaRate;
    /// <summary>
    /// Frame 0 and frame 1 are filled from names ending in _0 and _1.
    /// </summary>
    public Sprite[] sprite = new Sprite[ 2 ];
}

public class ObjectTable
{
    Dictionary<int, ObjectData> itemData = new Dictionary<int, ObjectData>();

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
        List<Dictionary<string, object>> dataList = CSVReader.Read( "CharacterTable - object" );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            ObjectData data = new ObjectData();

            data.id      = System.Convert.ToInt32 ( dataList[ i ][ "Id" ] );
            // Type must name an eObjectType member. It is passed to ObjectImageLoad with each
            // sprite name, so it is parsed before them.
            data.type    = (eObjectType)System.Enum.Parse( typeof( eObjectType ), dataList[ i ][ "Type" ].ToString() );
            data.name    = dataList[ i ][ "Name" ].ToString();
            data.hp      = System.Convert.ToInt32 ( dataList[ i ][ "Hp" ] );
            data.mp      = System.Convert.ToInt32 ( dataList[ i ][ "Mp" ] );
            data.dropMoney = System.Convert.ToInt32 ( dataList[ i ][ "DropMoney" ] );
            data.score = System.Convert.ToInt32 ( dataList[ i ][ "Score" ] );
            data.hpRate  = System.Convert.ToSingle ( dataList[ i ][ "HpRate" ] );
            data.mpRate  = System.Convert.ToSingle ( dataList[ i ][ "MpRate" ] );
            data.keyRate = System.Convert.ToSingle ( dataList[ i ][ "KeyRate" ] );
            data.diaRate = System.Convert.ToSingle ( dataList[ i ][ "DiaRate" ] );

            // For a Sprite cell of "box", this loads "box_0" and then "box_1".
            string spriteName = string.Format( "{0}_0", dataList[ i ][ "Sprite" ].ToString() );
            data.sprite[ 0 ] = ResourceUtils.ObjectImageLoad( data.type, spriteName );

            spriteName = string.Format( "{0}_1", dataList[ i ][ "Sprite" ].ToString() );
            data.sprite[ 1 ] = ResourceUtils.ObjectImageLoad( data.type, spriteName );

            // A repeated Id throws, including on a second call to load().
            itemData.Add( data.id, data );
        }
    }

    public ObjectData getItemData( int Id )
    {
        if ( !itemData.ContainsKey( Id ) )
            return null;

        return itemData[ Id ];
    }
}
