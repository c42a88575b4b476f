/*
 * Defines a stage row and a table that loads stages from the "StageTable - stage" CSV, keyed by
 * Id. Each row carries spawn timings, a boss id, two ending flags and a list of monster ids parsed
 * from a dot-separated column. getData returns null for an unknown Id.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageData
{
    public int id;
    public string name;
    public float levelupTime;
    public float monsterTime;
    public float bossTime;
    public float angleTime;
    public float spiderTime;
    public float objectTime;
    public float goldBoxTime;
    public int boss;
    public bool ending;
    public bool finalEnding;
    /// <summary>
    /// Starts empty and is filled in load() from the Monster column.
    /// </summary>
    public List<int> monsterList = new List<int>();
}

public class StageTable
{
    Dictionary<int, StageData> itemData = new Dictionary<int, StageData>();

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
        List<Dictionary<string, object>> dataList = CSVReader.Read( "StageTable - stage" );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            StageData data = new StageData();

            data.id           = System.Convert.ToInt32 ( dataList[ i ][ "Id" ] );
            data.name         = dataList[ i ][ "Name" ].ToString();
            data.levelupTime  = System.Convert.ToSingle( dataList[ i ][ "LevelupTime" ] );
            data.monsterTime  = System.Convert.ToSingle( dataList[ i ][ "MonsterTime" ] );
            data.bossTime     = System.Convert.ToSingle( dataList[ i ][ "BossTime" ] );
            data.angleTime    = System.Convert.ToSingle( dataList[ i ][ "AngleTime" ] );
            data.spiderTime   = System.Convert.ToSingle( dataList[ i ][ "SpiderTime" ] );
            data.objectTime   = System.Convert.ToSingle( dataList[ i ][ "ObjectTime" ] );
            data.goldBoxTime  = System.Convert.ToSingle( dataList[ i ][ "GoldBoxTime" ] );
            data.boss         = System.Convert.ToInt32 ( dataList[ i ][ "Boss" ] );
            // If these cells arrive as text, they must read "true" or "false" in any case for
            // Convert.ToBoolean.
            data.ending       = System.Convert.ToBoolean ( dataList[ i ][ "Ending" ] );
            data.finalEnding  = System.Convert.ToBoolean ( dataList[ i ][ "FinalEnding" ] );

            string monsterList = dataList[ i ][ "Monster" ].ToString();
            // Dots separate the ids, so "101.102.105" gives 101, 102 and 105 in that order. An
            // empty piece, from a blank cell or a trailing dot, makes ToInt32 throw.
            string[] list      = monsterList.Split( '.' );

            for ( int j = 0; j < list.Length; j++ )
                data.monsterList.Add( System.Convert.ToInt32( list[ j ] ) );

            // A repeated Id throws, including on a second call to load().
            itemData.Add( data.id, data );
        }
    }

    public StageData getData( int Id )
    {
        if ( !itemData.ContainsKey( Id ) )
            return null;

        return itemData[ Id ];
    }
}
