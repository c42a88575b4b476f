using System.Collections.Generic;

/// <summary>
/// Named values handed to a popup when it opens.
/// </summary>
public class Intent
{
	Dictionary<string, object> values = new Dictionary<string, object>();

	public object this[string key]
	{
		get { object value; return values.TryGetValue(key, out value) ? value : null; }
		set { values[key] = value; }
	}

	public bool Contains(string key)
	{
		return values.ContainsKey(key);
	}
}
