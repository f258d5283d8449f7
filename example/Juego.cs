using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene "Juego", built in code the way the Unity scene joins the scripts, each field set as
/// its inspector would set it. The Manager comes first, so its Start runs before the others.
/// </summary>
public static class Juego
{
	// The Z of lanes 1 to 4, as in Button_Controller.
	public static readonly float[] carriles = { -21.2f, -18.6f, -16.17f, -13.7f };

	public static void Construir()
	{
		var manager = new GameObject("Manager_Controller");
		var bc = manager.AddComponent<Button_Controller>();
		manager.AddComponent<Scene_script_Controller>();
		bc.lP_Parent = new GameObject("LP");
		bc.lP_Parent.AddComponent<LP_Rotation>();
		bc.Impulso = 7;
		bc.velLerp = 0.1f;

		// The player target, its body and the ray points ahead of the body, towards the coming notes.
		bc.playerRef = new GameObject("Player");
		bc.playerRef.transform.position = new Vector3(0, 1.25f, carriles[0]);
		bc.playerR = Hijo("PlayerR", bc.playerRef, 0, -0.25f);
		bc.playerR.AddComponent<Rigidbody>();
		bc.playerR.AddComponent<CapsuleCollider>();
		var agachado = bc.playerR.AddComponent<BoxCollider>();
		agachado.center = new Vector3(0, -0.5f, 0);
		agachado.enabled = false;
		bc.puntoInicialBot = Hijo("Bot", bc.playerRef, 0.7f, -0.75f);
		bc.puntoFinalBot = Hijo("BotFin", bc.playerRef, 1.7f, -0.75f);
		bc.puntoInicialMid = Hijo("Mid", bc.playerRef, 0.7f, -0.25f);
		bc.puntoFinalMid = Hijo("MidFin", bc.playerRef, 1.7f, -0.25f);
		bc.puntoInicialTop = Hijo("Top", bc.playerRef, 0.7f, 0.55f);
		bc.puntoFinalTop = Hijo("TopFin", bc.playerRef, 1.7f, 0.55f);
		bc.nextPos = new GameObject("NextPos");
		bc.Nanda = new GameObject("Nanda");
		bc.Nanda.AddComponent<Animator>();

		// The floor under the lanes, with the "Ground" trigger at its top.
		var suelo = new GameObject("Suelo") { tag = "Ground" };
		suelo.transform.position = new Vector3(0, -0.5f, -17.5f);
		suelo.AddComponent<BoxCollider>().size = new Vector3(4, 1, 12);
		var pisada = suelo.AddComponent<BoxCollider>();
		pisada.isTrigger = true;
		pisada.center = new Vector3(0, 0.5f, 0);
		pisada.size = new Vector3(4, 0.2f, 12);

		// Prefabs: a low note (a jump clears it) and a high one (a dash clears it) for each lane.
		var shader = Shader.Find("Standard");
		var materiales = new[] { "Nota 5", "Nota 10", "Nota 15", "Nota Negra" }.Select(n => new Material(shader) { name = n }).ToArray();
		GameObject Ola(params (int carril, float altura, float angulo)[] notas)
		{
			var raiz = new GameObject("Ola");
			raiz.AddComponent<LP_Rotation>();
			raiz.AddComponent<Autodestroy>();
			foreach (var (carril, altura, angulo) in notas)
			{
				var nota = new GameObject("Nota");
				var tipo = nota.AddComponent<Nota_Type>();
				(tipo.note5, tipo.note10, tipo.note15, tipo.noteBlack) = (materiales[0], materiales[1], materiales[2], materiales[3]);
				nota.AddComponent<MeshRenderer>();
				nota.AddComponent<BoxCollider>().isTrigger = true;
				nota.transform.SetParent(raiz.transform);
				// The record turns the note through angulo degrees to the lane's player spot.
				nota.transform.position = Quaternion.Euler(0, -angulo, 0) * new Vector3(0, altura, carriles[carril]);
			}
			return GameObject.Prefab(raiz);
		}
		GameObject[] Carril(int c) => new[] { Ola((c, 0.6f, 70)), Ola((c, 1.8f, 70)) };
		bc.c1Spawners = Carril(0);
		bc.c2Spawners = Carril(1);
		bc.c3Spawners = Carril(2);
		bc.c4Spawners = Carril(3);
		bc.cs12Spawner = Enumerable.Repeat(Ola((0, 0.6f, 70), (1, 1.8f, 90)), 3).ToArray();
		bc.cs13Spawner = Enumerable.Repeat(Ola((0, 1.8f, 90), (1, 0.6f, 70), (2, 1.8f, 90)), 8).ToArray();
		bc.cs14Spawner = Enumerable.Repeat(Ola((0, 0.6f, 70), (1, 1.8f, 90), (2, 0.6f, 70), (3, 1.8f, 90)), 13).ToArray();
		GameObject Estallido(string nombre)
		{
			var efecto = new GameObject(nombre);
			efecto.AddComponent<Autodestroy>();
			return GameObject.Prefab(efecto);
		}
		bc.ps_Rock = Estallido("ps_Rock");

		// The song: four tracks of three sources each, the riff, and the face and hand glows.
		bc.cambiador = new GameObject("Cambiador");
		var ip = bc.cambiador.AddComponent<InstrumentoPlaying>();
		ip.escena = manager;
		ip.player = manager;
		ip.Scorer = bc.playerR;
		(ip.saxo, ip.guitarra, ip.keytar) = (new GameObject("BrilloSaxo"), new GameObject("BrilloGuitarra"), new GameObject("BrilloKeytar"));
		(ip.saxoHand, ip.keytarHand, ip.guitarHand) = (new GameObject("ManoSaxo"), new GameObject("ManoKeytar"), new GameObject("ManoGuitarra"));
		new[] { ip.saxoHand, ip.keytarHand, ip.guitarHand }.ToList().ForEach(mano => mano.SetActive(false));
		(ip.Pista1, ip.Pista1Sax, ip.Pista1Key, ip.Pista1Guit) = Pista(1);
		(ip.Pista2, ip.Pista2Sax, ip.Pista2Key, ip.Pista2Guit) = Pista(2);
		(ip.Pista3, ip.Pista3Sax, ip.Pista3Key, ip.Pista3Guit) = Pista(3);
		(ip.Pista4, ip.Pista4Sax, ip.Pista4Key, ip.Pista4Guit) = Pista(4);
		ip.Riff = bc.cambiador.AddComponent<AudioSource>();
		(ip.Sax, ip.Key, ip.Guit) = (new AudioClip { name = "Riff Sax" }, new AudioClip { name = "Riff Key" }, new AudioClip { name = "Riff Guit" });

		// The menus and the player's own script.
		var pt = bc.playerR.AddComponent<Player_Triggers>();
		(pt.Nanda, pt.Payerr) = (bc.Nanda, bc.cambiador);
		(pt.menu_Hud, pt.menu_Pause, pt.menu_GameOver) = (new GameObject("HUD"), new GameObject("Pausa"), new GameObject("GameOver"));
		pt.ScoreText = Hijo("ScoreText", pt.menu_Hud, 0, 0).AddComponent<Text>();
		pt.ScoreText.text = "00";
		(pt.pS_Pink, pt.pS_Blue, pt.pS_Orange) = (Estallido("pS_Pink"), Estallido("pS_Blue"), Estallido("pS_Orange"));
	}

	static GameObject Hijo(string nombre, GameObject padre, float x, float y)
	{
		var hijo = new GameObject(nombre);
		hijo.transform.SetParent(padre.transform);
		hijo.transform.localPosition = new Vector3(x, y, 0);
		return hijo;
	}

	static (GameObject, AudioSource, AudioSource, AudioSource) Pista(int n)
	{
		var pista = new GameObject("Pista" + n);
		AudioSource Fuente(string instrumento)
		{
			var fuente = pista.AddComponent<AudioSource>();
			fuente.clip = new AudioClip { name = $"Pista {n} {instrumento}" };
			return fuente;
		}
		return (pista, Fuente("Sax"), Fuente("Key"), Fuente("Guit"));
	}
}
