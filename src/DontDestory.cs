/*
 * Keeps its GameObject alive across scene loads once Start runs.
 */
using UnityEngine;

public class DontDestory : MonoBehaviour 
{
    void Start() 
    {
        DontDestroyOnLoad( gameObject );
	}
}
