/*
 * Copies the inspector values onto this object's Renderer in Awake, before any Start runs.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour {
	public int sortingOrder = 0;
	public string sortingLayerName = "Front";
	
	void Awake() {
		GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		GetComponent<Renderer>().sortingOrder = sortingOrder; 
	}
}
