/*
 * Runs the player in a four-lane runner: it places a target object on one of four fixed Z
 * positions, eases the player toward it each physics step, spawns lane prefabs on a timer, and
 * runs three skills. AumentoCarril turns actualLevel into the carril2On to carril4On unlock flags,
 * which ChangeCarrilUp and SpawnMeARiver read. Both lane-change methods end in CarrilChecker,
 * which places nextPos. The skills call InstrumentoPlaying on cambiador to switch the music, set
 * Animator bools on Nanda, and the strike skill spends Player_Triggers.Score and casts three rays
 * that destroy "Nota Negra" objects.
 */
using UnityEngine;
using System.Collections;

public class Button_Controller : MonoBehaviour 
{
	// Disco
	public GameObject lP_Parent;
	// Carriles
	public int actualLevel;
	/// <summary>
	/// Within this class only AumentoCarril writes these, and it sets at most one true; the true
	/// one decides how high the player may climb and which spawn set runs.
	/// </summary>
	public bool carril2On;
	public bool carril3On;
	public bool carril4On;
	// Jugador
	public GameObject playerRef;
	public GameObject playerR;
	/// <summary>
	/// Both colliders come from playerR in Start; TimeDash swaps which of them is enabled while
	/// sliding.
	/// </summary>
	private Collider CapsuleCol;
	private Collider BoxCol;
	/// <summary>
	/// Receives the upward jump impulse in CharacterSkillA.
	/// </summary>
	private Rigidbody rb;
	public float Impulso;
	// Jump and Dash
	public bool onAir;
	public bool OnKnees;

	//Vars TimpoTrascurrido-Distancia
	/// <summary>
	/// These are the Z positions of lanes 1 to 4. The player target always sits at X 0 and Y 1.25
	/// on one of them.
	/// </summary>
	private float c1Pos=-21.2f;
	private float c2Pos= -18.6f;
	private float c3Pos= -16.17f;
	private float c4Pos= -13.7f;
	//physics gun ray Variables
	public GameObject puntoInicialBot;
	public GameObject puntoInicialTop;
	public GameObject puntoInicialMid;
	public GameObject puntoFinalMid;
	public GameObject puntoFinalBot;
	public GameObject puntoFinalTop;

	// Movimiento de Carriles
	public GameObject nextPos;
	/// <summary>
	/// Fraction of the remaining gap closed per physics step, so 0 leaves the player still and 1
	/// snaps it onto the target.
	/// </summary>
	public float velLerp;
	/// <summary>
	/// Current lane, 1 to 4.
	/// </summary>
	public int carril;
	// Spawners de los carriles
	public GameObject[] c1Spawners;
	private int RandomC1;
	public GameObject[] c2Spawners;
	private int RandomC2;
	public GameObject[] c3Spawners;
	private int RandomC3;
	public GameObject[] c4Spawners;
	private int RandomC4;
	private int RandomEspecial;
	public GameObject[] cs12Spawner;
	private int RandomCs12;
	public GameObject[] cs13Spawner;
	private int RandomCs13;
	public GameObject[] cs14Spawner;
	private int RandomCs14;
	/// <summary>
	/// nextSpawn starts at 0, so spawning starts on an early physics step and then repeats
	/// SecuenciaRate seconds apart.
	/// </summary>
	public float SecuenciaRate=2.5f;
	private float nextSpawn;
	// Basura
	public GameObject Nanda;
	/// <summary>
	/// Each skill looks up components here on every call, so cambiador needs InstrumentoPlaying and
	/// Nanda needs an Animator.
	/// </summary>
	public GameObject cambiador;
	public GameObject ps_Rock;
	
	
	void Start () 
	{
		actualLevel = 1;
		carril=1;
		// Player and target both start on lane 1, so the first Lerp has no gap to close.
		playerRef.transform.position=new Vector3 (0f, 1.25f, c1Pos);
		rb = playerR.GetComponent<Rigidbody>();
		CapsuleCol= playerR.GetComponent<CapsuleCollider>();
		BoxCol= playerR.GetComponent<BoxCollider>();
		nextPos.transform.position=playerRef.transform.position;
	}
	
	void FixedUpdate () 
	{
		// With SecuenciaRate 2.5, a spawn at 10.0 s schedules the next after 12.5 s; it lands on
		// the first physics step past that time.
		if (Time.time>nextSpawn)
		{
			SpawnMeARiver();
			nextSpawn=Time.time+SecuenciaRate;
		}
		if (actualLevel!=actualLevel)
		{
			AumentoCarril();
		}
		// Example: velLerp 0.2 and a move from lane 1 to lane 2 (gap 2.6) covers 0.52 on the first
		// step, then 0.416 of the remaining 2.08, nearing the lane without landing exactly on it.
		playerRef.transform.position=Vector3.Lerp(playerRef.transform.position, nextPos.transform.position, velLerp);
	}

	//Actualiza el carril en el que puedes estar movido
	public void AumentoCarril()
	{
		// Levels outside 1 to 4 leave the flags unchanged.
		if(actualLevel==1)
		{
			carril2On=false;
			carril3On=false;
			carril4On=false;
		}
		else if (actualLevel==2)
		{
			carril2On=true;
			carril3On=false;
			carril4On=false;
		}
		else if (actualLevel==3)
		{
			carril2On=false;
			carril3On=true;
			carril4On=false;
		}
		else if (actualLevel==4)
		{
			carril2On=false;
			carril3On=false;
			carril4On=true;
		}
	}

	//Mover el jugador entre carriles pulsando boton R
	public void ChangeCarrilUp()
	{
		// Only the first true flag is used. With carril3On, lanes 1 and 2 can climb one step and
		// lane 3 stays; with carril2On only lane 1 can climb.
		if (carril2On==true)
		{
			if (carril==1)
			{
				carril=carril+1;
				CarrilChecker();
			}
			else
			{
				
			}
			
		}
		else if (carril3On==true)
		{
			if (carril<=2)
			{
				carril=carril+1;
				CarrilChecker();
			}
			else
			{
				
			}
		}
		else if (carril4On==true)
		{
			if (carril<=3)
			{
				carril=carril+1;
				CarrilChecker();
			}
			else
			{
				
			}
		
		}
		else
		{
			
		}
	}

	//Bajar Carril pulsando boton 1
	public void ChangeCarrilDown()
	{
		// Moving down needs no unlock; lane 1 is the lowest.
		if (carril>1)
		{
			carril=carril-1;
			CarrilChecker();
		}
	}

	//Posiciones de los carriles
	public void CarrilChecker()
	{
		// A lane above 4 is clamped to 4 and the method calls itself once to place lane 4; a lane
		// below 1 leaves nextPos where it was.
		if(carril==1)
		{
			nextPos.transform.position=new Vector3 (0f, 1.25f, c1Pos);
		}
		if(carril==2)
		{
			nextPos.transform.position=new Vector3 (0f, 1.25f, c2Pos);
		}
		if(carril==3)
		{
			nextPos.transform.position=new Vector3 (0f, 1.25f, c3Pos);
		}
		if(carril==4)
		{
			nextPos.transform.position=new Vector3 (0f, 1.25f, c4Pos);
		}
		else if (carril>4)
		{
			carril=4;
			CarrilChecker();
		}
	}
	
	//Spawners de los 4 carriles
	public void SpawnMeARiver()
	{
		// One branch runs per spawn, chosen by the first true unlock flag; with none true only a
		// lane 1 prefab spawns. Each prefab appears at lP_Parent's position with its own rotation.
		if (carril2On==true)
		{
			// Integer Random.Range excludes the maximum. With three cs12 prefabs, rolls 0 and 1
			// spawn lanes 1 and 2 and roll 2 spawns a special, chosen by a second independent
			// roll; rolls above 2, possible only with more than three entries, spawn nothing.
			RandomCs12 = Random.Range( 0, cs12Spawner.Length );
			if(RandomCs12<2)
			{
				RandomC1 = Random.Range(0, c1Spawners.Length);
				Instantiate (c1Spawners[RandomC1],lP_Parent.transform.position, c1Spawners[RandomC1].transform.rotation);
				RandomC2 = Random.Range(0, c2Spawners.Length);
				Instantiate (c2Spawners[RandomC2],lP_Parent.transform.position, c2Spawners[RandomC2].transform.rotation);
			}
			else if (RandomCs12 ==2)
			{
				RandomEspecial=Random.Range(0, cs12Spawner.Length);
				print("Especial número "+ RandomEspecial+" C 1-2");
				Instantiate (cs12Spawner[RandomEspecial],lP_Parent.transform.position, cs12Spawner[RandomEspecial].transform.rotation);
			}
		}
		else if (carril3On==true)
		{
			RandomCs13 = Random.Range( 0, cs13Spawner.Length );
			// Same scheme cut at 6: with eight cs13 prefabs, rolls 0 to 5 spawn lanes 1 to 3 and
			// rolls 6 and 7 a special; six or fewer entries never reach the special branch.
			if(RandomCs13<6)
			{
				RandomC1 = Random.Range(0, c1Spawners.Length);
				Instantiate (c1Spawners[RandomC1],lP_Parent.transform.position, c1Spawners[RandomC1].transform.rotation);
				RandomC2 = Random.Range(0, c2Spawners.Length);
				Instantiate (c2Spawners[RandomC2],lP_Parent.transform.position, c2Spawners[RandomC2].transform.rotation);
				RandomC3 = Random.Range(0, c3Spawners.Length);
				Instantiate (c3Spawners[RandomC3],lP_Parent.transform.position, c3Spawners[RandomC3].transform.rotation);	

			}
			else if (RandomCs13 >5)
			{
				RandomEspecial=Random.Range(0, cs13Spawner.Length);
				print("Especial número "+ RandomEspecial+" C 1-3");
				Instantiate (cs13Spawner[RandomEspecial],lP_Parent.transform.position, cs13Spawner[RandomEspecial].transform.rotation);
			}
		}
		else if (carril4On==true)
		{
			RandomCs14 = Random.Range( 0, cs14Spawner.Length );
			// Same scheme cut at 12, spawning all four lanes on rolls 0 to 11.
			if(RandomCs14<12)
			{
				RandomC1 = Random.Range(0, c1Spawners.Length);
				Instantiate (c1Spawners[RandomC1],lP_Parent.transform.position, c1Spawners[RandomC1].transform.rotation);
				RandomC2 = Random.Range(0, c2Spawners.Length);
				Instantiate (c2Spawners[RandomC2],lP_Parent.transform.position, c2Spawners[RandomC2].transform.rotation);
				RandomC3 = Random.Range(0, c3Spawners.Length);
				Instantiate (c3Spawners[RandomC3],lP_Parent.transform.position, c3Spawners[RandomC3].transform.rotation);	
				RandomC4 = Random.Range(0, c4Spawners.Length);
				Instantiate (c4Spawners[RandomC4],lP_Parent.transform.position, c4Spawners[RandomC4].transform.rotation);
			}
			else if (RandomCs14 >11)
			{
				RandomEspecial=Random.Range(0, cs14Spawner.Length);
				print("Especial número "+ RandomEspecial+" C 1-4");
				Instantiate (cs14Spawner[RandomEspecial],lP_Parent.transform.position, cs14Spawner[RandomEspecial].transform.rotation);
			}
		}
		else
		{
			RandomC1 = Random.Range(0, c1Spawners.Length);
			print (RandomC1);
			Instantiate (c1Spawners[RandomC1],lP_Parent.transform.position, c1Spawners[RandomC1].transform.rotation);
		}
	}
		
	//Skill de salto, utiliza el cambio al instrumento sax
	public void CharacterSkillA()
	{
		// onAir blocks another jump; it is set here and not cleared in this class. The string
		// passed to StartCoroutine must match the coroutine name on InstrumentoPlaying, so
		// renaming it there still compiles but stops the call from working.
		if (onAir==false)
		{
			cambiador.GetComponent<InstrumentoPlaying>().StartCoroutine("cambioASaxo");
			onAir=true;
			Nanda.GetComponent<Animator>().SetBool("Saxo", true);
			// Impulse mode adds Impulso as instant upward momentum, so the rise speed is Impulso
			// divided by the rigidbody's mass.
			rb.AddForce(0, Impulso, 0, ForceMode.Impulse);
			cambiador.GetComponent<InstrumentoPlaying>().CambioASaxo();
			
		}
	}
	
	//Skill de deslice utiliza el cambio al instrumento Keytar
	public void CharacterSkillB()
	{
		// OnKnees stays true during TimeDash's 1 s wait, so no new slide starts until the previous
		// one ends.
		if (OnKnees==false)
		{
			StartCoroutine(TimeDash());
			cambiador.GetComponent<InstrumentoPlaying>().CambioAKeytar();
		}
	}
	
	//Skill de golpear utiliza el cambio al instrumento guitarra, cambia a la guitarra y baja los gauges
	public void CharacterSkillC()
	{
		// Each strike needs and spends 10 points, e.g. 25 leaves 15. The rays are cast here at
		// once and again 0.05 s later inside Guitarr.
		if(playerR.GetComponent<Player_Triggers>().Score>=10)
		{
			// StartCoroutine runs Guitarr up to its first yield before returning, so the music
			// switch and animation begin before these ray checks.
			StartCoroutine(Guitarr());
			CheckMid();
			CheckBot();
			CheckTop();
			playerR.GetComponent<Player_Triggers>().Score-=10;
			playerR.GetComponent<Player_Triggers>().ShowScoreText();
		}
	}
	
	// Coroutines and Timers
	IEnumerator Guitarr()
	{
		cambiador.GetComponent<InstrumentoPlaying>().StartCoroutine("cambioAGuitarra");
		cambiador.GetComponent<InstrumentoPlaying>().CambioAGuitar();
		Nanda.GetComponent<Animator>().SetBool("Guitarr", true);
		// After the short wait the rays are cast a second time, which can catch notes that have
		// moved into a ray, and then the animation bool is cleared.
		yield return new WaitForSeconds (0.05f);
			CheckMid();
			CheckBot();
			CheckTop();
		Nanda.GetComponent<Animator>().SetBool("Guitarr", false);

	}
	
	IEnumerator TimeDash()
	{
		cambiador.GetComponent<InstrumentoPlaying>().StartCoroutine("cambioAKeytar");
		OnKnees=true;
		Nanda.GetComponent<Animator>().SetBool("Keytar", true);
		// Taken in pairs, these lines flip the capsule once and the box once, so the two colliders
		// swap enabled states for the slide.
		CapsuleCol.enabled = !CapsuleCol.enabled;
		BoxCol.enabled = (BoxCol.enabled);
		Debug.Log("Capsula Desactivada");
		CapsuleCol.enabled = (CapsuleCol.enabled);
		BoxCol.enabled = !BoxCol.enabled;
		Debug.Log("Capsula Activada");
		// After 1 s the same two flips run again, putting both colliders back as they were.
		yield return new WaitForSeconds (1f);
		CapsuleCol.enabled = (CapsuleCol.enabled);
		BoxCol.enabled = !BoxCol.enabled;
		Debug.Log("Capsula Activada");
		CapsuleCol.enabled = !CapsuleCol.enabled;
		BoxCol.enabled = (BoxCol.enabled);
		Debug.Log("Capsula Desctivada");
		OnKnees=false;
		Nanda.GetComponent<Animator>().SetBool("Keytar", false);
		
	}
	//Physics
	void CheckBot()
	{
		Vector3 direccion = (puntoFinalBot.transform.position - puntoInicialBot.transform.position);
		RaycastHit hit;
		// Raycast without a distance has no length limit, so a note past the end point still
		// counts; only the first collider along the ray is tested.
		if (Physics.Raycast(puntoInicialBot.transform.position, direccion, out hit)) 
		{
			if(hit.collider.tag == "Nota Negra") 
			{
				Debug.Log("He tocado algo Abajo");
				// Destroy takes effect at the end of the frame, so hit.transform can still place
				// ps_Rock on the next line.
				Destroy(hit.transform.gameObject);
				Instantiate(ps_Rock, hit.transform.position, hit.transform.rotation);
			}
			else if(hit.collider.tag == null) 
			{
				Debug.Log("Nada Abajo");
				
			}
		}
	}
	
	/// <summary>
	/// Same check as CheckBot, on the middle ray.
	/// </summary>
	void CheckMid()
	{
		Vector3 direccion = (puntoFinalMid.transform.position - puntoInicialMid.transform.position);
		RaycastHit hit;
		if (Physics.Raycast(puntoInicialMid.transform.position, direccion, out hit)) 
		{
			if(hit.collider.tag == "Nota Negra") 
			{
				Debug.Log("He tocado algo En Medio");
				Destroy(hit.transform.gameObject);
				Instantiate(ps_Rock, hit.transform.position, hit.transform.rotation);
			}
			else if(hit.collider.tag == null) 
			{
				Debug.Log("Nada Mid");
				
			}
		}
	}

	/// <summary>
	/// Same check as CheckBot, on the top ray.
	/// </summary>
	void CheckTop()
	{
		Vector3 direccion = (puntoFinalTop.transform.position - puntoInicialTop.transform.position);
		RaycastHit hit;
		if (Physics.Raycast(puntoInicialTop.transform.position, direccion, out hit)) 
		{
			if(hit.collider.tag == "Nota Negra") 
			{
				Debug.Log("He tocado algo Arriba");
				Destroy(hit.transform.gameObject);
				Instantiate(ps_Rock, hit.transform.position, hit.transform.rotation);
			}
			else if(hit.collider.tag == null) 
			{
				Debug.Log("Nada Arriba");
				
			}
		}
	}
}
