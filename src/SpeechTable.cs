/*
 * Loads speech lines from the "SpeechTable - kor" CSV and joins two text columns into one string
 * per Id. getData returns that string's row, or null for an unknown Id.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeechTable 
{
    Dictionary<int, SpeechData> itemData = new Dictionary<int, SpeechData>();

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
        List<Dictionary<string, object>> dataList = CSVReader.Read( "SpeechTable - kor" );

        for ( int i = 0; i < dataList.Count; i++ )
        {
            SpeechData data = new SpeechData();

            data.id       = System.Convert.ToInt32( dataList[ i ][ "Id" ] );
            data.speechID = dataList[ i ][ "SpeechID" ].ToString();

            string text1  = dataList[ i ][ "Text1" ].ToString();
            string text2  = dataList[ i ][ "Text2" ].ToString();

            // The two halves are joined by a line break, so "Hi" and "there" become "Hi\nthere".
            // An empty Text2 leaves a trailing line break.
            data.speech   = string.Format( "{0}\n{1}", text1, text2 );

            itemData.Add( data.id, data );
        }
	}

    public SpeechData getData( int Id )
    {
        if ( !itemData.ContainsKey( Id ) )
            return null;

        return itemData[ Id ];
    }
}
