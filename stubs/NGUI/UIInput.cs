// Stand-in for NGUI's UIInput: a text field that holds its value (the Player's `type` command sets it).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = string.Empty;

	public string value { get { return mValue; } set { mValue = value ?? string.Empty; } }
}
