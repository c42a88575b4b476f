/*
 * Plain record of an int id, speech text and a separate string id.
 */
using UnityEngine;

public class SpeechData
{
		public int id;
		public string speech;
		public string speechID;
}
