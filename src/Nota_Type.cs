/*
 * Gives each note one of four materials and a matching tag at Start; Button_Controller's ray
 * checks destroy only "Nota Negra" notes.
 */
using UnityEngine;

public class Nota_Type : MonoBehaviour {

	public Material note5;
	public Material note10;
	public Material note15;
	public Material noteBlack;
	private int RandomMat;
	
	// Use this for initialization
	void Start () 
	{
		// Integer Random.Range excludes 4, so 0 to 3 each come up about a quarter of the time.
		RandomMat=Random.Range(0,4);
		if (RandomMat==0)
		{
			this.GetComponent<MeshRenderer>().material= note5;
			this.tag="Nota 5";
		}
		else if(RandomMat==1)
		{
			this.GetComponent<MeshRenderer>().material= note10;
			this.tag="Nota 10";
		}
		else if(RandomMat==2)
		{
			this.GetComponent<MeshRenderer>().material= note15;
			this.tag="Nota 15";
		}
		else if(RandomMat==3)
		{
			this.GetComponent<MeshRenderer>().material= noteBlack;
			this.tag="Nota Negra";
		}
	}
	
	void FixedUpdate () {
		
	}
}
