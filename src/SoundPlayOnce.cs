/*
 * On each enable, loads the clip from Resources/Sounds and plays it through the game manager.
 */
using UnityEngine;

public class SoundPlayOnce : MonoBehaviour {

	public string soundfile;

	void OnEnable()
	{
		AudioClip sound  = Resources.Load("Sounds/"+soundfile, typeof(AudioClip)) as AudioClip;
		GameManager.Instance.Effect_sound(sound);

	}

}
