/*
 * Drives one stat-upgrade row. initData lights one gauge per point already bought and shows the
 * next diamond cost. onPlusClick checks the point cap and the diamond balance, then spends the
 * diamonds, raises the stat and lights the next gauge. initData must run before onPlusClick,
 * because the cost formula reads the attribute row that initData loads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;

public class StatPoint : MonoBehaviour 
{
    public eCharStat _type;
    public Text _dia;
    public List<GameObject> _gaugeList = new List<GameObject>();

    AttributeData _data;
    eCharStat _stat;
    System.Action _onCallback;

    public void initData( System.Action onCallback )
    {
        // _gaugeList needs at least as many entries as the stored stat value.
        for ( int i = 0; i < GameData.getStat( _type ); i++ )
            _gaugeList[ i ].SetActive( true );

        _onCallback = onCallback;
        _data       = MonoSingleton<TableManager>.instance.getAttributeData( (int)_type );
        _dia.text   = string.Format( "{0}", getUpgradeCost().ToString() );
    }

    public void onPlusClick()
    {
        int point = GameData.getStat( _type );

        if ( !checkPoint( point ) )
            return;

        int cost = getUpgradeCost();

        if ( !checkDia( cost ) )
            return;

        // Index point is the next unlit gauge. For example, with 2 points gauge 2 turns on and the
        // stat becomes 3.
        _gaugeList[ point ].SetActive( true );
        point += 1;

        GameData.itemDia -= cost;
        GameData.setStat( _type, point );

        _dia.text = string.Format( "{0}", getUpgradeCost().ToString() );

        if ( _onCallback != null )
            _onCallback();
    }

    int getUpgradeCost()
    {
        int point = GameData.getStat( _type );
        // For example, an upgradeDia of 10 with 2 points bought costs 10 + 2 + 1 = 13, and the
        // cost rises by one per point.
        int pay   = _data.upgradeDia + point + 1;

        return pay;
    }

    bool checkPoint( int point )
    {
        // An upgrade is allowed only while points stay below maxStatPoint. At the cap, an error
        // sound plays and an OK popup shows.
        if ( MonoSingleton<Constants>.instance.maxStatPoint > point )
            return true;

        MonoSingleton<SoundManager>.instance.play_sfx( "sfx_error", false );

        Intent data = new Intent();

        data[ "TYPE" ]    = eComfirmType.OK;
        data[ "MESSAGE" ] = LanguageManager.Instance.GetTextValue( "text_message_limite_level" );

        MonoSingleton<PopupManager>.instance.ShowPopup( "ComfirmPopup", data );

        return false;
    }

    bool checkDia( int cost )
    {
        if ( cost <= GameData.itemDia )
            return true;

        MonoSingleton<SoundManager>.instance.play_sfx( "sfx_error", false );

        Intent data = new Intent();

        data[ "TYPE" ]    = eComfirmType.OK;
        data[ "MESSAGE" ] = LanguageManager.Instance.GetTextValue( "text_message_shortage_dia" );

        MonoSingleton<PopupManager>.instance.ShowPopup( "ComfirmPopup", data );

        return false;
    }
}
