// The host's InGame scene: what Unity's scene file would hold for the play itself.
// World layout: ground line y = 0, the hero at x = -3, monsters come from x = 7 on the right;
// boxes are centred on their objects (the fireball flies at y = -0.9, inside a monster's box).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// One empty top-level object per name is made at the origin in InGame, before any pool or
    /// entity.
    /// </summary>
    static readonly string[] poolParents = { "@Monster", "@Object", "@GoldBox", "@Damage", "@Critical", "@Money", "@Dia", "@Key", "@Hp", "@Mp", "@FireBall", "@Score", "@Fx" };

    // Creation order is Awake order: the tables before EnemyManager (it reads them and finds the
    // angel and spiders by tag in Awake, so they start active), the pools last.
    static void InGame()
    {
        Make.Add<TableManager>("TableManager");
        Make.Add<ListenerSystem>("ListenerSystem");
        Make.Add<GameManager>("GameManager");
        Make.Add<InputManager>("InputManager");
        Make.Add<PopupManager>("PopupManager");
        // CameraShake goes on the existing main camera rather than on a new object.
        Camera.main.gameObject.AddComponent<CameraShake>();
        foreach (string name in poolParents) Make.Obj(name);

        // Player sits at x = -3 on the ground line and parents all three heroes, each at local
        // zero, so they share its position.
        Transform player = Make.Obj("Player", null, null, -3, 0).transform;
        Hero<KnightCharacter, KnightController>("Knight", player);
        Hero<WizardCharacter, WizardController>("Wizard", player);
        Hero<TheifCharacter, TheifController>("Theif", player);
        // Both floor points are tagged spawn points at x = 7, where monsters come in from the
        // right.
        Make.Obj("Floor01_Point", null, "Floor01_Point", 7, 0);
        Make.Obj("Floor02_Point", null, "Floor02_Point", 7, 0);

        // The angel waits off screen (top right) and flies one of its paths; the spiders hang above.
        AngleBehaviour angle = Entity<AngleBehaviour>(Make.Obj("Angle", null, "Angle", 9, 3), 1, 1, true);
        // The walker lives on the angel's own object.
        angle.targetWalker = angle.gameObject.AddComponent<TargetWalker>();
        // Path reads flat x, y pairs: AnglePath1 gets four points (5, 2.5), (1, 3), (-3, 2.5),
        // (-9, 3) and AnglePath2 gets five; both end at x = -9.
        angle.followPaths = new[] { Path("AnglePath1", 5, 2.5f, 1, 3, -3, 2.5f, -9, 3), Path("AnglePath2", 5, 1.5f, 2, 3.5f, -1, 1.5f, -4, 3.5f, -9, 2) };
        angle.diaRate = angle.keyRate = angle.hpRate = angle.mpRate = 30; // serialized drop rates; its script sets none
        // Both spiders are kinematic 0.8 by 0.8 bodies hanging at y = 4.5, one on each side of x =
        // 0.
        Entity<SpiderHpBehaviour>(Make.Obj("SpiderHp", null, "Spider_Hp", -0.5f, 4.5f), 0.8f, 0.8f, true);
        Entity<SpiderMpBehaviour>(Make.Obj("SpiderMp", null, "Spider_Mp", 0.8f, 4.5f), 0.8f, 0.8f, true);

        Panel();
        Tutorials();
        EnemyManagerAndPools();
    }

    /// <summary>An entity's body: rigidbody, centred box, sprite child and animator on g.</summary>
    static T Entity<T>(GameObject g, float w, float h, bool kinematic) where T : AbstractEntity
    {
        // The entity component is added first so that its body fields can be filled in directly.
        T e = g.AddComponent<T>();
        e._rigidbody = g.AddComponent<Rigidbody2D>();
        e._rigidbody.isKinematic = kinematic;
        e._rigidbody.gravityScale = kinematic ? 0 : 1; // moved by their scripts, not by gravity
        // The collider is w by h with no offset, centred on g.
        Make.Box(g, w, h);
        // The sprite renderer sits on a child named Sprite, while _collider points at g's own
        // transform.
        e._animation = Make.Add<SpriteRenderer>("Sprite", g.transform);
        e._collider = g.transform;
        e._animator = g.AddComponent<Animator>();
        return e;
    }

    static HealthBar Bar(string name, Transform parent, float x, float y, string text = null)
    {
        // Each bar owns a Gauge child and, only when text is given, a Text child with that name.
        HealthBar bar = Make.Add<HealthBar>(name, parent);
        bar.transform.localPosition = new Vector3(x, y, 0);
        bar.healthBar = Make.Obj("Gauge", bar.transform);
        if (text != null) bar.healthText = Make.Text(text, bar.transform);
        return bar;
    }

    static FollowPath Path(string name, params float[] xy)
    {
        FollowPath path = Make.Add<FollowPath>(name);
        // Integer division pairs the values: nine numbers would make four points and ignore the
        // last; each point is a child named name_i at its local x, y.
        path.points = Enumerable.Range(0, xy.Length / 2).Select(i => Make.Obj(name + "_" + i, path.transform, null, xy[2 * i], xy[2 * i + 1]).transform).ToArray();
        return path;
    }

    /// <summary>A hero under Player: character, controller, body, bars, speech, shadow, tombstone.</summary>
    static void Hero<C, P>(string name, Transform player) where C : BaseCharacter where P : PlayerController
    {
        GameObject g = Make.Obj(name, player);
        // Character and controller share the hero object; the controller gets the 1 by 2 kinematic
        // body, and the character is linked to it.
        C c = g.AddComponent<C>();
        P p = Entity<P>(g, 1, 2, true);
        c.controller = p;
        // The hero's bar floats 1.4 above it and has no text.
        p.healthbar = Bar("HealthBar", g.transform, 0, 1.4f);
        p._itemSword = Make.Add<SpriteRenderer>("Sword", g.transform);
        p._itemShield = Make.Add<SpriteRenderer>("Shield", g.transform);
        // Named events on the animator: introFinish at 2 s with isIntro, nextFinish at 1.5 s with
        // isNext.
        p._animator.AddEvent("isIntro", 2f, "introFinish");
        p._animator.AddEvent("isNext", 1.5f, "nextFinish");
        Speech speech = Make.Add<Speech>("Speech", g.transform);
        speech.transform.localPosition = new Vector3(0, 1.9f, 0);
        speech._speech = speech.gameObject.AddComponent<TextMesh>();
        // The bubble starts hidden, 1.9 above the hero.
        speech.gameObject.SetActive(false);
        // Make.Set reaches private fields by name; a name the class lacks is skipped without
        // error, since GetField then returns null.
        Make.Set(c, "speech", speech);
        Make.Set(c, "_animation", p._animation);
        // The one sprite renderer serves as both _animation and _renderer.
        Make.Set(c, "_renderer", p._animation);
        Make.Set(c, "_animator", p._animator);
        Make.Set(c, "_shadow", Make.Obj("Shadow", g.transform).transform);
        // The tombstone waits 6 units above the hero.
        Make.Set(c, "tombstone", Make.Obj("Tombstone", g.transform, null, 0, 6));
    }

    /// <summary>A HUD icon (tagged as a flying drop's target) with its counter text.</summary>
    static Text Counter(string name, Transform parent, float x, float y)
    {
        GameObject icon = Make.UI(name, parent);
        // The tag equals the name, e.g. ItemMoney, and the returned Text is the child
        // ItemMoneyCount.
        icon.tag = name;
        icon.transform.localPosition = new Vector3(x, y, 0);
        icon.AddComponent<Image>();
        return Make.Text(name + "Count", icon.transform);
    }

    /// <summary>
    /// Returns the same object, so hiding can be chained into an assignment.
    /// </summary>
    static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }

    static void Panel()
    {
        InGamePanel panel = Make.Add<InGamePanel>("InGamePanel");
        Transform t = panel.transform;
        // The HP and MP bars are stacked at x = -6, each with its own text child.
        panel.hpbar = Bar("HpBar", t, -6, 3.5f, "HpBarText");
        panel.mpbar = Bar("MpBar", t, -6, 3f, "MpBarText");
        panel.txtMoneyCount = Counter("ItemMoney", t, -7, 4.5f);
        panel.txtDiaCount = Counter("ItemDia", t, -5, 4.5f);
        panel.txtKeyCount = Counter("ItemKey", t, -3, 4.5f);
        // The three currency counters sit at y = 4.5; the two potion counters sit at y = -4 on the
        // right.
        panel.txtHpCount = Counter("ItemHp", t, 5, -4);
        panel.txtMpCount = Counter("ItemMp", t, 6.5f, -4);

        panel.bossEffect = Make.Add<BossEffect>("BossEffect", t);
        panel.bossEffect._lineTop = Hidden(Make.UI("LineTop", panel.bossEffect.transform));
        panel.bossEffect._lineBottom = Hidden(Make.UI("LineBottom", panel.bossEffect.transform));
        panel.bossEffect._bossObj = Hidden(Make.UI("BossBanner", panel.bossEffect.transform));
        // The banner starts hidden at local x = 1060, away from the panel's centre.
        panel.bossEffect._bossObj.transform.localPosition = new Vector3(1060, 0, 0);
        Make.Text("BossBannerText", panel.bossEffect._bossObj.transform, "BOSS");
        panel.stageEffect = Make.Add<StageEffect>("StageEffect", t);
        // The chained assignment makes _initPos and the start position the same (1000, 0, 0).
        panel.stageEffect._initPos = panel.stageEffect.transform.localPosition = new Vector3(1000, 0, 0);
        panel.stageEffect._txtStage = Make.Text("StageText", panel.stageEffect.transform);
        panel.hudNotify = Make.Add<HudNotify>("HudNotify", t);
        panel.hudNotify._txtNotify = Make.Text("NotifyText", panel.hudNotify.transform);
        panel.hudNotify.gameObject.SetActive(false);
        panel.hudBuff = Make.Add<HudBuff>("HudBuff", t);
        // Two buff icons, Buff1 and Buff2, each hidden with hidden Icon and Filled images, added
        // to _iconList in that order.
        for (int i = 1; i <= 2; i++)
        {
            BuffIcon icon = Hidden(Make.UI("Buff" + i, panel.hudBuff.transform)).AddComponent<BuffIcon>();
            icon._imgIcon = Hidden(Make.UI("Icon", icon.transform)).AddComponent<Image>();
            icon._imgFilled = Hidden(Make.UI("Filled", icon.transform)).AddComponent<Image>();
            panel.hudBuff._iconList.Add(icon);
        }
        panel.hudScore = Make.Add<HudScore>("HudScore", t);
        Make.Set(panel.hudScore, "_txtScore", Make.Text("TotalScore", panel.hudScore.transform));

        panel.skillSlot = new SkillButton[2];
        // Skill1 and Skill2 each carry a background Image and a Button, with Cool and Icon images
        // as children.
        for (int i = 0; i < 2; i++)
        {
            GameObject g = Make.UI("Skill" + (i + 1), t);
            g.AddComponent<Image>();
            SkillButton s = panel.skillSlot[i] = g.AddComponent<SkillButton>();
            s.button = g.AddComponent<Button>();
            s.image = Make.Add<Image>("Cool", g.transform);
            s.icon = Make.Add<Image>("Icon", g.transform);
        }
        // Treasure1 to Treasure3, each a slot image with an Icon and a hidden Equip object.
        panel.treasureSlot = Enumerable.Range(1, 3).Select(i =>
        {
            Image slot = Make.Add<Image>("Treasure" + i, t);
            return new InGamePanel.slotData { slot = slot, icon = Make.Add<Image>("Icon", slot.transform), obj = Hidden(Make.UI("Equip", slot.transform)) };
        }).ToArray();
        panel.fireBallObj = Make.UI("FireBallButton", t);
        panel.fireBallObj.AddComponent<Image>();
        panel.fireBallObj.AddComponent<Button>();
    }

    /// <summary>The tutorial steps (hidden until shown), one list per eTutorialID; the guide has three.</summary>
    static void Tutorials()
    {
        Transform root = Make.UI("Tutorial").transform;
        var list = new List<TutorialManager.tutorialData>();
        // Every eTutorialID value gets a list; Guide gets three hidden texts such as
        // TutorialGuide2 reading "Guide 2/3", and every other id gets one reading "<id> 1/1".
        foreach (eTutorialID id in Enum.GetValues(typeof(eTutorialID)))
        {
            int n = id == eTutorialID.Guide ? 3 : 1;
            list.Add(new TutorialManager.tutorialData
            {
                id = id,
                list = Enumerable.Range(1, n).Select(i => Hidden(Make.Text("Tutorial" + id + i, root, id + " " + i + "/" + n).gameObject)).ToList()
            });
        }
        // Set through Make.Set, which also reaches a private tutorialList.
        Make.Set(Make.Add<TutorialManager>("TutorialManager"), "tutorialList", list);
    }

    /// <summary>
    /// Static, so built templates outlive one InGame build and are reused by name.
    /// </summary>
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>A pooled prefab: a template built once (and again after an engine reset destroyed it).</summary>
    static GameObject Prefab(string name, Func<GameObject> build) =>
        prefabs.TryGetValue(name, out GameObject g) && g ? g : prefabs[name] = Engine.Template(null, build);

    /// <summary>A pop-up number (Damage, Critical, Score): its text and an animator raising onEffectFinish when the pop ends.</summary>
    static GameObject Pop<T>(string name, string textField, string text = "") where T : MonoBehaviour => Prefab(name, () =>
    {
        T pop = Make.Add<T>(name);
        Make.Set(pop, textField, Make.Text(name + "Text", pop.transform, text));
        Animator animator = pop.gameObject.AddComponent<Animator>();
        // The event carries an empty state name and a 0.5 s time.
        animator.AddEvent("", 0.5f, "onEffectFinish");
        Make.Set(pop, "_animator", animator);
        // Only Critical gets a body, and it is kinematic.
        if (pop is Critical critical) (critical._rigidbody = pop.gameObject.AddComponent<Rigidbody2D>()).isKinematic = true;
        return pop.gameObject;
    });

    static GameObject Drop<T>(string name) where T : MonoBehaviour => Prefab(name, () =>
    {
        GameObject g = Make.Obj(name);
        g.AddComponent<SpriteRenderer>();
        // Each drop's _rigidbody is set by name to a new Rigidbody2D; the drop gets no collider
        // here.
        Make.Set(g.AddComponent<T>(), "_rigidbody", g.AddComponent<Rigidbody2D>());
        return g;
    });

    static GameObject Prop<T>(string name, float w, float h) where T : AbstractEntity => Prefab(name, () =>
    {
        // Boss is tagged Enemy; Object and GoldBox are tagged Object. All three get non-kinematic
        // bodies and a Shadow child.
        GameObject g = Make.Obj(name, null, name == "Boss" ? "Enemy" : "Object");
        Make.Set(Entity<T>(g, w, h, false), "_shadow", Make.Obj("Shadow", g.transform).transform);
        return g;
    });

    static void EnemyManagerAndPools()
    {
        Make.Add<EnemyManager>("EnemyManager");

        FxManager fx = Make.Add<FxManager>("FxManager");
        // Seventeen effect types, each a cached template named Fx plus the type, e.g. FxRain,
        // holding a particle system and an audio source.
        foreach (eFxType type in new[] { eFxType.Rain, eFxType.Snow, eFxType.Fog, eFxType.Hp, eFxType.Mp, eFxType.Attack1, eFxType.Attack2, eFxType.PickItem1, eFxType.PickItem2,
            eFxType.BoostAttack, eFxType.BoostDefense, eFxType.BoostSpeed, eFxType.BoostCritical, eFxType.BoostMagic, eFxType.ThunderMagic, eFxType.BossClear, eFxType.AttackBoss })
            fx._objList.Add(new FxManager.fxData
            {
                type = type,
                fxObj = Prefab("Fx" + type, () =>
                {
                    GameObject g = Make.Obj("Fx" + type);
                    g.AddComponent<ParticleSystem>();
                    g.AddComponent<AudioSource>();
                    // Only BossClear carries a Treasure sprite child.
                    if (type == eFxType.BossClear) Make.Add<SpriteRenderer>("Treasure", g.transform);
                    return g;
                })
            });

        PoolManager pool = Make.Add<PoolManager>("PoolManager");
        pool.enemyObj = Prefab("Enemy", () =>
        {
            GameObject g = Make.Obj("Enemy", null, "Enemy");
            // The monster's box is 0.8 by 1.6; its bar floats 1.2 above with MonsterHp text, and
            // IceFreeze starts hidden.
            EnemyBehaviour e = Entity<EnemyBehaviour>(g, 0.8f, 1.6f, false);
            e._healthbar = Bar("HealthBar", g.transform, 0, 1.2f, "MonsterHp");
            e._shadow = Make.Obj("Shadow", g.transform).transform;
            e._iceFreeze = Hidden(Make.Obj("IceFreeze", g.transform));
            return g;
        });
        pool.bossObj = Prop<BossBehaviour>("Boss", 1.2f, 2.4f);
        pool.objectObj = Prop<ObjectBehaviour>("Object", 0.8f, 0.8f);
        pool.goldBoxObj = Prop<GoldBoxBehaviour>("GoldBox", 0.8f, 0.8f);
        pool.damageObj = Pop<Damage>("Damage", "_damage");
        // The field name is empty, so Make.Set finds no field and the CRITICAL text exists only as
        // a child object.
        pool.criticalObj = Pop<Critical>("Critical", "", "CRITICAL");
        pool.scoreObj = Pop<Score>("Score", "_score");
        pool.moneyObj = Drop<ItemMoney>("Money");
        pool.diaObj = Drop<ItemDia>("Dia");
        pool.keyObj = Drop<ItemKey>("Key");
        pool.hpObj = Drop<ItemHp>("Hp");
        pool.mpObj = Drop<ItemMp>("Mp");
        pool.fireBallObj = Prefab("FireBall", () =>
        {
            GameObject g = Make.Obj("FireBall");
            g.AddComponent<SpriteRenderer>();
            g.AddComponent<FireBall>();
            // The fireball has a 0.5 by 0.5 box and no rigidbody of its own.
            Make.Box(g, 0.5f, 0.5f);
            return g;
        });
    }
}
