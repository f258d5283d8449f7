/*
 * Drives the game through the same commands as the console, on the engine stub, so time moves only
 * with "wait", in steps of 0.02 s. The constructor seeds Random with 7 before building the scene,
 * so random picks repeat on every run, and keeps the four components the tests read. Some tests
 * set the score or spawn waves by hand to reach a state at once, and timed events are bracketed by
 * one wait ending just before them and one just after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, through the scene that example/ builds, pressing what the typed
/// commands press. Each test loads the scene afresh, paused, as the game starts.
/// </summary>
public class JuegoTests
{
	readonly Button_Controller bc;
	readonly Player_Triggers pt;
	readonly InstrumentoPlaying ip;
	readonly Animator anim;

	public JuegoTests()
	{
		Random.InitState(7);
		// Time.time is never reset, so the reload carries the clock over and tests measure from a
		// saved start time rather than from zero.
		Program.Empezar();
		bc = GameObject.Find("Manager_Controller").GetComponent<Button_Controller>();
		pt = bc.playerR.GetComponent<Player_Triggers>();
		ip = bc.cambiador.GetComponent<InstrumentoPlaying>();
		anim = bc.Nanda.GetComponent<Animator>();
	}

	static void Pulsar(string comando) => Program.Comando(comando);
	static Nota_Type[] Notas() => Object.FindObjectsOfType<Nota_Type>();
	/// <summary>
	/// The record "LP" also has LP_Rotation, hence the minus one: one wave gives 2 found and a
	/// count of 1.
	/// </summary>
	static int Olas() => Object.FindObjectsOfType<LP_Rotation>().Length - 1;

	// The lane that a note turns through, from its distance to the record's axis.
	static int Carril(Nota_Type nota)
	{
		var p = nota.transform.position;
		// Turning about y keeps a note's distance from the axis, so a lane-2 note at z -18.6 stays
		// 18.6 away at any angle: 18.6 + -18.6 = 0 gives index 1, lane 2; no match gives -1 + 1 =
		// 0.
		return Array.FindIndex(Juego.carriles, z => Math.Abs(Math.Sqrt(p.x * p.x + p.z * p.z) + z) < 0.05) + 1;
	}

	void Marcar(int score)
	{
		pt.Score = score;
		// ShowScoreText runs without a step and is enough for both the text and bc.actualLevel to
		// follow the score.
		pt.ShowScoreText();
	}

	[Fact]
	public void ElJuegoEmpiezaEnPausaYResumeLoSuelta()
	{
		Assert.Equal(0, Time.timeScale);
		Assert.True(pt.menu_Pause.activeSelf);
		Assert.False(pt.menu_Hud.activeSelf || pt.menu_GameOver.activeSelf);
		Assert.Equal(1, ip.pistaEnCurso);
		Assert.True(ip.Pista1Sax.isPlaying && ip.Pista1Key.isPlaying && ip.Pista1Guit.isPlaying);
		Assert.Equal((1f, 0f, 0f), (ip.Pista1Sax.volume, ip.Pista1Key.volume, ip.Pista1Guit.volume));
		var inicio = Time.time;
		Pulsar("resume");
		Assert.False(pt.menu_Pause.activeSelf);
		Assert.True(pt.menu_Hud.activeSelf);
		Pulsar("wait 1");
		Assert.Equal(inicio + 1, Time.time, 0.01);
		Pulsar("pause");
		Assert.True(pt.menu_Pause.activeSelf);
		Pulsar("wait 1");
		Assert.Equal(inicio + 1, Time.time, 0.01);
	}

	[Fact]
	public void LasOlasSalenCadaSecuenciaRateConLosCarrilesDelNivel()
	{
		pt.Score = 50;
		Pulsar("resume");
		// The first wave is out after one step; the second comes between 2.50 and 2.56 s after
		// resume.
		Pulsar("wait 0.02");
		Assert.Equal(1, Olas());
		Assert.Equal(1, Carril(Notas().Single()));
		Pulsar("wait 2.48");
		Assert.Equal(1, Olas());
		Pulsar("wait 0.06");
		Assert.Equal(2, Olas());
		for (var nivel = 2; nivel <= 4; nivel++)
		{
			// 100 * nivel - 99 is the lowest score of each level: 101 for 2, 201 for 3, 301 for 4.
			Marcar(100 * nivel - 99);
			for (var i = 0; i < 6; i++)
			{
				var antes = Notas();
				bc.SpawnMeARiver();
				// Each direct spawn must add one note to every lane from 1 up to the level and to
				// no other, in each of six tries.
				Assert.Equal(Enumerable.Range(1, nivel), Notas().Except(antes).Select(Carril).OrderBy(c => c));
			}
		}
	}

	[Fact]
	public void CadaNotaTomaUnTipoConSuMaterialYSuTag()
	{
		for (var i = 0; i < 20; i++)
			bc.SpawnMeARiver();
		// Still paused, so this step only runs Start on the 20 new waves before the checks.
		Pulsar("wait 0.02");
		var tipo = Notas()[0];
		var materiales = new Dictionary<string, Material>
		{
			["Nota 5"] = tipo.note5, ["Nota 10"] = tipo.note10, ["Nota 15"] = tipo.note15, ["Nota Negra"] = tipo.noteBlack,
		};
		Assert.All(Notas(), n => Assert.Same(materiales[n.tag], n.GetComponent<MeshRenderer>().material));
		Assert.Equal(4, Notas().Select(n => n.tag).Distinct().Count());
	}

	[Fact]
	public void ElDiscoLlevaLasNotasAlJugadorYLaOlaSeVaA8s()
	{
		pt.Score = 1000;
		Pulsar("resume");
		Pulsar("wait 0.02");
		var nota = Notas().Single();
		var ola = nota.transform.parent.gameObject;
		var inicio = nota.transform.position;
		Pulsar("wait 1");
		// The record turns the note by 35 degrees about y in one second; girada is what is left
		// between that and where the note is.
		var girada = Quaternion.Euler(0, 35, 0) * inicio - nota.transform.position;
		Assert.True(Math.Abs(girada.x) + Math.Abs(girada.z) < 0.05, girada.ToString());
		Pulsar("wait 1");
		Assert.NotEqual(1000, pt.Score);
		Pulsar("wait 5.96");
		Assert.True(ola);
		// The wave came out at the first step, so it is still there 7.96 s later and gone by 8.02
		// s.
		Pulsar("wait 0.06");
		Assert.False(ola);
	}

	[Fact]
	public void ElJugadorSubeHastaElCarrilDelNivelYBajaAlPrimero()
	{
		Pulsar("resume");
		for (var nivel = 1; nivel <= 4; nivel++)
		{
			Marcar(100 * nivel - 99);
			for (var i = 0; i < 4; i++)
				Pulsar("up");
			// Four presses stop at the level's lane, so at level 2 the player stays at lane 2 and
			// a second later stands at z -18.6, within 0.1.
			Assert.Equal(nivel, bc.carril);
			Pulsar("wait 1");
			Assert.Equal(Juego.carriles[nivel - 1], bc.playerRef.transform.position.z, 0.1);
			for (var i = 0; i < 4; i++)
				Pulsar("down");
			Assert.Equal(1, bc.carril);
			Assert.Equal(Juego.carriles[0], bc.nextPos.transform.position.z);
		}
	}

	[Fact]
	public void TocarUnaNotaSumaSuValorYUnaNegraResta10()
	{
		pt.Score = 30;
		Pulsar("resume");
		Pulsar("wait 0.02");
		for (var i = 0; i < 3; i++)
			Object.Instantiate(bc.c1Spawners[0], bc.lP_Parent.transform.position, Quaternion.identity);
		Pulsar("wait 0.02");
		var tags = new[] { "Nota 5", "Nota 10", "Nota 15", "Nota Negra" };
		foreach (var (nota, tag) in Notas().Zip(tags))
			nota.tag = tag;
		Pulsar("wait 2");
		// 30 + 5 + 10 + 15 - 10 = 50; the notes that add are removed with their effects, while the
		// black one stays.
		Assert.Equal("50", pt.ScoreText.text);
		Assert.Equal(new[] { "Nota Negra" }, Notas().Select(n => n.tag));
		Assert.All(new[] { "pS_Pink", "pS_Blue", "pS_Orange" }, e => Assert.NotNull(GameObject.Find(e)));
		Assert.True(anim.GetBool("Touch"));
		Pulsar("wait 0.5");
		Assert.False(anim.GetBool("Touch"));
	}

	[Fact]
	public void ElMarcadorSeMuestraConSuFormatoYAbreNivelesEnSusUmbrales()
	{
		// Scores under 10 get a leading zero, thousands are split by a space, and 101, 201 and 301
		// open levels 2, 3 and 4.
		var casos = new[] { (5, "05", 1), (100, "100", 1), (101, "101", 2), (200, "200", 2), (201, "201", 3), (300, "300", 3), (301, "301", 4), (1234, "1 234", 4), (12345, "12 345", 4) };
		foreach (var (score, texto, nivel) in casos)
		{
			Marcar(score);
			Assert.Equal((texto, nivel), (pt.ScoreText.text, bc.actualLevel));
		}
	}

	[Fact]
	public void LaCancionSigueAlNivelYPasados400EsUnaPistaAlAzar()
	{
		Pulsar("resume");
		Marcar(101);
		Pulsar("wait 0.02");
		Assert.Equal(2, ip.pistaEnCurso);
		Assert.True(ip.Pista2Sax.isPlaying && !ip.Pista1Sax.isPlaying);
		Assert.Equal((1f, 0f, 0f), (ip.Pista2Sax.volume, ip.Pista2Key.volume, ip.Pista2Guit.volume));
		// Past 400 the track is drawn at random from 1 to 3, and only that track's object is left
		// active.
		Marcar(401);
		Assert.InRange(ip.pistaEnCurso, 1, 3);
		Assert.Equal(new[] { "Pista" + ip.pistaEnCurso }, new[] { ip.Pista1, ip.Pista2, ip.Pista3, ip.Pista4 }.Where(p => p.activeSelf).Select(p => p.name));
		// The random track takes the sax mix once, then keeps a skill's mix over the following steps.
		Pulsar("wait 0.02");
		Assert.Equal(1f, new[] { ip.Pista1Sax, ip.Pista2Sax, ip.Pista3Sax }[ip.pistaEnCurso - 1].volume);
		Pulsar("dash");
		Pulsar("wait 0.1");
		Assert.Equal(1f, new[] { ip.Pista1Key, ip.Pista2Key, ip.Pista3Key }[ip.pistaEnCurso - 1].volume);
	}

	[Fact]
	public void UnaNotaNegraBajoCeroTerminaElJuego()
	{
		pt.Score = 5;
		Pulsar("resume");
		var inicio = Time.time;
		Pulsar("wait 0.04");
		// 5 - 10 = -5 is shown as "0", and game over sets timeScale to 0, so the clock stops
		// before the 2 s wait ends.
		Notas().Single().tag = "Nota Negra";
		Pulsar("wait 2");
		Assert.Equal("0", pt.ScoreText.text);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Time.time < inicio + 2);
		Assert.False(pt.menu_Hud.activeSelf);
		Assert.True(pt.menu_GameOver.activeSelf);
		Assert.False(ip.Pista1Sax.isPlaying || ip.Pista1Key.isPlaying || ip.Pista1Guit.isPlaying);
		Assert.DoesNotContain(new[] { ip.Pista1, ip.Pista2, ip.Pista3, ip.Pista4 }, p => p.activeSelf);
		Assert.False(anim.GetBool("Touch"));
	}

	[Fact]
	public void ElSaltoConSaxoSoloDesdeElSuelo()
	{
		Pulsar("resume");
		Pulsar("wait 0.1");
		ip.CambioAGuitar();
		var cuerpo = bc.playerR.GetComponent<Rigidbody>();
		var suelo = cuerpo.transform.position.y;
		Pulsar("jump");
		Assert.True(bc.onAir && anim.GetBool("Saxo"));
		Assert.Same(ip.Sax, ip.Riff.clip);
		Assert.True(ip.Riff.isPlaying);
		Assert.Equal((1f, 0f), (ip.Pista1Sax.volume, ip.Pista1Guit.volume));
		Assert.True(ip.saxoHand.activeSelf && !ip.saxo.activeSelf);
		Pulsar("wait 0.3");
		Assert.True(cuerpo.transform.position.y > suelo + 1);
		var subida = cuerpo.velocity.y;
		Pulsar("jump");
		Assert.Equal(subida, cuerpo.velocity.y);
		// The sax hand gives way to the glow between 1.48 and 1.52 s after the jump, by which time
		// the body has landed.
		Pulsar("wait 1.18");
		Assert.True(ip.saxoHand.activeSelf && !ip.saxo.activeSelf);
		Pulsar("wait 0.04");
		Assert.True(!ip.saxoHand.activeSelf && ip.saxo.activeSelf);
		Assert.False(bc.onAir || anim.GetBool("Saxo"));
		Assert.Equal(suelo, cuerpo.transform.position.y, 0.01);
	}

	[Fact]
	public void ElDashConKeytarCambiaDeColliderUnSegundo()
	{
		Pulsar("resume");
		var capsula = bc.playerR.GetComponent<CapsuleCollider>();
		var caja = bc.playerR.GetComponent<BoxCollider>();
		Pulsar("dash");
		Assert.True(bc.OnKnees && anim.GetBool("Keytar"));
		Assert.True(!capsula.enabled && caja.enabled);
		Assert.Same(ip.Key, ip.Riff.clip);
		Assert.Equal((0f, 1f), (ip.Pista1Sax.volume, ip.Pista1Key.volume));
		Assert.True(ip.keytarHand.activeSelf && !ip.keytar.activeSelf);
		Pulsar("wait 0.6");
		// A second dash at 0.6 s does not extend the first: the knees still end between 0.96 and
		// 1.02 s after it.
		Pulsar("dash");
		Assert.True(!capsula.enabled && caja.enabled);
		Pulsar("wait 0.36");
		Assert.True(bc.OnKnees && !capsula.enabled);
		Pulsar("wait 0.06");
		Assert.False(bc.OnKnees || anim.GetBool("Keytar"));
		Assert.True(capsula.enabled && !caja.enabled);
		Assert.True(!ip.keytarHand.activeSelf && ip.keytar.activeSelf);
	}

	[Fact]
	public void ElGolpeConGuitarraRompeLaNotaNegraDeDelante()
	{
		Marcar(5);
		Pulsar("smash");
		Assert.Equal(5, pt.Score);
		Assert.False(anim.GetBool("Guitarr") || ip.Riff.isPlaying);
		Marcar(30);
		// Turned 60 degrees, the wave puts its note, placed 70 degrees back, 10 degrees short of
		// the player's spot, and the paused game keeps it there.
		Object.Instantiate(bc.c1Spawners[0], bc.lP_Parent.transform.position, Quaternion.Euler(0, 60, 0));
		Pulsar("wait 0.02");
		var nota = Notas().Single();
		nota.tag = "Nota Negra";
		Pulsar("smash");
		Assert.False(nota);
		Assert.NotNull(GameObject.Find("ps_Rock"));
		Assert.Equal("20", pt.ScoreText.text);
		Assert.True(anim.GetBool("Guitarr") && ip.guitarHand.activeSelf);
		Assert.Same(ip.Guit, ip.Riff.clip);
		Assert.Equal((0f, 1f), (ip.Pista1Sax.volume, ip.Pista1Guit.volume));
		Pulsar("resume");
		Pulsar("wait 0.06");
		Assert.False(anim.GetBool("Guitarr"));
	}

	[Fact]
	public void LosMenusCarganEscenasAbrenElEnlaceYSalen()
	{
		var manager = bc.gameObject;
		// An unknown scene leaves everything as it was; loading "Juego" again destroys the old
		// manager and builds a new one.
		Pulsar("scene Nada");
		Assert.True(manager);
		Pulsar("scene Juego");
		Assert.False(manager);
		Assert.True(GameObject.Find("Manager_Controller"));
		var consola = Console.Out;
		var salida = new StringWriter();
		Console.SetOut(salida);
		Pulsar("twitter");
		Console.SetOut(consola);
		Assert.Contains("www.twitter.com/Example_Studio", salida.ToString());
		Pulsar("quit");
		Assert.True(Application.quitRequested);
	}
}
