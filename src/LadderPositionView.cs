/*
 * Sets the colour and text of one ladder entry's username label, which is assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class LadderPositionView : MonoBehaviour {

	[SerializeField] private Text _username;

	public void SetColor(Color color)
	{
		_username.color = color;
	}

	public void SetName(string name)
	{
		_username.text = name;
	}


}
