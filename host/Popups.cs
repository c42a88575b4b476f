// The host's popup prefabs under Prefabs/Popup/: what Unity's prefab files would hold.
// The root object (named after the popup) holds the popup component, so `click <Popup> <method>` reaches its buttons.
using System;
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

public static class Popups
{
    /// <summary>
    /// Each call hands Engine.Template a build lambda; nothing is built inside Register itself.
    /// </summary>
    public static void Register()
    {
        // The two message popups get a Message text; popups with an empty setup get their fields
        // from Make.Fill alone.
        Popup<ComfirmPopup>(p => p._message = Make.Text("Message", p.transform));
        Popup<GameStopPopup>(p => p._message = Make.Text("Message", p.transform));
        Popup<GameSettingPopup>(p => { });
        Popup<LanguagePopup>(p => { });
        Popup<CloudSavePopup>(p => { });
        Popup<GamePausePopup>(p => { });
        Popup<GameOverPopup>(p => { });
        Popup<GameShopPopup>(p => { });
        Popup<AttributePopup>(p =>
        {
            // One StatPoint per stat, each with Constants.maxStatPoint (15) gauges, unlit.
            foreach (eCharStat stat in new[] { eCharStat.Str, eCharStat.Dex, eCharStat.Int, eCharStat.Hp, eCharStat.Def })
            {
                // Each stat point is a child named after its stat, e.g. StatStr, with a Cost text.
                StatPoint point = Make.Add<StatPoint>("Stat" + stat, p.transform);
                point._type = stat;
                point._dia = Make.Text("Cost", point.transform);
                // Gauge0 to Gauge14, kept in list order.
                point._gaugeList = Enumerable.Range(0, 15).Select(i => Make.Obj("Gauge" + i, point.transform)).ToList();
                point._gaugeList.ForEach(g => g.SetActive(false));
                p._statList.Add(point);
            }
        });
        Popup<ItemUpgradePopup>(p =>
        {
            // One slot per eItemType from 0 up to but not including Max, named by ToString.
            for (eItemType type = 0; type < eItemType.Max; type++)
            {
                (Image slot, Image icon) = Slot(type.ToString(), p.transform);
                // The slot's obj is the slot frame's own object.
                p.itemList.Add(new ItemUpgradePopup.slotData { type = type, obj = slot.gameObject, slot = slot, icon = icon });
            }
            p._selectdSlot = Make.Add<Image>("SelectSlot", p.transform);
            p._upgradeSlot = Make.Add<Image>("UpgradeSlot", p.transform);
            // The selection and upgrade slots and the tooltip start hidden.
            p._selectdSlot.gameObject.SetActive(false);
            p._upgradeSlot.gameObject.SetActive(false);
            p._tooltip = Make.Add<ItemTooltip>("Tooltip", p.transform);
            p._tooltip._tooltip = Make.Text("Text", p._tooltip.transform);
            p._tooltip.gameObject.SetActive(false);
        });
        Popup<ItemShopPopup>(p =>
        {
            foreach (string item in new[] { "Hp", "Mp", "Key" })
                p.items.Add(new ItemShopPopup.itemData { image = Make.Add<Image>("Item" + item, p.transform) });
            // The in-app products: a gem pack per slot, its store id and the gems it gives.
            var products = new[] { new inappData { productId = "dia_30", value = 30 }, new inappData { productId = "dia_100", value = 100 }, new inappData { productId = "dia_300", value = 300 } };
            // One image per product, e.g. Inapp_dia_30, in the same order as the productData
            // handed to Purchaser.
            foreach (inappData product in products)
                p.inapps.Add(new ItemShopPopup.itemData { image = Make.Add<Image>("Inapp_" + product.productId, p.transform) });
            // Purchaser is added to the popup's root object, and its productData is set by name.
            Make.Set(p.gameObject.AddComponent<Purchaser>(), "productData", products.ToList());
        });
        Popup<SkillShopPopup>(p =>
        {
            p._equipSlot01 = SkillSlot("Equip01", p.transform);
            p._equipSlot02 = SkillSlot("Equip02", p.transform);
            // Two equip slots, then one slot per eSkillType name in enum value order.
            p._skillList = Enum.GetNames(typeof(eSkillType)).Select(name => SkillSlot(name, p.transform)).ToList();
        });
        Popup<TreasureShopPopup>(p =>
        {
            p._equipSlot01 = TreasureSlot("Equip01", p.transform);
            p._equipSlot02 = TreasureSlot("Equip02", p.transform);
            p._equipSlot03 = TreasureSlot("Equip03", p.transform);
            // Three equip slots here, then one slot per eTreasureType name.
            p._itemList = Enum.GetNames(typeof(eTreasureType)).Select(name => TreasureSlot(name, p.transform)).ToList();
        });
    }

    /// <summary>Registers Prefabs/Popup/{T}: a root named after the popup holding T, set up, then filled.</summary>
    static void Popup<T>(Action<T> setup) where T : BasePopup
    {
        // The path is the fixed folder plus the type name, e.g. Prefabs/Popup/GameOverPopup.
        Engine.Template("Prefabs/Popup/" + typeof(T).Name, () =>
        {
            T p = Make.Add<T>(typeof(T).Name);
            // setup receives the freshly added component on the root object named after T.
            setup(p);
            // Fill runs after setup and skips fields that are already set, so only the references
            // setup left empty get blank children.
            return Make.Fill(p).gameObject;
        });
    }

    /// <summary>A slot frame with its icon inside.</summary>
    static (Image slot, Image icon) Slot(string name, Transform parent)
    {
        Image slot = Make.Add<Image>(name, parent);
        // The icon is a child of the slot frame.
        return (slot, Make.Add<Image>("Icon", slot.transform));
    }

    static SkillShopPopup.slotData SkillSlot(string name, Transform parent)
    {
        (Image slot, Image icon) = Slot(name, parent);
        return new SkillShopPopup.slotData { slot = slot, icon = icon };
    }

    static TreasureShopPopup.slotData TreasureSlot(string name, Transform parent)
    {
        (Image slot, Image icon) = Slot(name, parent);
        return new TreasureShopPopup.slotData { slot = slot, icon = icon };
    }
}
