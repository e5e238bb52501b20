// Hace la parte del reproductor de Unity: carga el nivel 0 y corre cuadros según lo que se escribe, una línea a la vez.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program {

	/// <summary>
	/// Each word on an input line that matches one of these names is pressed as a button. The press
	/// is cleared at the end of the first frame run for that line, so the game sees it for one
	/// frame only.
	/// </summary>
	static readonly string[] botones = { "Start", "Back", "Jump1", "Disparo1", "Jump2", "Disparo2" };
	/// <summary>
	/// These are the weapon child objects, checked in this order. The first one whose
	/// SpriteRenderer is enabled is printed as the player's weapon, or nothing is printed if none
	/// is enabled.
	/// </summary>
	static readonly string[] armas = { "pistola", "bomba", "rasho", "melee" };

	static int Main () {
		Escenas.Registrar();
		Application.LoadLevel(0);
		Console.WriteLine("Botones: Start Back Jump1 Disparo1 Jump2 Disparo2, tecla: Escape, ejes: Horizontal1=-1..1 Horizontal2=-1..1, y los segundos a correr.");
		string linea;
		while ((linea = Console.ReadLine()) != null) {
			float segundos = 0;
			// Each word is tried in turn: a button, then Escape, then an axis written as
			// name=value, and last a number of seconds.
			foreach (string palabra in linea.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				string[] eje = palabra.Split('=');
				if (botones.Contains(palabra)) {
					Input.PressButton(palabra);
				} else if (palabra == "Escape") {
					Input.PressKey(KeyCode.Escape);
				} else if (eje.Length == 2 && (eje[0] == "Horizontal1" || eje[0] == "Horizontal2") && float.TryParse(eje[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float valor)) {
					Input.SetAxis(eje[0], valor);
				} else if (!float.TryParse(palabra, NumberStyles.Float, CultureInfo.InvariantCulture, out segundos)) {
					Console.WriteLine("palabra desconocida: " + palabra);
				}
			}
			// Seconds are turned into 60 Hz frames, with at least one frame. For example, 0.5
			// gives 30 frames, and a line with no number gives 1 frame.
			int cuadros = Math.Max(1, (int) Math.Round(segundos * 60));
			// The run stops early if a frame quits the game.
			for (int i = 0; i < cuadros && Application.isPlaying; i++) Application.Frame(1f / 60);
			if (!Application.isPlaying) {
				Console.WriteLine("el juego se cerró");
				return 0;
			}
			Estado();
		}
		Console.WriteLine("fin de la entrada");
		return 0;
	}

	static void Estado () {
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "nivel {0}, t = {1:F2} s", Application.loadedLevel, Time.time));
		foreach (TextMesh texto in Object.FindObjectsOfType<TextMesh>()) Console.WriteLine("  " + texto.name + ": " + texto.text);
		// Objects with no parent are grouped by name. A name used once shows its position, and a
		// repeated name shows its count, such as "x3".
		var raices = Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).GroupBy(t => t.name);
		Console.WriteLine("  " + string.Join(", ", raices.Select(g => g.Count() == 1 ? g.Key + " " + g.First().position : g.Key + " x" + g.Count())));
		// Enemy bodies also carry Jugador_Control, so only objects tagged Player are reported
		// here.
		foreach (Jugador_Control jugador in Object.FindObjectsOfType<Jugador_Control>().Where(j => j.gameObject.tag == "Player")) {
			string arma = armas.FirstOrDefault(a => jugador.transform.FindChild(a).GetComponent<SpriteRenderer>().enabled);
			Console.WriteLine("  " + jugador.name + " " + jugador.transform.position + " vida " + jugador.vida + " arma " + arma);
		}
	}
}
