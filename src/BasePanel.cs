using UnityEngine;

/// <summary>
/// This script is the class to inherit for all panels.
/// </summary>
public class BasePanel : MonoBehaviour {
	
	/// <summary>
	/// The name of the panel.
	/// </summary>
	public string panelName;
}
