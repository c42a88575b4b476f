/*
 * In-game HUD: on start it applies the equipped treasures, builds the character, fills the skill,
 * treasure and health displays from the player controller, and registers for the hud_* messages
 * that keep them current. Button handlers use potions, fire skills, attack as the Wizard and pause
 * the game. Each handler first refuses input during a scene fade or after the character has died.
 * HUD values are read from the shared GameData fields, so code that changes them sends hud_update
 * for the panel to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InGamePanel : BasePanel {
	/// <summary>
	/// One treasure display: its icon image and the object that is activated when a treasure is
	/// equipped in that slot.
	/// </summary>
	[System.Serializable]
	public class slotData{
		public Image slot;
		public Image icon;
		public GameObject obj;
	}

	public HealthBar hpbar;
	public HealthBar mpbar;

	public Text txtMoneyCount;
	public Text txtKeyCount;
	public Text txtDiaCount;
	public Text txtHpCount;
	public Text txtMpCount;

	public BossEffect bossEffect;
	public StageEffect stageEffect;
	public HudNotify hudNotify;
	public HudBuff hudBuff;
	public HudScore hudScore;

	public SkillButton[] skillSlot;
	public slotData[] treasureSlot;

	public GameObject fireBallObj;

	/// <summary>
	/// Assigned by initCharacter from the GameManager; every handler below relies on it.
	/// </summary>
	PlayerController controller;

	void Start(){
		MonoSingleton<GoogleADS>.instance.HideBannerAds ();
		panelName = "InGame";
		
		// initCharacter must run before initSkill and initHealth, because both read the controller
		// it assigns.
		initWeather ();
		initCharacter ();
		initSound ();
		initSkill ();
		initTreasure ();
		initListener ();
		initHealth ();
		
		// Called directly with a null message for the first draw; hud_stage skips its callback
		// when the message is null.
		hud_update (null);
		hud_stage (null);
		hud_score (null);
	}

	void initListener(){
		MonoSingleton<ListenerSystem>.instance.addListener (new Listener (this.gameObject, "hud_boss", "hud_boss"));
		MonoSingleton<ListenerSystem>.instance.addListener (new Listener (this.gameObject, "hud_update", "hud_update"));
		MonoSingleton<ListenerSystem>.instance.addListener (new Listener (this.gameObject, "hud_notify", "hud_notify"));
		MonoSingleton<ListenerSystem>.instance.addListener (new Listener (this.gameObject, "hud_score", "hud_score"));
		MonoSingleton<ListenerSystem>.instance.addListener (new Listener (this.gameObject, "hud_buff", "hud_buff"));
	}

	void initHealth(){
		hpbar.init (controller.getTotalHp ());
		mpbar.init (controller.getTotalMp ());
	}

	void initCharacter(){
		// Each equipped treasure is applied to GameData before the character is built by
		// InitCharacter.
		GameData.applyAttribute (GameData.equipTreasure01);
		GameData.applyAttribute (GameData.equipTreasure02);
		GameData.applyAttribute (GameData.equipTreasure03);
		MonoSingleton<GameManager>.instance.InitCharacter ();
		controller = MonoSingleton<GameManager>.instance.controller;
	}

	void initWeather(){
		MonoSingleton<GameManager>.instance.weather ();
	}

	void initSound(){
		MonoSingleton<SoundManager>.instance.play_bgm ("bgm_inGame");
	}

	void initSkill(){
		skillSlot [0].init (controller.getSkillData (0), controller.getSkillTree(0));
		skillSlot [1].init (controller.getSkillData (1), controller.getSkillTree(1));
		// The fireball button appears only for the Wizard, which matches the check in
		// onSkillFireBall.
		bool visible = GameData.selectCharacter == "Wizard";
		fireBallObj.SetActive (visible);
	}

	void initTreasure(){
		// -1 marks an empty treasure slot, and an empty slot's object stays inactive.
		if(GameData.equipTreasure01 != -1){
			TreasureData data = MonoSingleton<TableManager>.instance.getTreasureData(GameData.equipTreasure01);
			treasureSlot[0].icon.sprite = ResourceUtils.TreasureImageLoad(data.sprite);
			treasureSlot[0].obj.SetActive(true);
		}
		
		if(GameData.equipTreasure02 != -1){
			TreasureData data = MonoSingleton<TableManager>.instance.getTreasureData(GameData.equipTreasure02);
			treasureSlot[1].icon.sprite = ResourceUtils.TreasureImageLoad(data.sprite);
			treasureSlot[1].obj.SetActive(true);
		}
		
		if(GameData.equipTreasure03 != -1){
			TreasureData data = MonoSingleton<TableManager>.instance.getTreasureData(GameData.equipTreasure03);
			treasureSlot[2].icon.sprite = ResourceUtils.TreasureImageLoad(data.sprite);
			treasureSlot[2].obj.SetActive(true);
		}
	}

	/// <summary>
	/// Starts the stage effect and calls the message's callback, if there is one, as soon as
	/// effectStart returns.
	/// </summary>
	void hud_stage(Message message){
		stageEffect.effectStart ();

		if(message != null && message.callBack != null){
			message.callBack();
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////////
	// 점수
	//////////////////////////////////////////////////////////////////////////////////////////////////////
	void hud_score(Message message){
		hudScore.updateScore ();
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////////
	// 보스 UI 표시
	//////////////////////////////////////////////////////////////////////////////////////////////////////
	void hud_boss(Message message){
		bossEffect.effectStart ();
		if(message != null && message.callBack != null){
			message.callBack();
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////////
	// UI 데이터 갱신
	//////////////////////////////////////////////////////////////////////////////////////////////////////
	void hud_update(Message message){
		// The bars are re-initialised from the current totals before the current values are set,
		// so a changed maximum is picked up on every update.
		hpbar.init (controller.getTotalHp ());
		mpbar.init (controller.getTotalMp ());
		hpbar.setHealth (GameData.curHp);
		mpbar.setHealth (GameData.curMp);

		// The #,### format prints nothing for zero, so zero is written plainly; 1234567 becomes
		// 1,234,567.
		if(GameData.money == 0){
			txtMoneyCount.text = GameData.money.ToString();
		}else{
			txtMoneyCount.text = string.Format("{0:#,###}",GameData.money);
		}
		txtDiaCount.text = GameData.itemDia.ToString();

		txtKeyCount.text = GameData.totalItemKey.ToString();
		txtHpCount.text = GameData.totalItemHp.ToString();
		txtMpCount.text = GameData.totalItemMp.ToString();
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////////
	// HUD NOTIFY 보여줌
	//////////////////////////////////////////////////////////////////////////////////////////////////////
	void hud_notify(Message message){
		hudNotify.showNotify (message.notifyType);
	}

	/// <summary>
	/// Overload for local checks that shows a notification without building a Message.
	/// </summary>
	void hud_notify(eNotifyType type){
		hudNotify.showNotify (type);
	}

	void hud_buff(Message message){
		hudBuff.addBuff (message.skillData, message.skillIndex,message.callBack);
	}

	/// <summary>
	/// Checks run in this order: fading, dead, HP already full, no potions left. The click sound
	/// plays even when a later check refuses.
	/// </summary>
	public void onItemHpClick(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");

		if(controller.state == eCharState.Dead){
			return;
		}

		if(GameData.curHp >= controller.getTotalHp()){
			hud_notify (eNotifyType.Full_Hp);
			return;
		}

		if(GameData.totalItemHp <= 0){
			hud_notify (eNotifyType.Lack_ItemHp);
			return;
		}
		int hp = 0;

		// With treasureHpFull the potion restores HP to the maximum. Otherwise it heals half the
		// maximum, clamped: a maximum of 200 and a current 150 give 150 + 100 = 250, capped at
		// 200.
		if(GameData.treasureHpFull){
			hp = controller.getTotalHp();
		}else{
			hp = Mathf.Clamp (GameData.curHp + (controller.getTotalHp ()/2), 0, controller.getTotalHp ());
		}

		GameData.curHp = hp;
		// A potion is spent only after every check has passed.
		GameData.totalItemHp--;
		
		MonoSingleton<FxManager>.instance.play_Fx (eFxType.Hp, controller.transform.position, 1, null);
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message ("hud_update", null));
	}

	public void onItemMpClick(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");

		if(controller.state == eCharState.Dead){
			return;
		}

		if(GameData.curMp >= controller.getTotalMp()){
			hud_notify (eNotifyType.Full_Mp);
			return;
		}

		if(GameData.totalItemMp <= 0){
			hud_notify (eNotifyType.Lack_ItemMp);
			return;
		}

		// Same half-maximum rule as HP, with no full-restore option: a maximum of 80 and a current
		// 10 give 10 + 40 = 50.
		int mp = Mathf.Clamp (GameData.curMp + (controller.getTotalMp ()/2), 0, controller.getTotalMp ());
		GameData.curMp = mp;
		GameData.totalItemMp--;

		MonoSingleton<FxManager>.instance.play_Fx (eFxType.Mp, controller.transform.position, 1, null);
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message ("hud_update", null));
	}

	/// <summary>
	/// The click sound plays before any check, so it sounds even when pausing is refused during a
	/// fade, with menus disabled, in a tutorial, or after death.
	/// </summary>
	public void onPuaseClick(){
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}
		
		if(MonoSingleton<GameManager>.instance.disableMenu){
			return;
		}
		
		if(MonoSingleton<TutorialManager>.instance.IsTutorial){
			return;
		}
		
		if(controller.state == eCharState.Dead){
			return;
		}

		MonoSingleton<GameManager>.instance.onGamePause(true);
		MonoSingleton<PopupManager>.instance.ShowPopup ("GamePausePopup", null);
	}

	public void onSkill01Click(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		if(controller.state == eCharState.Dead){
			return;
		}

		// Refusals come in order: cooldown, then the controller's own skill check, then mana. The
		// cooldown restarts only when the skill is actually fired.
		if(!skillSlot[0].checkCoolTime()){
			return;
		}

		if(!controller.checkSkill (0)){
			return;
		}

		if(!checkSkillCost (controller.getSkillData(0).manaCost)){
			return;
		}

		skillSlot[0].resetCoolTime();
		controller.skillFire(0);
		GameData.skillUse++;
	}

	public void onSkill02Click(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		if(controller.state == eCharState.Dead){
			return;
		}

		if(!skillSlot[1].checkCoolTime()){
			return;
		}

		if(!controller.checkSkill (1)){
			return;
		}

		if(!checkSkillCost (controller.getSkillData(1).manaCost)){
			return;
		}

		skillSlot[1].resetCoolTime();
		controller.skillFire(1);
		GameData.skillUse++;
	}

	/// <summary>
	/// No mana or cooldown check applies here; the click goes straight to the controller's
	/// onAttack.
	/// </summary>
	public void onSkillFireBall(){
		if(MonoSingleton<FadeManager>.instance.IsFading){
			return;
		}
		
		if(controller.state == eCharState.Dead){
			return;
		}

		if(GameData.selectCharacter != "Wizard"){
			return;
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_button_mainClick");
		
		controller.onAttack();
	}

	/// <summary>
	/// Only compares current mana with the cost and shows Lack_Mp when it is short; it does not
	/// subtract mana itself.
	/// </summary>
	bool checkSkillCost(int manaCost){
		if(GameData.curMp < manaCost){
			hud_notify (new Message ("hud_notify", eNotifyType.Lack_Mp));
			return false;
		}
		
		return true;
	}
}
