/*
 * Game-over popup that routes its button clicks to the sound, popup, scene-loading and ad
 * singletons. Two flags, reset in onCreate, drive the bonus flow. The first bonus click shows an
 * interstitial, the second shows a rewarded Unity ad, and later clicks only show a limit message.
 * A completed ad grants diamonds and broadcasts hud_update.
 */
using UnityEngine;
using System.Collections;using SmartLocalization;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;
public class GameOverPopup : BasePopup
{
    bool bonusFailed;

    bool interstitial;

    private static Action se;

    /// <summary>
    /// Resets both bonus flags whenever the popup is created, so each game over restarts the ad
    /// sequence.
    /// </summary>
    public override void onCreate(Intent it)
    {
        bonusFailed = false;

        interstitial = false;
      
      
    }

    public override void onClose()
    {
      
    }

    public void onShopClick()
    {
        SoundManager.instance.play_sfx("sfx_button_click");
        PopupManager.instance.ShowPopup("GameShopPopup");
    }

    public void onRestartClick()
    {
        PopupManager.instance.ClosePopup();

        SoundManager.instance.play_sfx("sfx_button_click");

        GameData.totalItemHp = GameData.itemHp;
        GameData.totalItemMp = GameData.itemMp;
        GameData.totalItemKey = GameData.itemKey;

        FadeManager.instance.LoadLevel("InGame", 1.0f);
    }

    public void onBonusClick()
    {
        SoundManager.instance.play_sfx("sfx_button_click");

        if (bonusFailed)
        {
            onFailedBonus();
            return;
        }

        if (!interstitial)
        {
            GoogleADS.instance.ShowInterstitialAds(delegate {
                onCompleteBonus();
                
            });
            // Set right after the request rather than in the callback, so the next click goes to
            // the Unity ad even if the interstitial never finishes.
            interstitial = true;
        }
        else
        {
            UnityAds.instance.OnShowAds(delegate (ShowResult result)
            {
                // Only a Finished result grants the reward, while bonusFailed is set regardless
                // below.
                if (result != ShowResult.Finished)
                {
                    return;
                }

                onCompleteBonus();
            });
            bonusFailed = true;
        }
    }

    void onFailedBonus()
    {
        Intent data = new Intent();
        data["TYPE"] = eComfirmType.OK;
        data["MESSAGE"] = LanguageManager.Instance.GetTextValue("text_message_limite_bonus");
        PopupManager.instance.ShowPopup("ComfirmPopup", data);
    }

    void onCompleteBonus()
    {
        Intent data = new Intent();
        data["TYPE"] = eComfirmType.OK;
        data["MESSAGE"] = LanguageManager.Instance.GetTextValue("text_message_reward_dia");
        PopupManager.instance.ShowPopup("ComfirmPopup", data);

        // Each completed ad adds 3 diamonds, so 10 becomes 13.
        GameData.itemDia += 3;

        ListenerSystem.instance.sendToListener(new Message("hud_update", null));
    }


    public void onGameEndClick()
    {
        SoundManager.instance.play_sfx("sfx_button_click");
        PopupManager.instance.ClosePopup();

        FadeManager.instance.LoadLevel("Menu", 1.0f);

        // The empty callback means nothing waits on this ad while the menu loads.
        GoogleADS.instance.ShowInterstitialAds(()=> { });
    }
}
