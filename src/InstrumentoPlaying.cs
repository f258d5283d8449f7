/*
 * Each of four levels has a track object with saxophone, keytar and guitar stems that start
 * together, and the heard instrument is chosen by setting its stem to volume 1 and the others to
 * 0. FixedUpdate watches Button_Controller.actualLevel on player and restarts a track when the
 * level changes, with different handling once Player_Triggers.Score on Scorer reaches 400.
 * Button_Controller calls the capitalised Cambio methods to change the mix, and starts the
 * lower-case cambio coroutines by name to play a riff on the shared Riff source and flash the face
 * and hand objects.
 */
using UnityEngine;
using System.Collections;

public class InstrumentoPlaying : MonoBehaviour 
{

	public GameObject escena;
	public GameObject player;
	public GameObject Scorer;
	
	// Instrumentos a usar en el juego
	// Brillo en la cara en cada pista
	public GameObject saxo;
	public GameObject guitarra;
	public GameObject keytar;
	
	// Pistas e Instrumentos y audios
	// Pista 1
	public GameObject Pista1;
	public AudioSource Pista1Sax;
	public AudioSource Pista1Key;
	public AudioSource Pista1Guit;
	// Pista 2
	public GameObject Pista2;
	public AudioSource Pista2Sax;
	public AudioSource Pista2Key;
	public AudioSource Pista2Guit;
	// Pista 3
	public GameObject Pista3;
	public AudioSource Pista3Sax;
	public AudioSource Pista3Key;
	public AudioSource Pista3Guit;
	// Pista 4
	public GameObject Pista4;
	public AudioSource Pista4Sax;
	public AudioSource Pista4Key;
	public AudioSource Pista4Guit;
	// Audio Source general
	public AudioSource Riff;
	public AudioClip Sax;
	public AudioClip Key;
	public AudioClip Guit;

	// Recoge la pista
	public int pistaEnCurso;
	// Pista al azar de pasados los 400 que ya se puso con la mezcla de saxo
	private int pistaAlAzar;
	
	// Brillo del Play al cambiar el instrumento
	public GameObject saxoHand;
	public GameObject keytarHand;
	public GameObject guitarHand;
	
	void Start () 
	{
		// If this Start runs before Button_Controller's, the inspector value of actualLevel is
		// read here; below 400 points FixedUpdate corrects it on a later step.
		pistaEnCurso=player.GetComponent<Button_Controller>().actualLevel;
		saxo.SetActive(true);
		guitarra.SetActive(false);
		keytar.SetActive(false);
		CambioDePista();
		CambioASaxo();
	}
	
	void FixedUpdate () 
	{
		// Below 400 points the new level's track starts in the saxophone mix. At 400 or more,
		// pistaEnCurso keeps the old level: with level 2 playing, level 3 reached and pistaAlAzar
		// 0, pistaAlAzar becomes 2 and track 2 restarts once, and later steps do nothing because
		// the two values match.
		if(pistaEnCurso!= player.GetComponent<Button_Controller>().actualLevel)
		{
			if(Scorer.GetComponent<Player_Triggers>().Score<400)
			{
				pistaEnCurso= player.GetComponent<Button_Controller>().actualLevel;
				pistaAlAzar=0;
				CambioDePista();
				CambioASaxo();
			}
			else if(pistaAlAzar!=pistaEnCurso)
			{
				pistaAlAzar=pistaEnCurso;
				CambioDePista();
				CambioASaxo();
			}
		}
	}

	// CambioDePista
	public void CambioDePista()
	{
		// Starting all three stems together keeps them aligned. Play on a source that is already
		// playing restarts it, so a level change starts its track from the beginning. Values
		// outside 1 to 4 change nothing.
		if (pistaEnCurso==1)
		{
			Pista1.SetActive(true);
			Pista2.SetActive(false);
			Pista3.SetActive(false);
			Pista4.SetActive(false);
			Pista1Sax.Play();
			Pista1Key.Play();
			Pista1Guit.Play();			
		}
		else if(pistaEnCurso==2)
		{
			Pista1.SetActive(false);
			Pista2.SetActive(true);
			Pista3.SetActive(false);
			Pista4.SetActive(false);
			Pista2Sax.Play();
			Pista2Key.Play();
			Pista2Guit.Play();
		}
		else if(pistaEnCurso==3)
		{
			Pista1.SetActive(false);
			Pista2.SetActive(false);
			Pista3.SetActive(true);
			Pista4.SetActive(false);
			Pista3Sax.Play();
			Pista3Key.Play();
			Pista3Guit.Play();
		}
		else if(pistaEnCurso==4)
		{
			Pista1.SetActive(false);
			Pista2.SetActive(false);
			Pista3.SetActive(false);
			Pista4.SetActive(true);
			Pista4Sax.Play();
			Pista4Key.Play();
			Pista4Guit.Play();
		}
	}
	
	public void CambioASaxo()
	{
		// Only volumes change and the stems keep playing, so switching instruments keeps the
		// song's position.
		if(pistaEnCurso==1)
		{
			Pista1Sax.volume=1f;
			Pista1Key.volume=0f;
			Pista1Guit.volume=0f;
		}
		else if(pistaEnCurso==2)
		{
			Pista2Sax.volume=1f;
			Pista2Key.volume=0f;
			Pista2Guit.volume=0f;
		}
		else if(pistaEnCurso==3)
		{
			Pista3Sax.volume=1f;
			Pista3Key.volume=0f;
			Pista3Guit.volume=0f;
		}
		else if(pistaEnCurso==4)
		{
			Pista4Sax.volume=1f;
			Pista4Key.volume=0f;
			Pista4Guit.volume=0f;
		}
	}
	
	public void  CambioAKeytar()
	{
		if(pistaEnCurso==1)
		{
			Pista1Sax.volume=0f;
			Pista1Key.volume=1f;
			Pista1Guit.volume=0f;
		}
		else if(pistaEnCurso==2)
		{
			Pista2Sax.volume=0f;
			Pista2Key.volume=1f;
			Pista2Guit.volume=0f;
		}
		else if(pistaEnCurso==3)
		{
			Pista3Sax.volume=0f;
			Pista3Key.volume=1f;
			Pista3Guit.volume=0f;
		}
		else if(pistaEnCurso==4)
		{
			Pista4Sax.volume=0f;
			Pista4Key.volume=1f;
			Pista4Guit.volume=0f;
		}
	}
	
	public void CambioAGuitar()
	{
		if(pistaEnCurso==1)
		{
			Pista1Sax.volume=0f;
			Pista1Key.volume=0f;
			Pista1Guit.volume=1f;
		}
		else if(pistaEnCurso==2)
		{
			Pista2Sax.volume=0f;
			Pista2Key.volume=0f;
			Pista2Guit.volume=1f;
		}
		else if(pistaEnCurso==3)
		{
			Pista3Sax.volume=0f;
			Pista3Key.volume=0f;
			Pista3Guit.volume=1f;
		}
		else if(pistaEnCurso==4)
		{
			Pista4Sax.volume=0f;
			Pista4Key.volume=0f;
			Pista4Guit.volume=1f;
		}
	}
	
	//Cambio a saxofono y corrutina para el final de la emision de las canciones.
	public IEnumerator cambioASaxo()
	{
		// Hides all face instruments, replaces Riff's clip (cutting off any riff in progress), and
		// shows the sax after 1.5 s. If two of these coroutines overlap, the one that finishes
		// later decides which face instrument shows.
		saxo.SetActive(false);
		guitarra.SetActive(false);
		keytar.SetActive(false);
		Riff.clip=Sax;
		Riff.Play();
		// The hand glow lasts as long as the wait below.
		StartCoroutine(GoBigSaxo());
		yield return new WaitForSeconds(1.5f);
		saxo.SetActive(true);
		guitarra.SetActive(false);
		keytar.SetActive(false);
	}
	
	public IEnumerator cambioAKeytar()
	{
		saxo.SetActive(false);
		guitarra.SetActive(false);
		keytar.SetActive(false);
		Riff.clip=Key;
		Riff.Play();
		StartCoroutine(GoBigKeytar());
		yield return new WaitForSeconds(1f);
		saxo.SetActive(false);
		guitarra.SetActive(false);
		keytar.SetActive(true);
	}
	
	public IEnumerator cambioAGuitarra()
	{
		saxo.SetActive(false);
		guitarra.SetActive(false);
		keytar.SetActive(false);
		Riff.clip=Guit;
		Riff.Play();
		StartCoroutine(GoBigGuitar());
		yield return new WaitForSeconds(0.8f);
		saxo.SetActive(false);
		guitarra.SetActive(true);
		keytar.SetActive(false);
	}
	
	//Colores de la mano al cambiar de instrumento
	IEnumerator GoBigSaxo()
	{
		saxoHand.SetActive(true);
		yield return new WaitForSeconds (1.5f);
		saxoHand.SetActive(false);
	}
	
	IEnumerator GoBigKeytar()
	{
		keytarHand.SetActive(true);
		yield return new WaitForSeconds (1f);
		keytarHand.SetActive(false);
	}
	
	IEnumerator GoBigGuitar()
	{
		guitarHand.SetActive(true);
		yield return new WaitForSeconds (0.7f);
		guitarHand.SetActive(false);
	}
	
	//Función para desactivar todas las pistas de los instrumentos al acabar el juego
	public void AllMuted()
	{
		// Deactivates the four track objects; Riff and the face and hand objects keep their state.
		Pista1.SetActive(false);
		Pista2.SetActive(false);
		Pista3.SetActive(false);
		Pista4.SetActive(false);
	}
}
