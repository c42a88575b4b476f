using UnityEngine;

public static class ObjectUtils
{
	public static void SafeDestroy(GameObject obj)
	{
		if (obj != null)
			Object.Destroy(obj);
	}

	/// <summary>
	/// Gives a new instance of the prefab under parent.
	/// </summary>
	public static GameObject AttachObject(Transform parent, GameObject prefab)
	{
		GameObject obj = Object.Instantiate(prefab);
		obj.transform.parent = parent;
		return obj;
	}
}
