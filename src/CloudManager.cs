/*
 * Saves and restores the player's progress through the Google Play Games saved-game slot
 * "HeroComeBack_Save", with a blocking popup shown while the request runs. onCloudSave and
 * onCloudLoad each check sign-in, show "GameStopPopup", and open the slot with the
 * longest-playtime conflict rule. Their callbacks then commit or read bytes and finish in
 * OnSavedGameWritten or OnSavedGameDataRead, which close that popup and show a localized OK popup.
 * Progress travels as one slash-separated text: gameDataSave builds it from the static GameData
 * fields, and gameDataRead parses it back by position, so the two methods must keep the same field
 * order.
 */
using UnityEngine;
using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
using SmartLocalization;

public class CloudManager : MonoSingleton<CloudManager>
{
    private void Awake()
    {
        Init();
    }

    public override void Init()
    {
    }

    /// <summary>
    /// Looks up localized text for a key through SmartLocalization's LanguageManager; every popup
    /// message in this class goes through it.
    /// </summary>
    private string getLanguageText(string id)
    {
        return LanguageManager.Instance.GetTextValue(id);
    }

    /*
     * function: 게임 저장 
     */
    public void onCloudSave()
    {
        // Without a signed-in player the call does nothing: no popup opens and no callback runs.
        if (!Social.localUser.authenticated)
            return;

        Intent intent = new Intent();
        intent["MESSAGE"] = getLanguageText("text_message_cloud_save");

        // This popup stays open until OnSavedGameWritten closes it, on both the success and
        // failure paths.
        MonoSingleton<PopupManager>.instance.ShowPopup("GameStopPopup", intent);

        ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;       
        // onCloudLoad opens the same slot name with the same conflict rule, so a save and a later
        // load reach the same data.
        savedGame.OpenWithAutomaticConflictResolution("HeroComeBack_Save",
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime,
            onSaveGame);
    }

    /// <summary>
    /// Callback for the slot open. On success it turns GameData into text and passes the bytes to
    /// saveGame.
    /// </summary>
    void onSaveGame(SavedGameRequestStatus status, ISavedGameMetadata metadata)
    {
        // A slot that fails to open ends the save as failed, closing the blocking popup.
        if (status != SavedGameRequestStatus.Success)
        {
            OnSavedGameWritten(status, metadata);
            return;
        }
        
        string str = gameDataSave();
        // gameDataRead decodes with Encoding.Default as well; both ends must use the same encoding
        // for the text to come back unchanged.
        byte[] data = System.Text.Encoding.Default.GetBytes(str);

        // The played time written here is the current date and time, so a later save is always
        // longer. UseLongestPlaytime compares this value on the next open and keeps the newest.
        saveGame(metadata, data, new TimeSpan(DateTime.Now.Ticks));
    }

    /// <summary>
    /// Builds a metadata update with the played time and a description stamped with the local time,
    /// then commits it together with the data; the platform reports the result to
    /// OnSavedGameWritten.
    /// </summary>
    void saveGame(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
        builder = builder
            .WithUpdatedPlayedTime(totalPlaytime)
            .WithUpdatedDescription("Saved game at " + DateTime.Now);
        SavedGameMetadataUpdate updatedMetadata = builder.Build();
        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
    }

    /// <summary>
    /// Every save attempt finishes here, whether the open or the commit failed, so this is where
    /// the popup from onCloudSave is closed.
    /// </summary>
    void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        MonoSingleton<PopupManager>.instance.ClosePopup();

        string message = string.Empty;

        if (status == SavedGameRequestStatus.Success)
        {
            message = getLanguageText("text_message_cloud_save_success");
        }
        else
        {
            message = getLanguageText("text_message_cloud_save_failed");
        }

        Intent intent = new Intent();
        intent["TYPE"] = eComfirmType.OK;
        intent["MESSAGE"] = message;

        MonoSingleton<PopupManager>.instance.ShowPopup("ComfirmPopup", intent);
    }


    /*
     * function : 게임 데이터 불러오기
     */
    public void onCloudLoad()
    {
        // Same sign-in guard as the save path: without a signed-in player nothing is shown or
        // requested.
        if (!Social.localUser.authenticated)
            return;

        Intent intent = new Intent();
        intent["MESSAGE"] = getLanguageText("text_message_cloud_load");

        MonoSingleton<PopupManager>.instance.ShowPopup("GameStopPopup", intent);

        ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;
        savedGame.OpenWithAutomaticConflictResolution("HeroComeBack_Save",
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime,
            onLoadGame);
    }

    /// <summary>
    /// On success it reads the slot's bytes. The failure branch passes null data, which
    /// OnSavedGameDataRead never parses because it parses only on success.
    /// </summary>
    void onLoadGame(SavedGameRequestStatus status, ISavedGameMetadata metadata)
    {
        // A slot that fails to open ends the load as failed, closing the blocking popup.
        if (status != SavedGameRequestStatus.Success)
        {
            OnSavedGameDataRead(status, null);
            return;
        }

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ReadBinaryData(metadata, OnSavedGameDataRead);
    }

    void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        // The result popup is shown before the loaded values are applied; gameDataRead then
        // overwrites the GameData fields in place.
        MonoSingleton<PopupManager>.instance.ClosePopup();

        string message = string.Empty;

        if (status == SavedGameRequestStatus.Success)
        {
            message = getLanguageText("text_message_cloud_load_success");
        }
        else
        {
            message = getLanguageText("text_message_cloud_load_failed");
        }

        Intent intent = new Intent();
        intent["TYPE"] = eComfirmType.OK;
        intent["MESSAGE"] = message;

        MonoSingleton<PopupManager>.instance.ShowPopup("ComfirmPopup", intent);

        // Malformed data makes Convert throw a FormatException, and fewer than 54 pieces make the
        // indexing throw; either can happen after some fields have already been overwritten.
        if (status == SavedGameRequestStatus.Success)
            gameDataRead(data);
    }


    /// <summary>
    /// Writes 54 fixed fields, each followed by '/', at indices 0 to 53 in the order gameDataRead
    /// expects, then the treasure ids. Example: with a treasure table of 3 entries where only id 2
    /// returns -1, the tail is "1/3". If id 3 returned -1 instead, the tail would be "1/", ending
    /// in an empty piece that gameDataRead skips.
    /// </summary>
    private string gameDataSave()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat(string.Format("{0}/", GameData.removeAds));
        sb.AppendFormat(string.Format("{0}/", GameData.selectCharacter));
        sb.AppendFormat(string.Format("{0}/", GameData.goldBoxOpen));
        sb.AppendFormat(string.Format("{0}/", GameData.objectOpen));
        sb.AppendFormat(string.Format("{0}/", GameData.skillUse));
        sb.AppendFormat(string.Format("{0}/", GameData.bossDead));
        sb.AppendFormat(string.Format("{0}/", GameData.monsterDead));
        sb.AppendFormat(string.Format("{0}/", GameData.playerDead));
        sb.AppendFormat(string.Format("{0}/", GameData.curGameScore));
        sb.AppendFormat(string.Format("{0}/", GameData.endingGame));
        sb.AppendFormat(string.Format("{0}/", GameData.continueGame));
        sb.AppendFormat(string.Format("{0}/", GameData.stageLevel));
        sb.AppendFormat(string.Format("{0}/", GameData.monsterLevel));

        sb.AppendFormat(string.Format("{0}/", GameData.totalMoney));  
        sb.AppendFormat(string.Format("{0}/", GameData.totalItemHp));  
        sb.AppendFormat(string.Format("{0}/", GameData.totalItemMp));
		sb.AppendFormat(string.Format("{0}/", GameData.totalItemKey));
        sb.AppendFormat(string.Format("{0}/", GameData.totalItemDia));

        sb.AppendFormat(string.Format("{0}/", GameData.money));
        sb.AppendFormat(string.Format("{0}/", GameData.itemHp));
        sb.AppendFormat(string.Format("{0}/", GameData.itemMp));
		sb.AppendFormat(string.Format("{0}/", GameData.itemKey));
        sb.AppendFormat(string.Format("{0}/", GameData.itemDia));

        sb.AppendFormat(string.Format("{0}/", GameData.upgradeHelmet));
        sb.AppendFormat(string.Format("{0}/", GameData.upgradeArmor));
        sb.AppendFormat(string.Format("{0}/", GameData.upgradeNecklace));
        sb.AppendFormat(string.Format("{0}/", GameData.upgradeShield));
        sb.AppendFormat(string.Format("{0}/", GameData.upgradeSword));
        sb.AppendFormat(string.Format("{0}/", GameData.upgradePants));
        sb.AppendFormat(string.Format("{0}/", GameData.upgradeShoes));

        sb.AppendFormat(string.Format("{0}/", GameData.pointStr));
        sb.AppendFormat(string.Format("{0}/", GameData.pointDex));
        sb.AppendFormat(string.Format("{0}/", GameData.pointInt));
        sb.AppendFormat(string.Format("{0}/", GameData.pointHp));
        sb.AppendFormat(string.Format("{0}/", GameData.pointMp));
        sb.AppendFormat(string.Format("{0}/", GameData.pointDef));

        sb.AppendFormat(string.Format("{0}/", GameData.optionBgm));
        sb.AppendFormat(string.Format("{0}/", GameData.optionSfx));
        sb.AppendFormat(string.Format("{0}/", GameData.optionVibrate));
        sb.AppendFormat(string.Format("{0}/", GameData.optionWeather));
        sb.AppendFormat(string.Format("{0}/", GameData.optionShake));

        sb.AppendFormat(string.Format("{0}/", GameData.equipSkill01));
        sb.AppendFormat(string.Format("{0}/", GameData.equipSkill02));

        sb.AppendFormat(string.Format("{0}/", GameData.equipTreasure01));
        sb.AppendFormat(string.Format("{0}/", GameData.equipTreasure02));
        sb.AppendFormat(string.Format("{0}/", GameData.equipTreasure03));

        sb.AppendFormat(string.Format("{0}/", GameData.getTutorial(eTutorialID.GoldBox)));
        sb.AppendFormat(string.Format("{0}/", GameData.getTutorial(eTutorialID.Object)));
        sb.AppendFormat(string.Format("{0}/", GameData.getTutorial(eTutorialID.Guide)));
        sb.AppendFormat(string.Format("{0}/", GameData.getTutorial(eTutorialID.HpSpider)));
        sb.AppendFormat(string.Format("{0}/", GameData.getTutorial(eTutorialID.MpSpider)));
        sb.AppendFormat(string.Format("{0}/", GameData.finalStory));
        sb.AppendFormat(string.Format("{0}/", GameData.finalEndingGame));
        
        sb.AppendFormat(string.Format("{0}/", GameData.infiniteStage));

        int size = MonoSingleton<TableManager>.instance.treasureTable.count;

        // Treasure ids run from 1 to the treasure table's count. Ids whose getTreasureItem value
        // is -1 are left out, and no '/' follows the last id.
        for (int i = 1; i <= size; i++)
        {
            if (GameData.getTreasureItem(i) == -1)
                continue;
            
            sb.AppendFormat(string.Format("{0}", i));
            if (i < size)
                sb.Append("/");
        }
        return sb.ToString();
    }


    /// <summary>
    /// Parses by position: piece i of the split must be the field written i-th by gameDataSave.
    /// Pieces 13 and 18 go through ToInt64, piece 1 stays a string, and the remaining numeric
    /// pieces go through ToInt32.
    /// </summary>
    private void gameDataRead(byte[] data)
    {
        string str = System.Text.Encoding.Default.GetString(data);
        string[] strs = str.Split('/');

        GameData.removeAds = System.Convert.ToInt32(strs[0]);
        GameData.selectCharacter = strs[1];

        GameData.goldBoxOpen = Convert.ToInt32(strs[2]);
        GameData.objectOpen = Convert.ToInt32(strs[3]);
        GameData.skillUse = Convert.ToInt32(strs[4]);

        GameData.bossDead = Convert.ToInt32(strs[5]);
        GameData.monsterDead = Convert.ToInt32(strs[6]);
        GameData.playerDead = Convert.ToInt32(strs[7]);

        GameData.curGameScore = Convert.ToInt32(strs[8]);
        GameData.endingGame = Convert.ToInt32(strs[9]);
        GameData.continueGame = Convert.ToInt32(strs[10]);

        GameData.stageLevel = Convert.ToInt32(strs[11]);
        GameData.monsterLevel = Convert.ToInt32(strs[12]);

        /*flag게임 전체 획득*/
        GameData.totalMoney = Convert.ToInt64(strs[13]);
        GameData.totalItemHp = Convert.ToInt32(strs[14]);
        GameData.totalItemMp = Convert.ToInt32(strs[15]);
        GameData.totalItemKey = Convert.ToInt32(strs[16]);
        GameData.totalItemDia = Convert.ToInt32(strs[17]);

        /*현재 획득하고 있는 자원*/
        GameData.money = Convert.ToInt64(strs[18]);
        GameData.itemHp = Convert.ToInt32(strs[19]);
        GameData.itemMp = Convert.ToInt32(strs[20]);
		GameData.itemKey = Convert.ToInt32(strs[21]);
        GameData.itemDia = Convert.ToInt32(strs[22]);
        
        /* 구매 장비 */
        GameData.upgradeHelmet = Convert.ToInt32(strs[23]);
        GameData.upgradeArmor = Convert.ToInt32(strs[24]);
        GameData.upgradeNecklace = Convert.ToInt32(strs[25]);
        GameData.upgradeShield = Convert.ToInt32(strs[26]);
        GameData.upgradeSword = Convert.ToInt32(strs[27]);
        GameData.upgradePants = Convert.ToInt32(strs[28]);
        GameData.upgradeShoes = Convert.ToInt32(strs[29]);

        /* 스탯포인트 */
        GameData.pointStr = Convert.ToInt32(strs[30]);
        GameData.pointDex = Convert.ToInt32(strs[31]);
        GameData.pointInt = Convert.ToInt32(strs[32]);
        GameData.pointHp = Convert.ToInt32(strs[33]);
        GameData.pointMp = Convert.ToInt32(strs[34]);
        GameData.pointDef = Convert.ToInt32(strs[35]);

        /* 옵션 */
        GameData.optionBgm = Convert.ToInt32(strs[36]);
        GameData.optionSfx = Convert.ToInt32(strs[37]);
        GameData.optionVibrate = Convert.ToInt32(strs[38]);
        GameData.optionWeather = Convert.ToInt32(strs[39]);
        GameData.optionShake = Convert.ToInt32(strs[40]);

        GameData.equipSkill01 = Convert.ToInt32(strs[41]);
        GameData.equipSkill02 = Convert.ToInt32(strs[42]);

        GameData.equipTreasure01 = Convert.ToInt32(strs[43]);
        GameData.equipTreasure02 = Convert.ToInt32(strs[44]);
        GameData.equipTreasure03 = Convert.ToInt32(strs[45]);

        GameData.setTutorial(eTutorialID.GoldBox, Convert.ToInt32(strs[46]));
        GameData.setTutorial(eTutorialID.Object, Convert.ToInt32(strs[47]));
        GameData.setTutorial(eTutorialID.Guide, Convert.ToInt32(strs[48]));
        GameData.setTutorial(eTutorialID.HpSpider, Convert.ToInt32(strs[49]));
        GameData.setTutorial(eTutorialID.MpSpider, Convert.ToInt32(strs[50]));
        GameData.finalStory = Convert.ToInt32(strs[51]);
        GameData.finalEndingGame = Convert.ToInt32(strs[52]);
        GameData.infiniteStage = Convert.ToInt32(strs[53]);

        if (strs.Length > 53)
        {
            // Each piece after index 53 is a treasure id passed to setTreasureItem, and empty
            // pieces such as the one after a trailing '/' are skipped. The loop only adds
            // treasures and never clears ones already set.
            for (int i = 54; i < strs.Length; i++)
            {
                if (string.IsNullOrEmpty(strs[i]))
                    continue;

                int id = Convert.ToInt32(strs[i]);
                GameData.setTreasureItem(id);
            }
        }
    }
}
