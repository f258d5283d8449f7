/*
 * Destroys its object eight seconds after Start, overriding any inspector value.
 */
using UnityEngine;

public class Autodestroy : MonoBehaviour 
{
	public float tiempoHastaDestruccion=8f;
	
	void Start ()
	{
		tiempoHastaDestruccion=8f;		
		Destroy(this.gameObject, tiempoHastaDestruccion);
	}
	
	void FixedUpdate () 
	{
		
	}
}
