/*
 * Loads skill rows from the "SkillTable - skill" CSV into SkillData keyed by Id. Two enum columns
 * are parsed, and the localisation keys NameId and DescId are kept as text. Lookups go by Id
 * through getData, or over the whole map through skillMap.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillTable 
{
    Dictionary<int, SkillData> itemData = new Dictionary<int, SkillData>();

    /// <summary>
    /// Returns the live dictionary, so changes made through it affect every later getData call.
    /// </summary>
    public Dictionary<int, SkillData> skillMap
    {
        get { return itemData; }
    }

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
        List<Dictionary<string, object>> dataList = CSVReader.Read( "SkillTable - skill" );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            SkillData data = new SkillData();

            data.id        = System.Convert.ToInt32 ( dataList[ i ][ "Id" ] );
            data.skillType = (eSkillType)System.Enum.Parse( typeof( eSkillType ), dataList[ i ][ "Type" ].ToString() );
            data.name      = dataList[ i ][ "Name" ].ToString();
            data.desc      = dataList[ i ][ "Desc" ].ToString();
            // Both Type and Fx must name members of their enums, or Enum.Parse throws.
            data.fxType    = (eFxType)System.Enum.Parse( typeof( eFxType ), dataList[ i ][ "Fx" ].ToString() );
            data.manaCost  = System.Convert.ToInt32 ( dataList[ i ][ "ManaCost" ] );
            data.coolTime  = System.Convert.ToInt32 ( dataList[ i ][ "CoolTime" ] );
            data.applyTime = System.Convert.ToInt32 ( dataList[ i ][ "ApplyTime" ] );
            data.value     = System.Convert.ToInt32 ( dataList[ i ][ "Value" ] );
            data.nameId    = dataList[ i ][ "NameId" ].ToString();
            data.descId    = dataList[ i ][ "DescId" ].ToString();

            // A repeated Id throws, including on a second call to load().
            itemData.Add( data.id, data );
        }
	}

    public SkillData getData( int Id )
    {
        if ( !itemData.ContainsKey( Id ) )
            return null;

        return itemData[ Id ];
    }
}
