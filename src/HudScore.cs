/*
 * Writes the current game score from GameData into the score text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudScore : MonoBehaviour {

	[SerializeField] Text  _txtScore;
    public void updateScore()
    {
        _txtScore.text = string.Format("{0}", GameData.curGameScore);
    }
}
