/*
 * Builds paths under the Resources folder's Image and Prefabs/Popup subfolders and loads sprites
 * or popup prefabs from them; each method formats one path and makes one Resources call, so a
 * missing asset comes back as null.
 */
using UnityEngine;

public class ResourceUtils : MonoBehaviour {
	public static Sprite ImageLoad(string fileName)
    {
        string fullPath = string.Format("Image/{0}", fileName);
        return Resources.Load<Sprite>(fullPath);
    }

    public static Sprite[] ImageLoadAll(string fileName)
    {
        string fullPath = string.Format("Image/{0}", fileName);
        // LoadAll returns every sprite at the path, such as the slices of one texture, and an
        // empty array when none exist.
        return Resources.LoadAll<Sprite>(fullPath);
    }

    public static Sprite SkillImageLoad(string fileName)
    {
        string fullPath = string.Format("Image/Skill/{0}", fileName);
        return Resources.Load<Sprite>(fullPath);
    }

    public static Sprite MonsterImageLoad(eMonsterType type, string fileName)
    {
        // The enum member name becomes a folder, so eMonsterType.Stage01_Boss with "a" loads
        // "Image/Monster/Stage01_Boss/a"; renaming a member moves where its sprites must live.
        string fullPath = string.Format("Image/Monster/{0}/{1}", type.ToString(), fileName);
        return Resources.Load<Sprite>(fullPath);
    }

    public static Sprite ObjectImageLoad(eObjectType type, string fileName)
    {
        string fullPath = string.Format("Image/Object/{0}/{1}", type.ToString(), fileName);
        return Resources.Load<Sprite>(fullPath);
    }

    public static Sprite ItemImageLoad(eItemType type, string fileName)
    {
        string fullPath = string.Format("Image/Item/{0}/{1}", type.ToString(), fileName);
        return Resources.Load<Sprite>(fullPath);
    }

    public static Sprite TreasureImageLoad(string fileName)
    {
        string fullPath = string.Format("Image/Item/Treasure/{0}", fileName);
        return Resources.Load<Sprite>(fullPath);
    }

    public static GameObject PopupLoad(string fileName)
    {
        string fullPath = string.Format("Prefabs/Popup/{0}", fileName);
        // The non-generic Load plus the as cast gives null both when nothing is found and when the
        // asset is not a GameObject.
        return Resources.Load(fullPath) as GameObject;
    }
}
