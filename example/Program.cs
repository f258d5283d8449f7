/*
 * Runs the game from a console: Main either shows how MaterialFactory caches materials or starts
 * the Juego scene, then turns each typed line into a button press with Comando and prints Estado
 * after it. Comando and Estado look up the manager by name on every call, so they need a loaded
 * scene that still has an active "Manager_Controller". Time moves only through Application.Step,
 * which Empezar, "scene" and "wait" call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: it does the host's part that Unity does, loading the scene, running the loop and
/// turning typed commands into the presses of the game's buttons.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "materials")
		{
			Materiales(args.Skip(1));
			return;
		}
		Empezar();
		Console.WriteLine(Estado());
		string linea;
		// quitRequested is tested before reading, so after "quit" the loop ends without waiting
		// for another line.
		while (!Application.quitRequested && (linea = Console.ReadLine()) != null)
		{
			Comando(linea);
			Console.WriteLine(Estado());
		}
	}

	// Loads "Juego" as Unity loads the first scene, and runs the step that starts its scripts.
	public static void Empezar()
	{
		SceneManager.Register("Juego", Juego.Construir);
		SceneManager.LoadScene("Juego");
		Application.Step();
	}

	public static void Comando(string linea)
	{
		// Only the first space splits, so a scene name keeps its spaces; an empty line gives one
		// empty part and reaches the default case.
		var partes = linea.Trim().Split(' ', 2);
		var manager = GameObject.Find("Manager_Controller");
		var bc = manager.GetComponent<Button_Controller>();
		var menu = manager.GetComponent<Scene_script_Controller>();
		var pt = bc.playerR.GetComponent<Player_Triggers>();
		switch (partes[0])
		{
			case "resume": pt.Resume(); break;
			case "pause": pt.PauseGame(); break;
			case "up": bc.ChangeCarrilUp(); break;
			case "down": bc.ChangeCarrilDown(); break;
			case "jump": bc.CharacterSkillA(); break;
			case "dash": bc.CharacterSkillB(); break;
			case "smash": bc.CharacterSkillC(); break;
			case "twitter": menu.Twitter(); break;
			case "quit": menu.Quit(); break;
			case "scene" when partes.Length > 1:
				menu.GoToScene(partes[1]);
				// The engine starts the new scene's scripts on its next step.
				Application.Step();
				break;
			// The number is read in the invariant culture, as "0.5"; a missing or unreadable one
			// falls to the default case.
			case "wait" when partes.Length > 1 && float.TryParse(partes[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var segundos):
				// "wait 1" runs 1 / 0.02 = 50 steps; while timeScale is 0 each step still starts
				// new scripts but moves no time.
				for (var i = 0; i < Math.Round(segundos / Time.fixedDeltaTime); i++)
					Application.Step();
				break;
			default: Console.WriteLine("Unknown command: " + linea); break;
		}
	}

	public static string Estado()
	{
		var bc = GameObject.Find("Manager_Controller").GetComponent<Button_Controller>();
		var pt = bc.playerR.GetComponent<Player_Triggers>();
		var ip = bc.cambiador.GetComponent<InstrumentoPlaying>();
		var animator = bc.Nanda.GetComponent<Animator>();
		// Reads the playing track's sources by field name: pistaEnCurso 2 gives Pista2Sax,
		// Pista2Key and Pista2Guit; a number with no such field gives null, which is dropped.
		var fuentes = new[] { "Sax", "Key", "Guit" }.Select(i => (i, (AudioSource)typeof(InstrumentoPlaying).GetField("Pista" + ip.pistaEnCurso + i)?.GetValue(ip)))
			.Where(f => f.Item2 != null).Select(f => $"{f.i} {f.Item2.volume}{(f.Item2.isPlaying ? " playing" : "")}");
		string Activos(params GameObject[] objetos) => string.Join(" ", objetos.Where(o => o.activeSelf).Select(o => o.name));
		// Counts notes by tag in name order, as "Nota 10 x1, Nota 5 x2".
		var notas = UnityEngine.Object.FindObjectsOfType<Nota_Type>().GroupBy(n => n.tag).OrderBy(g => g.Key).Select(g => $"{g.Key} x{g.Count()}");
		return string.Format(CultureInfo.InvariantCulture,
			"t={0:F2} score={1} level={2} lane={3} pos={4} onAir={5} OnKnees={6} | notes: {7} | track {8}: {9} | glow: {10} | anim: {11} | menus: {12}",
			Time.time, pt.ScoreText.text, bc.actualLevel, bc.carril, bc.playerRef.transform.position, bc.onAir, bc.OnKnees,
			string.Join(", ", notas), ip.pistaEnCurso, string.Join(", ", fuentes),
			Activos(ip.saxo, ip.guitarra, ip.keytar, ip.saxoHand, ip.keytarHand, ip.guitarHand),
			string.Join(" ", new[] { "Saxo", "Keytar", "Guitarr", "Touch" }.Where(animator.GetBool)),
			Activos(pt.menu_Hud, pt.menu_Pause, pt.menu_GameOver));
	}

	// What a caller of MaterialFactory does: one material per shader, shared until Dispose.
	static void Materiales(IEnumerable<string> nombres)
	{
		var factory = new MaterialFactory();
		var hechos = new List<(string nombre, Material material)>();
		foreach (var nombre in nombres)
		{
			// A name that Get rejects with ArgumentException is printed with its message and not
			// kept.
			try
			{
				var material = factory.Get(nombre);
				Console.WriteLine($"{nombre}: {material.name}; second Get gives the same material: {ReferenceEquals(factory.Get(nombre), material)}");
				hechos.Add((nombre, material));
			}
			catch (ArgumentException e)
			{
				Console.WriteLine($"{nombre}: {e.Message}");
			}
		}
		// Dispose comes first so the second loop shows each kept material destroyed or not, and
		// whether Get then makes a new one.
		factory.Dispose();
		foreach (var (nombre, material) in hechos)
			Console.WriteLine($"{nombre}: after Dispose destroyed: {material == null}; a new Get gives a fresh one: {!ReferenceEquals(factory.Get(nombre), material)}");
	}
}
