// Lo que comparten las pruebas: cargan los niveles de example/ y corren cuadros como el programa.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// La escena del motor es una sola: las pruebas corren de a una.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for every test. The engine keeps one scene and its static fields between tests, so each
/// constructor puts back what an earlier test may have changed.
/// </summary>
public abstract class Partida {

	protected const float piso = -26.55f; // altura de un cuerpo de pie en el piso
	/// <summary>
	/// Indexed by modo_disparo - 1: mode 1 is pistola, mode 4 is melee.
	/// </summary>
	protected static readonly string[] armas = { "pistola", "bomba", "rasho", "melee" };

	protected Partida () {
		Escenas.Registrar();
		// The Escape test leaves isPlaying false and the pause test can leave timeScale at 0;
		// either would carry into the next test.
		Application.isPlaying = true;
		Time.timeScale = 1;
		Jugador_Control.puntaje_1 = 0;
		Jugador_Control.puntaje_2 = 0;
		Generador_Malos.murio_jugador_1 = false;
		Generador_Malos.murio_jugador_2 = false;
	}

	protected static void Correr (float segundos) {
		// Fixed 60 frames per second, rounded, never fewer than one: 0.05 s is 3 frames, 0.001 s
		// is still 1.
		for (int i = 0; i < Math.Max(1, (int) Math.Round(segundos * 60)); i++) Application.Frame(1f / 60);
	}

	// La arena tras un segundo, sin power-ups y sin más malos que los que ponga la prueba.
	protected static void Arena () {
		Application.LoadLevel(1);
		Correr(1);
		// Pushes the next spawn far off so only the malos a test creates are present.
		Generador().tiempo_generacion = 1000;
		foreach (Transform t in Raices("power_up(Clone)")) Object.Destroy(t.gameObject);
	}

	/// <summary>
	/// Only root objects with this exact name; instances carry the "(Clone)" suffix.
	/// </summary>
	protected static Transform[] Raices (string nombre) =>
		Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name == nombre).ToArray();

	protected static Generador_Malos Generador () => GameObject.Find("Generador_Malos").GetComponent<Generador_Malos>();
	protected static GameObject Jugador (int num) => GameObject.Find("Jugador" + num);
	protected static string Texto (string nombre) => GameObject.Find(nombre).GetComponent<TextMesh>().text;
	protected static SpriteRenderer Hijo (GameObject padre, string nombre) => padre.transform.FindChild(nombre).GetComponent<SpriteRenderer>();

	// Pone un cuerpo quieto en (x, y); por defecto de pie en el piso, entre x = 19 y 33, donde ningún nivel tiene plataformas bajas.
	protected static void Poner (GameObject cuerpo, float x, float y = piso) {
		cuerpo.transform.position = new Vector3(x, y);
		// Cleared so motion from earlier frames doesn't carry to the new spot.
		cuerpo.rigidbody2D.velocity = Vector2.zero;
	}

	protected static GameObject Malo (float x) =>
		(GameObject) Object.Instantiate(Generador().malo, new Vector3(x, piso), Quaternion.identity);

	// El jugador 1 en x mirando a la derecha, con el arma dada.
	protected static GameObject Tirador (float x, int modo) {
		GameObject jugador = Jugador(1);
		Poner(jugador, x);
		jugador.GetComponent<Fisica_Jugador>().direccion_h = 1;
		ControlArma arma = jugador.GetComponent<ControlArma>();
		arma.modo_disparo = modo;
		// Called after modo_disparo is set, so it assigns the new weapon.
		arma.Asignar_Arma();
		return jugador;
	}
}
