/*
 * Sets one stats row's description and value labels; StatMenu.add calls init on each new row.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatElement : MonoBehaviour {
	public Text description;
	public Text value;
	
	public void init( string _description, string _value )
	{
		description.text = _description;
		value.text = _value;
	}
}
