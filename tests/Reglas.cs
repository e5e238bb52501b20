// Las reglas y ramas en que se apoyan los trabajos.
using UnityEngine;
using Xunit;

/// <summary>
/// The Partida constructor runs before each test here. It registers the scenes again and resets the
/// scores and death flags, so no test depends on what an earlier one left behind.
/// </summary>
public class Reglas : Partida {

	[Fact]
	public void Escape_cierra_el_juego_en_el_menu_y_en_la_arena () {
		Application.LoadLevel(0);
		Correr(0.1f);
		Input.PressKey(KeyCode.Escape);
		Correr(0.02f);
		Assert.False(Application.isPlaying);

		// Escape left isPlaying false, so it is set back here. Otherwise the arena assertion below
		// would pass even if Escape did nothing there.
		Application.isPlaying = true;
		Arena();
		Input.PressKey(KeyCode.Escape);
		Correr(0.02f);
		Assert.False(Application.isPlaying);
		Assert.True(Jugador_Control.saliendoApp);
	}

	[Fact]
	public void Cada_segundo_malo_el_generador_acorta_1_s_hasta_llegar_a_2 () {
		Arena();
		Generador_Malos generador = Generador();
		generador.tiempo_generacion = 4;
		// Starting from 4, the time drops by 1 after the 2nd and 4th enemies. From then on it
		// stays at 2.
		float[] esperado = { 4, 3, 3, 2, 2, 2, 2 }; // tras el malo 1, 2, ... 7
		for (int malos = 1; malos <= 7; malos++) {
			// This waits up to 600 frames (10 s) for each new enemy. Raices counts only root
			// objects, so the two child bodies of each enemy are not counted.
			for (int i = 0; i < 600 && Raices("malo(Clone)").Length < malos; i++) Correr(1f / 60);
			Assert.Equal(malos, Raices("malo(Clone)").Length);
			Assert.Equal(esperado[malos - 1], generador.tiempo_generacion);
		}
	}

	[Fact]
	public void En_el_aire_contra_la_pared_Jump_lo_empuja_hacia_afuera () {
		Arena();
		GameObject jugador = Jugador(1);
		Poner(jugador, 22);
		Correr(0.1f); // tocó el piso: puede volver a saltar en la pared
		Poner(jugador, 1.9f, -9); // en el aire, donde lo deja caminar contra la pared izquierda
		jugador.GetComponent<Fisica_Jugador>().direccion_h = -1;
		Correr(0.05f);
		Assert.True(jugador.GetComponent<Fisica_Jugador>().wall_jump);
		Input.PressButton("Jump1");
		Correr(0.05f);
		// Facing the left wall, Jump must push the player right (positive x) and up.
		Assert.True(jugador.rigidbody2D.velocity.x > 0);
		Assert.True(jugador.rigidbody2D.velocity.y > 0);
	}

	[Fact]
	public void La_bala_mata_al_otro_jugador_si_es_vulnerable_y_el_tirador_pierde_2 () {
		Arena();
		Tirador(21, 1);
		GameObject otro = Jugador(2);
		Poner(otro, 26);
		// While not vulnerable, the bullet must vanish without killing player 2.
		otro.GetComponent<Fisica_Jugador>().es_vulnerable = false;
		Input.PressButton("Disparo1");
		Correr(0.3f);
		Assert.False(otro == null); // parpadea: la bala se pierde
		Assert.Null(GameObject.Find("bullet(Clone)"));

		otro.GetComponent<Fisica_Jugador>().es_vulnerable = true;
		Poner(otro, 26);
		// The score starts at 5 so the 2-point loss shows as 3. Scores are kept at zero or above,
		// so starting at 0 would hide the loss.
		Jugador_Control.puntaje_1 = 5;
		Input.PressButton("Disparo1");
		Correr(0.3f);
		// This uses UnityEngine.Object's overloaded ==, which is true once the object has been
		// destroyed.
		Assert.True(otro == null);
		Assert.Equal(3, Jugador_Control.puntaje_1);
		Assert.NotNull(Jugador(2)); // reapareció
	}
}
