/*
 * Holds the player's combat numbers and spends them. loadData turns the equipped item levels in
 * GameData into per-type item rows. initData, called after it, loads the character row, refills HP
 * and MP and builds two skill objects. Each update hides a stale health bar and regenerates MP and
 * HP one point at a time. Current HP and MP live in GameData rather than in this object, and
 * changes are announced with hud_update messages. The stat getters combine base stats, upgrade
 * points, item bonuses and percentage boosts with integer division, so fractions are floored.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : AbstractEntity
{
	public 		HealthBar		healthbar;
	public 		SpriteRenderer	_itemSword;
	public 		SpriteRenderer	_itemShield;
	/// <summary>
	/// Two skill slots: index 0 comes from GameData.equipSkill01 and index 1 from equipSkill02. A
	/// slot stays null when its table row is null or its type has no case in getSkillFactory.
	/// </summary>
	protected 	SkillData[]		_skillData 	= new SkillData[2];
	protected 	BaseSkill[]		_skillTree  = new BaseSkill[2];
	
	/// <summary>
	/// Time.time of the last healthBar call; display hides the bar two seconds after it.
	/// </summary>
	private float displayTime;
	public bool isJump = true;
	
	// order (eItemType)
	private int[]		equipItems 			= new int[(int)eItemType.Max];
	/// <summary>
	/// Item rows indexed by eItemType and filled by loadData; getChance, getTotalStr, getTotalInt
	/// and getTotalDef sum over every entry, so a null slot would throw.
	/// </summary>
	private ItemData[]	equipItemDatas 		= new ItemData[(int)eItemType.Max];
	/// <summary>
	/// Seconds until the next MP point. It starts at 1 and is reset from getRecoveryMp after each
	/// point.
	/// </summary>
	private float		recoveryMpTime 		= 1f;
	/// <summary>
	/// Seconds until the next HP point. It starts at 1 and is reset from getRecoveryHp after each
	/// point.
	/// </summary>
	private float		recoveryHpTime 		= 1f;
	
	/// <summary>
	/// There is no bounds check, so the index must be 0 or 1.
	/// </summary>
	public SkillData getSkillData(int index)
	{
		return _skillData[index];
	}
	
	public BaseSkill getSkillTree(int index)
	{
		return _skillTree[index];
	}	
	
	/// <summary>
	/// Upgrade levels are copied in eItemType order and each row is looked up; the lookup also sets
	/// the sword and shield sprites.
	/// </summary>
	public override void loadData()
	{
		equipItems[0] = GameData.upgradeSword;
		equipItems[1] = GameData.upgradeShoes;
		equipItems[2] = GameData.upgradeShield;
		equipItems[3] = GameData.upgradePants;
		equipItems[4] = GameData.upgradeNecklace;
		equipItems[5] = GameData.upgradeHelmet;
		equipItems[6] = GameData.upgradeArmor;
		
		this.itemEquipData(eItemType.Sword, equipItems[0]);
		this.itemEquipData(eItemType.Shoes, equipItems[1]);
		this.itemEquipData(eItemType.Shield, equipItems[2]);
		this.itemEquipData(eItemType.Pants, equipItems[3]);
		this.itemEquipData(eItemType.Necklace, equipItems[4]);
		this.itemEquipData(eItemType.Helmet, equipItems[5]);
		this.itemEquipData(eItemType.Armor, equipItems[6]);
	}
	
	/// <summary>
	/// setData runs before setSkill because it fills GameData.equipSkill01/02, which setSkill
	/// reads.
	/// </summary>
	public override void initData (int itemID, bool boss)
	{
		base.initData(itemID, boss);
		this.setData(itemID);
		this.setSkill();
		
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "hud_update", "hud_update"));
	}
	
	protected override void onUpdate()
	{
		base.onUpdate();
		this.display();
		this.recoveryMp();
		this.recoveryHp();
	}
	
	protected override void onFixedUpdate()
	{
		base.onFixedUpdate();
	}
	
	protected override void onPause()
	{
		base.onPause();
	}
	
	protected override void onResume ()
	{
		base.onResume();
	}
		
	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other == null) return;
		
		// A dead player ignores contacts.
		if(this.state == eCharState.Dead) return;
		// IEntity & Possible Hit
		AbstractEntity entity = other.GetComponent<AbstractEntity>();
		if(entity == null || !entity.possibleHit)
		{
			return;
		}
		
		// The struck entity gets the chance verdict from GameManager. If it reports isHit
		// afterwards, the player takes its counter-damage.
		bool chance = MonoSingleton<GameManager>.instance.isChance(entity, this.getChance());
		entity.damage(this.gameObject, chance);
		
		if(entity.isHit)
		{
			this.damage(entity.gameObject);
		}
	}
		
	public virtual void onAttack(){}
	public virtual void skillFire(int index){}
	public virtual bool checkSkill(int index)
	{
		return true;
	}
	
	/// <summary>
	/// A null enemy does nothing. Otherwise getTotalDamage is subtracted through addLife, hit FX
	/// play at the enemy and a pooled damage number appears at the health bar.
	/// </summary>
	public virtual void damage(GameObject enemy)
	{
		if(enemy == null) return;
		
		int power = this.getTotalDamage(enemy);
		addLife(-power);
		FxManager.instance.play_Fx(eFxType.Attack2, enemy.transform.position, 0.3f);
		
		GameObject target = PoolManager.instance.damagePool.pop();
		target.GetComponent<Damage>().initData(healthbar.transform, power, false, true);
	}
	
	private void display()
	{
		if(this.healthbar == null) return;
		
		// Example: with the last hit at Time.time 10, the bar hides on the first frame after 12.
		if(Time.time - this.displayTime > 2f)
		{
			healthbar.gameObject.SetActive(false);
		}
	}

	private void recoveryMp()
	{
		// Regeneration pauses while MP is full or the player is dead; the countdown keeps its
		// remainder and resumes from it.
		if(GameData.curMp >= this.getTotalMp()) return;
		if(state == eCharState.Dead) return;
						
		recoveryMpTime -= Time.deltaTime;
		if(recoveryMpTime <= 0f)
		{
			GameData.curMp += 1;
			MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update", null));
			recoveryMpTime = getRecoveryMp();
		}	
	}
	
	private void recoveryHp()
	{
		// The same pause rule applies to HP.
		if(GameData.curHp >= this.getTotalHp()) return;
		if(state == eCharState.Dead) return;
						
		recoveryHpTime -= Time.deltaTime;
		if(recoveryHpTime <= 0f)
		{
			GameData.curHp += 1;
			MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update", null));
			recoveryHpTime = getRecoveryHp();
		}	
	}
	
	private void healthBar()
	{
		// Recording the time keeps the bar visible for two seconds through display.
		displayTime = Time.time;
		if(healthbar != null)
		{
			healthbar.gameObject.SetActive(true);
			healthbar.setHealth(GameData.curHp);
		}
	}
	
	public void addLife(int power)
	{
		// With Constants.unbeatable set, no HP change happens at all, healing included.
		if(MonoSingleton<Constants>.instance.unbeatable) return;
		
		// Clamped to 0..getTotalHp; for example 5 HP taking -8 becomes 0, which triggers death.
		GameData.curHp = Mathf.Clamp(GameData.curHp+power, 0, getTotalHp());
		if(GameData.curHp <= 0)
		{
			state = eCharState.Dead;
			_animator.SetBool("isDie", true);
			// The coroutine is started by name, so the method must stay named dead.
			StartCoroutine("dead");
		}
		healthBar();
		MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update", null));
	}

	// Damage 0 Play 'Dead' Animation
	private IEnumerator dead()
	{
		// Item counts are copied into the totals at once; after 1.5 s the death is counted and the
		// game ends.
		SoundManager.instance.play_sfx("sfx_death_player");
		GameData.curHp = 0;
		GameData.totalItemHp = GameData.itemHp;
		GameData.totalItemMp = GameData.itemMp;
		GameData.totalItemKey = GameData.itemKey;
		yield return new WaitForSeconds(1.5f);
		GameData.playerDead += 1;
		MonoSingleton<GameManager>.instance.onGameEnd();				
	}
	
	/// <summary>
	/// Handles the hud_update messages registered in initData; it refreshes the bar value without
	/// making the bar visible.
	/// </summary>
	private void hud_update(Message message)
	{
		if(healthbar != null)
		{
			healthbar.setHealth(GameData.curHp);
		}
	}
	
	private bool checkRandom(int value)
	{
		// True with value percent odds: Range(0, 100) yields 0..99, so 30 passes for 30 of 100
		// values.
		return Random.Range(0, 100) < value;
	}
	
	private void setData(int itemID)
	{
		CharacterData data = MonoSingleton<TableManager>.instance.getCharacterData(itemID);
		this.id		= data.id;
		this.nameing= data.name;
		this.hp		= data.hp;
		this.mp		= data.mp;
		this.str 	= data.str;
		this.def	= data.def;
		this.inte	= data.inte;
		this.dex	= data.dex;
		
		// Upgrade points are cleared once per new game, then the flag is dropped so later loads
		// keep them.
		if(GameData.newGame)
		{
			GameData.pointStr = 0;
			GameData.pointDex = 0;
			GameData.pointInt = 0;
			GameData.pointDef = 0;
			GameData.pointHp = 0;
			GameData.pointMp = 0;
			GameData.newGame = false;
		}
			
		// HP and MP are refilled to totals that already include the points just kept or reset.
		GameData.curHp		= getTotalHp();
		GameData.curMp		= getTotalMp();

		// -1 marks an empty skill choice, which is filled from the character's default skills.
		if(GameData.equipSkill01 == -1) GameData.equipSkill01 = data.skill01;
		if(GameData.equipSkill02 == -1) GameData.equipSkill02 = data.skill02;
		
		// HUD
		if(healthbar != null)
		{
			healthbar.init(this.getTotalHp());
		}
	}
	
	private void setSkill()
	{
		_skillData[0] = MonoSingleton<TableManager>.instance.skillTable.getData(GameData.equipSkill01);
		_skillData[1] = MonoSingleton<TableManager>.instance.skillTable.getData(GameData.equipSkill02);
		
		if(_skillData[0] != null)
		{
			_skillTree[0] = getSkillFactory(_skillData[0].skillType, 0);
		}
		
		if(_skillData[1] != null)
		{
			_skillTree[1] = getSkillFactory(_skillData[1].skillType, 1);
		}
	}	
	
	private void itemEquipData(eItemType type, int itemID)
	{
		ItemData data = MonoSingleton<TableManager>.instance.getItemData(type, itemID);

		// Only shield and sword rows change a sprite; other types only store data.
		equipItemDatas[(int)type] = data;
		
		if(type == eItemType.Shield)	_itemShield.sprite = data.sprite;
		if(type == eItemType.Sword) 	_itemSword.sprite = data.sprite;
	}
	

	
	/// <summary>
	/// Maps a skill type to its class, and unlisted types give null. setSkill passes the type of
	/// _skillData[index], the row handed to the new skill.
	/// </summary>
	private BaseSkill getSkillFactory(eSkillType type, int index)
	{
		SkillData data = _skillData[index];
		
		switch(type)
		{
		    case eSkillType.BoostAttack		: return new BoostAttack(data);
		    case eSkillType.BoostDefense	: return new BoostDefense(data);
		    case eSkillType.BoostSpeed		: return new BoostSpeed(data);
			case eSkillType.BoostCritical	: return new BoostCritical(data);
			case eSkillType.BoostMagic		: return new BoostMagic(data); 
			case eSkillType.ThunderMagic	: return new ThunderMagic(data);
			case eSkillType.IceFreeze		: return new IceFreeza(data);
		  	default:							return null; 
		}
	}
	
	/// <summary>
	/// The dia, key, HP and MP rate getters add a 0 percent bonus, so each returns the entity's
	/// rate truncated to int; diaRate 5.7 gives 5.
	/// </summary>
	public int getDiaRate(AbstractEntity entity)
	{
		int rateValue =  0;
		int rate = (int)entity.diaRate * (100 + rateValue) / 100;
		return rate;
	}
	
	public int getKeyRate(AbstractEntity entity)
	{
		int rateValue =  0;
		int rate = (int)entity.keyRate * (100 + rateValue) / 100;
		return rate;
	}
	
	public int getHpRate(AbstractEntity entity)
	{
		int rateValue =  0;
		int rate = (int)entity.hpRate * (100 + rateValue) / 100;
		return rate;
	}
	
	public int getMpRate(AbstractEntity entity)
	{
		int rateValue =  0;
		int rate = (int)entity.mpRate * (100 + rateValue) / 100;
		return rate;
	}
	
	public int getTotalMoney(AbstractEntity entity)
	{
		int rateValue =  GameData.treasureGoldRate;
		// Example: money 10 with treasureGoldRate 50 gives 10*150/100 = 15.
		int Money = entity.money * (100 + rateValue) / 100;		
		return Money;
	}
	
	public float getRecoveryHp()
	{
		int rateValue = GameData.treasureHpRecovery;
		float value = 1f * (100 + rateValue) / 100f;	
		// The one-second interval shrinks by the bonus percent. treasureHpRecovery 20 gives 0.8 s;
		// 100 or more gives zero or less, so a point is added every frame.
		return 1f - (value - 1f);
	}
	
	public float getRecoveryMp()
	{
		int rateValue = GameData.treasureMpRecovery;
		float value = 0.5f * (100 + rateValue) / 100f;	
		// Same rule from a 0.5 s base: treasureMpRecovery 20 gives 0.4 s.
		return 0.5f - (value - 0.5f);
	}
	
	public int getChance()
	{
		// Base 30 plus each item's chance, then scaled: items adding 10 with treasureKnockBack 50
		// give 40*150/100 = 60.
		int itemRate = 30;
		for(int i=0; i<equipItemDatas.Length; ++i)
		{
			itemRate += equipItemDatas[i].chance;
		}

		int skillRate = GameData.treasureKnockBack;
		int finalRate = itemRate * (100 + skillRate) / 100;
		return finalRate;
	}
	
	public float getAutoFireSpeed()
	{
		return MonoSingleton<Constants>.instance.autoFireBallSpeed;	
	}
	
	public float getTouchFireSpeed()
	{
		return MonoSingleton<Constants>.instance.touchFireBallSpeed;	
	}
	
	// 공격력
	public int getTotalStr()
	{
		// Example: str 10 with 2 points gives 20. Items adding 5..15 make 25..35, and boostStr 50
		// turns that into 37..52.
		int str = this.str + GameData.pointStr * 5;
		int max = this.str + GameData.pointStr * 5;
		
		for(int i=0; i< equipItemDatas.Length; ++i)
		{
			str += equipItemDatas[i].minStr;
			max += equipItemDatas[i].maxStr;
		}

		int skillRate = GameData.boostStr + GameData.treasureAttack;
		str = str * (100 + skillRate) / 100;
		max = max * (100 + skillRate) / 100;
		
		// Integer Random.Range excludes max, so the example rolls 37..51; equal bounds return that
		// value.
		int damage = Random.Range(str, max);
		
		return damage;
	}
	
	// 치명타 성공 공격력
	public int getTotalInt()
	{
		// Same min/max scheme as getTotalStr, using intelligence and boostInt plus treasureMagic.
		int min = this.inte + GameData.pointInt * 5;
		int max = this.inte + GameData.pointInt * 5;

		for(int i=0; i<equipItemDatas.Length; ++i)
		{
			min += equipItemDatas[i].minInt;
			max += equipItemDatas[i].maxInt;
		}
		
		int skillRate = GameData.boostInt + GameData.treasureMagic;
		min = min * (100 + skillRate) / 100;
		max = max * (100 + skillRate) / 100;
				
		int damage = UnityEngine.Random.Range(min, max);
		return damage;
	}	
		// 방어력
	public int getTotalDef()
	{
		int value = 0;
				
		for(int i=0; i<equipItemDatas.Length; ++i)
		{
			value += equipItemDatas[i].def;
		}
		
		// Each defense point adds 5 before the percentage boost.
		value += this.def + GameData.pointDef * 5;

		int skillRate = GameData.boostDef + GameData.treasureDefense;
		int finalValue = value * (100 + skillRate) / 100;
				
		return finalValue;
	}
	
	// 회피
	public int getTotalDex()
	{
		// Each dex point adds 1, scaled by boostDex plus treasureCritical.
		int dex = this.dex + GameData.pointDex * 1;
		
		int skillRate = GameData.boostDex + GameData.treasureCritical;
		int totalDex  = dex * (100 + skillRate) / 100;
		
		return totalDex;
	}
	// 생명력
	public int getTotalHp()
	{
		// Example: hp 100 with 3 points and treasureHealth 10 gives 130*110/100 = 143.
		int hp = this.hp + GameData.pointHp * 10;
		int finalHp = hp * (100 + GameData.treasureHealth) / 100;
		return finalHp;
	}
	// 마나
	public int getTotalMp()
	{
		// Each MP point adds 10, and no percentage bonus applies.
		int mp = this.mp + GameData.pointMp * 10;
		return mp;
	}
	// TotalDamage
	public int getTotalDamage(GameObject enemy)
	{
		int enemyStr = enemy.GetComponent<AbstractEntity>().str;
		int alter = enemyStr - getTotalDef();
		int rate  = UnityEngine.Random.Range(0, 5);
		// Defense at or above the enemy's strength leaves exactly 1 damage; otherwise 0..4 is
		// added, so str 20 against def 12 gives 8 to 12.
		int  final = alter < 1 ? 1 : alter+rate;
		return final;
	}

}
