/*
 * Turns its object rotSpeed degrees about Y each physics step while time runs.
 */
using UnityEngine;

public class LP_Rotation : MonoBehaviour 
{
	public float rotSpeed=0.7f;
	
	void Start () 
	{
		
	}
	
	void FixedUpdate () 
	{
		if(Time.timeScale!=0f)
		{
			transform.Rotate(0, rotSpeed, 0);
		}
	}
}
