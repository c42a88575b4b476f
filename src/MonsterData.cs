/*
 * Defines the monster row type and a table that fills it from the "CharacterTable - monster" CSV,
 * keyed by Id. Each row's numbers are converted column by column, and two sprite frames are loaded
 * per monster from a base name in the Sprite column. getItemData returns null for an unknown Id,
 * and load() must run before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class stMonsterData
{
    public int id;
    public eMonsterType type;
    public int str;
    public int def;
    public int hp;
    public int mp;
    public int money;
    public int score;
    /// <summary>
    /// This field is filled from the Knockback column, not from a column named for chance.
    /// </summary>
    public bool chance;
    public int change;
    public int treasure;
    public float hpRate;
    public float mpRate;
    public float keyRate;
    public float diaRate;
    /// <summary>
    /// Holds two frames, filled in load() from names with the suffixes _0 and _1.
    /// </summary>
    public Sprite[] sprite = new Sprite[ 2 ];
}

public class MonsterTable
{
    Dictionary<int, stMonsterData> itemData = new Dictionary<int, stMonsterData>();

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
        List<Dictionary<string, object>> dataList = CSVReader.Read( "CharacterTable - monster" );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            stMonsterData data = new stMonsterData();

            data.id      = System.Convert.ToInt32 ( dataList[ i ][ "Id" ] );
            data.type    = (eMonsterType)System.Enum.Parse( typeof( eMonsterType ), dataList[ i ][ "Type" ].ToString() );
            data.str     = System.Convert.ToInt32 ( dataList[ i ][ "Str" ] );
            data.def     = System.Convert.ToInt32 ( dataList[ i ][ "Def" ] );
            data.hp      = System.Convert.ToInt32 ( dataList[ i ][ "Hp" ] );
            data.mp      = System.Convert.ToInt32 ( dataList[ i ][ "Mp" ] );
            // If the cell arrives as text, Convert.ToBoolean accepts only "true" or "false" in any
            // case, and other text throws.
            data.chance  = System.Convert.ToBoolean ( dataList[ i ][ "Knockback" ] );
            data.change  = System.Convert.ToInt32 ( dataList[ i ][ "Change" ] );
            data.treasure= System.Convert.ToInt32 ( dataList[ i ][ "Treasure" ] );
            data.money   = System.Convert.ToInt32 ( dataList[ i ][ "Money" ] );
            data.score   = System.Convert.ToInt32 ( dataList[ i ][ "Score" ] );
            data.hpRate  = System.Convert.ToSingle ( dataList[ i ][ "HpRate" ] );
            data.mpRate  = System.Convert.ToSingle ( dataList[ i ][ "MpRate" ] );
            data.keyRate = System.Convert.ToSingle ( dataList[ i ][ "KeyRate" ] );
            data.diaRate = System.Convert.ToSingle ( dataList[ i ][ "DiaRate" ] );

            // For example, a Sprite cell of "slime" gives "slime_0" here and "slime_1" below, and
            // each is loaded with the monster's type.
            string spriteName = string.Format( "{0}_0", dataList[ i ][ "Sprite" ].ToString() );
            data.sprite[ 0 ] = ResourceUtils.MonsterImageLoad( data.type, spriteName );

            spriteName = string.Format( "{0}_1", dataList[ i ][ "Sprite" ].ToString() );
            data.sprite[ 1 ] = ResourceUtils.MonsterImageLoad( data.type, spriteName );

            // A repeated Id throws, including on a second call to load().
            itemData.Add( data.id, data );
        }
    }

    public stMonsterData getItemData( int Id )
    {
        if ( !itemData.ContainsKey( Id ) )
            return null;

        return itemData[ Id ];
    }
}
