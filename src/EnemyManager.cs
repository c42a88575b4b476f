/*
 * Runs the spawn schedule for one stage. Init loads the stage row for GameData.stageLevel into one
 * countdown timer per kind of spawn, and Update counts them down each frame while GameData.spawn
 * is on and the game is not paused. Each expired timer calls a spawn method, which pops a pooled
 * object or rolls a chance and resets its own timer. When monsterLevel reaches the length of the
 * stage's monster list, the boss timer starts. Spawning the boss freezes the schedule until
 * bossDie slows time, shows any treasure reward and picks the ending, the final ending or the next
 * stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyManager : MonoSingleton<EnemyManager>
{
    /// <summary>
    /// Single tagged scene instances, found once in Init and reused through initData instead of
    /// being taken from a pool.
    /// </summary>
    private AngleBehaviour _enemyAngle;
    private SpiderHpBehaviour _enemySpider_hp;
    private SpiderMpBehaviour _enemySpider_mp;

    private float _spawnTimer;
    private float _objectTimer;
    private float _goldBoxTimer;
    private float _levelTimer;
    private float _bossTimer;
    private float _angleTimer;
    private float _spiderHpTimer;
    private float _spiderMpTimer;

    /// <summary>
    /// Set by bossSpawn; while it is true, Update returns before touching any timer, so nothing
    /// else spawns during a boss fight.
    /// </summary>
    private bool _isBossStage;
    private StageData _stageData;
    /// <summary>
    /// Time.timeScale saved by bossDie so that SleepMotion can restore it after the slow motion.
    /// </summary>
    private float _timeScaleBackup = 0f;

    private void Awake()
    {
        Init();
    }

    public override void Init()
    {
        _stageData = MonoSingleton<TableManager>.instance.getStageData(GameData.stageLevel);
        // Every timer starts at its full stage value, so each kind of spawn first appears only
        // after one full interval.
        _levelTimer = _stageData.levelupTime;
        _spawnTimer = _stageData.monsterTime;
        _bossTimer = _stageData.bossTime;
        _angleTimer = _stageData.angleTime;
        _spiderHpTimer = _stageData.spiderTime;
        _spiderMpTimer = _stageData.spiderTime;
        _objectTimer = _stageData.objectTime;
        _goldBoxTimer = _stageData.goldBoxTime;

        _isBossStage = false;

        // FindGameObjectWithTag needs an active object with each of these tags when Init runs;
        // otherwise it returns null and the GetComponent call throws.
        _enemyAngle = GameObject.FindGameObjectWithTag("Angle").GetComponent<AngleBehaviour>();
        _enemySpider_hp = GameObject.FindGameObjectWithTag("Spider_Hp").GetComponent<SpiderHpBehaviour>();
        _enemySpider_mp = GameObject.FindGameObjectWithTag("Spider_Mp").GetComponent<SpiderMpBehaviour>();

        // Resets the shared live-enemy count that the spawn cap in monsterSpawn compares against.
        GameData.totalMonster = 0;
    }

    public void onGameStart()
    {
    }

    /// <summary>
    /// Cap on live enemies, growing with monsterLevel; at monsterLevel 3 it is 13.
    /// </summary>
    private int getMaxEnemy()
    {
        return 10 + GameData.monsterLevel;
    }

    void Update()
    {
        if (GameData.spawn == false || GameData.pause == true)
            return;

        if (_isBossStage)
            return;
        
        // Timers change only when this line is reached, so pausing or turning spawn off freezes
        // them at their current values.
        _spawnTimer -= Time.deltaTime;
        _angleTimer -= Time.deltaTime;
        _spiderHpTimer -= Time.deltaTime;
        _spiderMpTimer -= Time.deltaTime;
        _objectTimer -= Time.deltaTime;
        _goldBoxTimer -= Time.deltaTime;
        _levelTimer -= Time.deltaTime;
        
        if (_spawnTimer <= 0)
            monsterSpawn();

        if (_angleTimer <= 0)
            angleSpawn();

        if (_spiderHpTimer <= 0)
            spiderHpSpawn();

         if (_spiderMpTimer <= 0)
            spiderMpSpawn();

        if (_objectTimer <= 0)
            objectSpawn();

        if (_goldBoxTimer <= 0)
            goldBoxSpawn();

        // Once monsterLevel reaches the end of the monster list, stageLevelUp returns without
        // resetting _levelTimer, so it is called every frame with no effect.
        if (_levelTimer <= 0)
            stageLevelUp();

        // The boss countdown runs only after all monster levels are unlocked. bossSpawn sets
        // _isBossStage at once, so the boss is spawned a single time.
        if (isBossSpawn())
        {
            _bossTimer -= Time.deltaTime;
            if (_bossTimer <= 0)
            {
                bossSpawn();
            }
        }
    }

    public void enemyDie(GameObject target)
    {
        // Frees a slot under the spawn cap and counts the kill.
        GameData.totalMonster -= 1;
        GameData.monsterDead += 1;

        MonoSingleton<FxManager>.instance.play_Fx(eFxType.Attack1, target.transform.position, 0.3f, null);
    }

    public void bossDie(GameObject target, int treasure)
    {
        
        // Ignored after game over or once the player character is dead, so a late boss death
        // cannot start a stage change.
        if (MonoSingleton<GameManager>.instance.gameState == eGameState.GameOver)
            return;

        if (MonoSingleton<GameManager>.instance.controller.state == eCharState.Dead)
            return;

        MonoSingleton<FxManager>.instance.play_Fx(eFxType.AttackBoss, target.transform.position, 0.3f, null);
        MonoSingleton<GameManager>.instance.disableMenu = true;

        GameData.totalMonster -= 1;
        GameData.bossDead += 1;

        // WaitForSeconds in SleepMotion uses scaled time, so at a scale of 0.4 its 0.5 s wait
        // lasts about 1.25 real seconds before the saved scale comes back.
        _timeScaleBackup = Time.timeScale;
        Time.timeScale = 0.4f;
        StartCoroutine("SleepMotion");

        MonoSingleton<SoundManager>.instance.play_sfx("sfx_boss_clear");

        // When the treasure id has a table row, it is passed to setTreasureItem and shown on the
        // BossClear effect, and the stage change waits for the effect's 3 s rise. Without a row,
        // the change follows after 1 s.
        TreasureData data = MonoSingleton<TableManager>.instance.treasureTable.getData(treasure);
        if (data != null)
        {
            GameData.setTreasureItem(treasure);

            GameObject fx = MonoSingleton<FxManager>.instance.play_Fx(eFxType.BossClear);
            var sp = fx.GetComponentInChildren<SpriteRenderer>();
            sp.sprite = ResourceUtils.TreasureImageLoad(data.sprite);
            
            LeanTween.moveY(fx, 1, 3f).setEase(LeanTweenType.easeSpring).onComplete = delegate ()
            {
                checkNextStage(target);
            };            
        }
        else
        {
            LeanTween.delayedCall(1f, delegate ()
            {
                checkNextStage(target);
            });            
        }
    }

    IEnumerator SleepMotion()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = _timeScaleBackup;
    }
    
    public void objectDie(GameObject target)
    {
        // Deactivates the object and returns it to the pool so that objectSpawn can reuse it.
        GameData.objectOpen += 1;
        target.SetActive(false);
        MonoSingleton<PoolManager>.instance.objectPool.push(target);
    }

    private void onGameEnding(GameObject target)
    {
        // Each of the three stage handlers acts only for a boss entity and clears GameData.spawn
        // and _isBossStage before handing over to GameManager.
        if (target.GetComponent<AbstractEntity>().isBoss == false)
            return;

        GameData.stageLevel += 1;
        GameData.monsterLevel = 0;
        GameData.spawn = false;
        GameData.endingGame = 1;
        _isBossStage = false;

        MonoSingleton<GameManager>.instance.onGameEnding();
    }

    private void onFinalGameEnding(GameObject target)
    {
        if (target.GetComponent<AbstractEntity>().isBoss == false)
            return;

        // The final ending resets progress to stage 0 and clears continueGame, whereas the plain
        // ending advances stageLevel and sets endingGame.
        GameData.stageLevel = 0;
        GameData.monsterLevel = 0;
        GameData.spawn = false;
        GameData.continueGame = 0;
        GameData.finalEndingGame = 1;
        _isBossStage = false;

        MonoSingleton<GameManager>.instance.onFinalGameEnding();
    }
    
    private void onNextStage(GameObject target)
    {
        if (target.GetComponent<AbstractEntity>().isBoss == false)
            return;
             
        GameData.stageLevel += 1;        
        GameData.monsterLevel = 0;
        GameData.spawn = false;
        _isBossStage = false;

        // Loads the row for the new stage, so later monster lists and the boss id come from it.
        _stageData = MonoSingleton<TableManager>.instance.getStageData(GameData.stageLevel);
      
        MonoSingleton<GameManager>.instance.onGameNext();
    }

    void checkNextStage(GameObject target)
    {
        // The ending-stage check comes first, so a stage that matches both checks takes the plain
        // ending.
        if (MonoSingleton<GameManager>.instance.isEndingStage())
        {
            onGameEnding(target);
        }
        else if (MonoSingleton<GameManager>.instance.isFinalEndingStage())
        {
            onFinalGameEnding(target);
        }
        else
        {
            onNextStage(target);
        }
    }   

    /// <summary>
    /// The boss does not appear here: it appears only after the "hud_boss" listener runs the
    /// callback, which starts onBossSpawn.
    /// </summary>
    private void bossSpawn()
    {
        _isBossStage = true;
        MonoSingleton<SoundManager>.instance.play_bgm("bgm_boss");

        Message message = new Message("hud_boss", delegate() 
        {
            StartCoroutine("onBossSpawn");
        });

        MonoSingleton<ListenerSystem>.instance.sendToListener(message);
    }

    IEnumerator onBossSpawn()
    {
        yield return new WaitForSeconds(2f);

        // Two seconds after the callback, the boss is added to totalMonster before the pool pop,
        // and its row comes from the stage's boss id.
        GameData.totalMonster += 1;

        stMonsterData data = MonoSingleton<TableManager>.instance.monsterTable.getItemData(_stageData.boss);

        var bossObj = MonoSingleton<PoolManager>.instance.bossPool.pop();
        if (bossObj != null)
        {
            bossObj.SetActive(true);
            bossObj.GetComponent<BossBehaviour>().initData((int)data.type, true);
            bossObj.GetComponent<BossBehaviour>().place();
        }
    }


    private void monsterSpawn()
    {
        // When the cap is reached, the timer is set to 1 s, so the next attempt comes a second
        // later.
        if (GameData.totalMonster >= getMaxEnemy())
        {
            _spawnTimer = 1;
            return;
        }

        // Integer Random.Range excludes its upper bound, so only the first monsterLevel entries
        // can be picked; at monsterLevel 3 the index is 0, 1 or 2.
        int id = _stageData.monsterList[UnityEngine.Random.Range(0, GameData.monsterLevel)];
        stMonsterData data = MonoSingleton<TableManager>.instance.monsterTable.getItemData(id);
        if (data == null)
            return;
        
        GameData.totalMonster += 1;

        var enemy = MonoSingleton<PoolManager>.instance.enemyPool.pop();
        if (enemy != null)
        {
            enemy.SetActive(true);
            enemy.GetComponent<EnemyBehaviour>().initData((int)data.type);
            enemy.GetComponent<EnemyBehaviour>().place();
        }
 
        // Range(1, 101) yields 1 to 100, so 29 out of 100 draws follow with a 1 s gap. The rest
        // wait a random time from monsterTime - 4 up to monsterTime.
        if (UnityEngine.Random.Range(1, 101) < 30)
            _spawnTimer = 1;
        else
            _spawnTimer = UnityEngine.Random.Range(_stageData.monsterTime - 4, _stageData.monsterTime);
    }

    private void angleSpawn()
    {
        // The timer resets before the roll, so a failed roll waits a full angleTime before the
        // next try.
        _angleTimer = _stageData.angleTime;

        //40~60%
        int randNum = UnityEngine.Random.Range(40, 60);
        if (!MonoSingleton<GameManager>.instance.checkRandom(randNum))
            return;

        _enemyAngle.initData(0);
    }

    private void spiderHpSpawn()
    {
        // The timer resets to spiderTime ± 3 before the roll, and the chance drawn below is 10 to
        // 39.
        _spiderHpTimer = UnityEngine.Random.Range(_stageData.spiderTime - 3, _stageData.spiderTime + 3);

        int randNum = UnityEngine.Random.Range(10, 40);

        if (!MonoSingleton<GameManager>.instance.checkRandom(randNum))
            return;

        _enemySpider_hp.initData(0);

        MonoSingleton<GameManager>.instance.checkTutorial(eTutorialID.HpSpider);
    }

    private void spiderMpSpawn()
    {
        // Same scheme as spiderHpSpawn, with its own timer and tutorial id.
        _spiderMpTimer = UnityEngine.Random.Range(_stageData.spiderTime - 3, _stageData.spiderTime + 3);

        int randNum = UnityEngine.Random.Range(10, 40);

        if (!MonoSingleton<GameManager>.instance.checkRandom(randNum))
            return;

        _enemySpider_mp.initData(0);

        MonoSingleton<GameManager>.instance.checkTutorial(eTutorialID.MpSpider);
    }

    private void objectSpawn()
    {
        // Picks object id 1 or 2. If the row or a pooled object is missing, the method returns
        // before resetting _objectTimer, so it tries again on the next frame.
        int id = UnityEngine.Random.Range(1, 3);
        ObjectData data = MonoSingleton<TableManager>.instance.objectTable.getItemData(id);
        if (data == null)
            return;

        var enemy = MonoSingleton<PoolManager>.instance.objectPool.pop();
        if (enemy == null)
            return;

        enemy.SetActive(true);
        var eb = enemy.GetComponent<ObjectBehaviour>();
        eb.initData((int)data.type);
        eb.place();

        _objectTimer = UnityEngine.Random.Range(_stageData.objectTime - 3, _stageData.objectTime + 3);

        MonoSingleton<GameManager>.instance.checkTutorial(eTutorialID.Object);
    }

    private void goldBoxSpawn()
    {
       
        // A failed roll against goldboxDropRate resets the timer. A missing row for id 4 returns
        // without resetting it, so the roll is tried again on the next frame.
        if (!MonoSingleton<GameManager>.instance.checkRandom(MonoSingleton<Constants>.instance.goldboxDropRate))
        {
            _goldBoxTimer = UnityEngine.Random.Range(_stageData.goldBoxTime - 3, _stageData.goldBoxTime + 3);
            return;
        }
       
        ObjectData data = MonoSingleton<TableManager>.instance.objectTable.getItemData(4);
        if (data == null)
            return;

        var enemy = MonoSingleton<PoolManager>.instance.goldBoxPool.pop();

        enemy.SetActive(true);
        var eb = enemy.GetComponent<GoldBoxBehaviour>();
        eb.initData((int)data.type);
        eb.place();

        _goldBoxTimer = UnityEngine.Random.Range(_stageData.goldBoxTime - 3, _stageData.goldBoxTime + 3);

       MonoSingleton<GameManager>.instance.checkTutorial(eTutorialID.GoldBox);
    }

    private void stageLevelUp()
    {
        // Stops at the end of the monster list, which is the same point where isBossSpawn turns
        // true.
        if (_stageData.monsterList.Count <= GameData.monsterLevel)
            return;

        GameData.monsterLevel++;
        MonoSingleton<GameManager>.instance.onCheckEvent();
        _levelTimer = _stageData.levelupTime;
    }

    private bool isBossSpawn()
    {
        return _stageData.monsterList.Count <= GameData.monsterLevel ? true : false;
    }
}
