// Una prueba por trabajo del juego, por los niveles de example/ y el ciclo del motor.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test runs the scenes from Escenas through Correr at 60 frames a second. Arena() gives the
/// arena after one second, with enemy spawning pushed 1000 s away and the starting power-up
/// removed.
/// </summary>
public class Trabajos : Partida {

	[Fact]
	public void Menu_Start_muestra_la_pantalla_y_5_s_despues_carga_la_arena () {
		Application.LoadLevel(0);
		Correr(0.1f);
		Input.PressButton("Start");
		Correr(0.1f);
		// After Start, the menu camera's culling mask is 1, so it renders only layer 0.
		Assert.Equal(1, GameObject.Find("Main Camera").GetComponent<Camera>().cullingMask);
		// 0.1 + 4.8 = 4.9 s after Start the menu is still loaded. By 5.1 s the arena is loaded.
		Correr(4.8f);
		Assert.Equal(0, Application.loadedLevel);
		Correr(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Reloj_cuenta_el_minuto_y_luego_borra_los_puntajes_y_recarga_la_arena () {
		Arena();
		GameObject controlador = GameObject.Find("Controlador");
		Assert.True(controlador.GetComponent<AudioSource>().isPlaying);
		Correr(1.5f);
		Assert.Matches(@"^2:\d+$", Texto("tiempo"));
		// The score is set to 5 so the reset to 0 after the reload can be seen.
		Jugador_Control.puntaje_1 = 5;
		Correr(59);
		// The old controller is destroyed by the reload, and a fresh one is built in its place.
		Assert.True(controlador == null);
		Assert.NotNull(GameObject.Find("Controlador"));
		Assert.Equal(0, Jugador_Control.puntaje_1);
	}

	[Fact]
	public void Start_pausa_y_reanuda_y_Back_borra_los_puntajes_y_recarga () {
		Arena();
		AudioSource musica = GameObject.Find("Controlador").GetComponent<AudioSource>();
		Input.PressButton("Start");
		Correr(0.1f);
		string tiempo = Texto("tiempo");
		// While paused, timeScale is 0. Time.time must not advance and the clock text must stay
		// frozen.
		float t = Time.time;
		Correr(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(musica.mute);
		Assert.Equal(t, Time.time);
		Assert.Equal(tiempo, Texto("tiempo"));
		Input.PressButton("Start");
		Correr(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(musica.mute);
		Assert.True(Time.time > t);

		// The old player is kept so that its destruction proves Back reloaded the scene.
		GameObject jugador = Jugador(1);
		Jugador_Control.puntaje_1 = 4;
		Jugador_Control.puntaje_2 = 6;
		Input.PressButton("Back");
		Correr(0.1f);
		Assert.True(jugador == null);
		Assert.NotNull(Jugador(1));
		Assert.Equal(0, Jugador_Control.puntaje_1);
		Assert.Equal(0, Jugador_Control.puntaje_2);
	}

	[Fact]
	public void Nivel_fondos_de_un_estilo_y_baldosas_de_estilos_distintos () {
		Arena();
		// The first 8 characters of one background's sprite name are taken as the level style.
		// Each background must then be style + "_fondo_" + fondo[6], the digit after "Fondo_". For
		// example, "Fondo_2_1"[6] is '2'.
		string estilo = GameObject.Find("Fondo_1_1").GetComponent<SpriteRenderer>().sprite.name.Substring(0, 8);
		foreach (string fondo in new[] { "Fondo_1_1", "Fondo_1_2", "Fondo_2_1", "Fondo_2_2", "Fondo_3_1", "Fondo_3_2" })
			Assert.Equal(estilo + "_fondo_" + fondo[6], GameObject.Find(fondo).GetComponent<SpriteRenderer>().sprite.name);
		SpriteRenderer[] piso_1 = Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.name == "piso_1(Clone)").ToArray();
		SpriteRenderer[] piso_2 = Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.name == "piso_2(Clone)").ToArray();
		Assert.Equal(piso_1.Length, piso_2.Length);
		// -28.5 is -19 × 1.5: the 20th row, with Escenas' tile side of 1.5. The 36 tiles equal its
		// column count.
		Assert.Equal(36, piso_1.Count(s => s.transform.position.y == -28.5f)); // la última fila de los cinco niveles
		Assert.Single(piso_1.Select(s => s.sprite).Distinct());
		Assert.Single(piso_2.Select(s => s.sprite).Distinct());
		Assert.NotEqual(piso_1[0].sprite.name, piso_2[0].sprite.name);
	}

	[Fact]
	public void Caminar_saltar_y_mirar_hacia_donde_camina () {
		Arena();
		GameObject jugador = Jugador(1);
		Animator animador = jugador.GetComponent<Animator>();
		Poner(jugador, 21, piso + 2); // cae derecho: no camina
		Correr(0.1f);
		Assert.False(animador.GetBool("Caminando"));
		// After 0.6 s in total the player has landed.
		Correr(0.5f);
		Assert.True(jugador.GetComponent<Fisica_Jugador>().grounded);
		Input.SetAxis("Horizontal1", -1);
		Correr(0.1f);
		Assert.True(animador.GetBool("Caminando"));
		Input.SetAxis("Horizontal1", 1);
		Correr(0.3f);
		Assert.True(jugador.transform.position.x > 21.5f);
		// A positive localScale.x means facing right. Walking left flips it negative, as checked
		// below.
		Assert.True(jugador.transform.localScale.x > 0);
		Assert.True(animador.GetBool("Caminando"));
		Poner(jugador, 19.8f); // sin plataformas encima ni a la derecha en ningún nivel
		Input.PressButton("Jump1");
		Correr(0.1f);
		Assert.True(jugador.rigidbody2D.velocity.y > 0);
		// The 6 is the velocidad_x that Escenas gives each player.
		Assert.Equal(4.5f, jugador.rigidbody2D.velocity.x); // en el aire, tres cuartos de 6
		Assert.True(animador.GetBool("Salto"));
		Assert.False(animador.GetBool("Grounded"));
		Assert.NotNull(GameObject.Find("anim_salto(Clone)"));
		Input.SetAxis("Horizontal1", -1);
		Correr(0.05f);
		Assert.True(jugador.transform.localScale.x < 0);
		Input.SetAxis("Horizontal1", 0);
	}

	[Fact]
	public void Puntajes_con_dos_cifras_y_nunca_bajo_cero () {
		Arena();
		// -3 must be raised to 0 within a few frames. The text is zero-padded to two digits, so 7
		// shows as "07" and 12 as "12".
		Jugador_Control.puntaje_1 = -3;
		Jugador_Control.puntaje_2 = 7;
		Correr(0.05f);
		Assert.Equal(0, Jugador_Control.puntaje_1);
		Assert.Equal("00", Texto("puntos_jugador_1"));
		Assert.Equal("07", Texto("puntos_jugador_2"));
		Jugador_Control.puntaje_2 = 12;
		Correr(0.05f);
		Assert.Equal("12", Texto("puntos_jugador_2"));
	}

	[Fact]
	public void Pistola_dispara_bala_y_casquillo_sacude_empuja_y_mata_al_malo () {
		Arena();
		GameObject jugador = Tirador(21, 1);
		GameObject malo = Malo(27);
		Input.PressButton("Disparo1");
		Correr(0.05f);
		Assert.NotNull(GameObject.Find("bullet(Clone)"));
		Assert.Equal("sp_1", GameObject.Find("casquillo(Clone)").GetComponent<SpriteRenderer>().sprite.name);
		// A camera rotation other than identity shows the screen shake.
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Camera_P1").transform.rotation);
		// The shooter faces right, so recoil pushes it to negative x.
		Assert.True(jugador.rigidbody2D.velocity.x < 0);
		Correr(0.5f);
		Assert.True(malo == null);
		Assert.Null(GameObject.Find("bullet(Clone)"));
		Assert.Equal(1, Jugador_Control.puntaje_1);
	}

	[Fact]
	public void Bomba_vuelve_a_la_mano_y_a_los_3_s_explota_sacude_y_destruye_lo_que_alcanza () {
		Arena();
		// Mode 2 is the bomb, which matches armas[1].
		GameObject jugador = Tirador(21, 2);
		Input.PressButton("Disparo1");
		Correr(0.1f);
		GameObject bomba = GameObject.Find("bomba_tiempo(Clone)");
		Assert.NotNull(bomba);
		// The bomb in the hand is hidden while the thrown one is out.
		Assert.False(Hijo(jugador, "bomba").enabled);
		Input.PressButton("Disparo1");
		Correr(0.1f);
		Assert.Single(Raices("bomba_tiempo(Clone)")); // no lanza otra mientras no vuelve
		// By 2.1 s after the throw, the bomb is back in the hand.
		Correr(1.9f);
		Assert.True(Hijo(jugador, "bomba").enabled);
		Correr(0.7f);
		// Making the thrower invulnerable keeps it alive in the blast. The enemy and player 2 are
		// then placed one unit either side of the bomb.
		jugador.GetComponent<Fisica_Jugador>().es_vulnerable = false;
		GameObject malo = Malo(bomba.transform.position.x + 1);
		GameObject otro = Jugador(2);
		Poner(otro, bomba.transform.position.x - 1);
		// This polls up to 30 frames for the wave to appear, then runs one more frame so both
		// cameras have started shaking.
		for (int i = 0; i < 30 && GameObject.Find("onda_expansiva(Clone)") == null; i++) Correr(1f / 60);
		Correr(1f / 60);
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Camera_P1").transform.rotation);
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Camera_P2").transform.rotation);
		Correr(0.5f);
		Assert.True(bomba == null);
		Assert.Null(GameObject.Find("onda_expansiva(Clone)"));
		Assert.True(malo == null);
		Assert.True(otro == null);
		Assert.False(jugador == null);
		// Escenas makes the wave ignore layer 15, so it reaches only one of the enemy's two
		// bodies. The enemy therefore scores a single point.
		Assert.Equal(1, Jugador_Control.puntaje_1);
	}

	[Fact]
	public void Laser_empuja_y_dibuja_el_rayo_hasta_el_malo_y_lo_destruye () {
		Arena();
		GameObject jugador = Tirador(21, 3);
		GameObject malo = Malo(28);
		LineRenderer rayo = jugador.GetComponent<LineRenderer>();
		Input.PressButton("Disparo1");
		Correr(0.05f);
		// The ray must end no farther than the enemy at x 28, whose box is 1.6 wide.
		Assert.InRange(rayo.positions[1].x, 26, 28);
		Assert.True(jugador.rigidbody2D.velocity.x < 0);
		Correr(0.15f);
		Assert.True(malo == null);
		Assert.Equal(1, Jugador_Control.puntaje_1);
		Assert.Contains(rayo.startColor, new[] { Color.yellow, Color.red });
	}

	[Fact]
	public void Melee_gira_la_hoja_y_golpea_al_malo_que_esta_a_menos_de_1 () {
		Arena();
		GameObject jugador = Tirador(21, 4);
		GameObject malo = Malo(22.9f);
		Transform hoja = jugador.transform.FindChild("melee");
		Input.PressButton("Disparo1");
		float giro = 0;
		for (int i = 0; i < 6; i++) {
			Correr(1f / 60);
			// rotation.z is a quaternion component, not an angle. The maximum over six frames
			// catches the peak of the swing.
			giro = Math.Max(giro, hoja.rotation.z);
		}
		Assert.InRange(giro, 0.34f, 0.35f); // sen(20°): 40 grados sobre z
		Correr(0.1f);
		// After the swing, the blade is back at zero to 3 decimals.
		Assert.Equal(0, hoja.rotation.z, 3);
		Assert.True(malo == null);
		Assert.Equal(1, Jugador_Control.puntaje_1);
	}

	[Fact]
	public void Malos_salen_del_generador_caminan_y_se_dan_vuelta_en_la_pared () {
		Arena();
		// The time is lowered for a moment so one enemy appears, then raised again so no more
		// follow.
		Generador().tiempo_generacion = 0.5f;
		Correr(0.05f);
		Generador().tiempo_generacion = 1000;
		GameObject malo = GameObject.Find("malo(Clone)");
		Assert.Equal(Generador().transform.position.x, malo.transform.position.x);
		GameObject cuerpo = malo.transform.FindChild("Malo1").gameObject;
		// The two bodies have separate rigidbodies, so both are moved.
		Poner(cuerpo, 50.9f, -6); // junto a la pared derecha, en el aire
		Poner(malo.transform.FindChild("Malo2").gameObject, 50.9f, -6);
		Correr(1.2f);
		// input_x of -1 means the enemy turned back after reaching the wall.
		Assert.Equal(-1, cuerpo.GetComponent<Jugador_Control>().input_x);
		Assert.True(cuerpo.transform.position.x < 50.5f);
	}

	[Fact]
	public void Tocar_al_malo_quita_vida_y_al_tercer_toque_muere_y_reaparece () {
		Arena();
		GameObject jugador = Jugador(1);
		Jugador_Control control = jugador.GetComponent<Jugador_Control>();
		Fisica_Jugador fisica = jugador.GetComponent<Fisica_Jugador>();
		Poner(jugador, 21);
		// Escenas makes player 1 ignore layer 15 and player 2 ignore layer 14, so each one is hit
		// only by its own body of the enemy.
		Poner(Jugador(2), 24); // el jugador 2 toca el otro cuerpo del malo recién salido
		GameObject malo = Malo(22.5f);
		Correr(0.1f);
		Assert.Equal(2, control.vida);
		Assert.Equal(2, Jugador(2).GetComponent<Jugador_Control>().vida);
		// Player 2 is moved away so it takes no further hits.
		Poner(Jugador(2), 46.5f, -6); // lejos del malo
		Assert.False(fisica.es_vulnerable);
		Assert.True(jugador.rigidbody2D.velocity.y > 0);
		Poner(jugador, 21);
		Poner(malo.transform.FindChild("Malo1").gameObject, 22.5f);
		Correr(0.1f);
		Assert.Equal(2, control.vida); // parpadea: no lo tocan
		Poner(malo.transform.FindChild("Malo1").gameObject, 30);
		Correr(0.5f);
		Assert.True(fisica.es_vulnerable);
		Assert.True(jugador.GetComponent<SpriteRenderer>().enabled);

		// vida is set to 1 so the next touch is the killing one.
		control.vida = 1;
		Poner(jugador, 21);
		Poner(malo.transform.FindChild("Malo1").gameObject, 22.5f);
		Correr(0.1f);
		Assert.True(jugador == null);
		Assert.Equal(3, Raices("hueso(Clone)").Length);
		GameObject nuevo = Jugador(1);
		Assert.Single(Raices("Jugador1"));
		// The generator sits at 17.5 × 1.5 = 26.25, so the respawn lands at x 36.25.
		Assert.Equal(Generador().transform.position.x + 10, nuevo.transform.position.x);
		// The camera must follow the new player object, not the destroyed one.
		Assert.Equal(nuevo.transform, GameObject.Find("Camera_P1").GetComponent<Seguimiento_Camara>().target);
		Correr(5);
		// The three bones are gone within 5 s.
		Assert.Empty(Raices("hueso(Clone)"));
	}

	[Fact]
	public void Power_up_sale_cada_10_s_en_un_punto_y_da_3_puntos_y_otra_arma_o_la_pistola () {
		// The level is loaded directly instead of through Arena(), which would remove the starting
		// power-up counted below.
		Application.LoadLevel(1);
		Correr(0.1f);
		Generador().tiempo_generacion = 1000;
		Transform generador = GameObject.Find("Generador_Power_ups").transform;
		float[] puntos = { generador.FindChild("pto_1").position.x, generador.FindChild("pto_2").position.x, generador.FindChild("pto_3").position.x };
		Assert.Single(Raices("power_up(Clone)"));
		// Ten seconds later a second power-up appears on one of the three spawn points.
		Correr(10);
		Transform[] power_ups = Raices("power_up(Clone)");
		Assert.Equal(2, power_ups.Length);
		Assert.All(power_ups, p => Assert.Contains(p.position.x, puntos));

		// si el arma sorteada es la que tiene, le toca la pistola: en 12 sorteos alguno repite
		GameObject jugador = Jugador(1);
		ControlArma arma = jugador.GetComponent<ControlArma>();
		for (int i = 1; i <= 12; i++) {
			int antes = arma.modo_disparo;
			Poner(jugador, 23);
			// Spawning on the player at x 23 makes the pickup happen on the next frames. The
			// height -27.25 matches the spawn points.
			GameObject power_up = (GameObject) Object.Instantiate(generador.GetComponent<Generador_Power_ups>().power_up, new Vector3(23, -27.25f), Quaternion.identity);
			Correr(0.05f);
			Assert.True(power_up == null);
			// Each pickup adds 3 points, so after i pickups the score is 3 × i.
			Assert.Equal(3 * i, Jugador_Control.puntaje_1);
			Assert.True(arma.modo_disparo != antes || antes == 1);
			// The visible weapon sprite is armas[modo_disparo - 1].
			Assert.True(Hijo(jugador, armas[arma.modo_disparo - 1]).enabled);
		}
	}

	[Fact]
	public void Camaras_siguen_a_su_jugador_y_mueven_sus_fondos () {
		Arena();
		GameObject jugador = Jugador(2);
		Transform camara = GameObject.Find("Camera_P2").transform;
		// Player 2 starts at 31 × 1.5 = 46.5. Moving it to 30 gives a run of about -16.5.
		float inicio = camara.position.x;
		Poner(jugador, 30);
		Correr(3);
		Assert.Equal(jugador.transform.position.x, camara.position.x, 1);
		Assert.Equal(jugador.transform.position.y, camara.position.y, 1);
		float recorrido = camara.position.x - inicio; // los fondos lo siguen, más lento cuanto más lejos
		// The backgrounds start at x 0, so their x is their whole offset. A run of -16.5 puts them
		// at -0.825, -0.4125 and -0.20625.
		Assert.Equal(recorrido / 20, GameObject.Find("Fondo_1_2").transform.position.x, 3);
		Assert.Equal(recorrido / 40, GameObject.Find("Fondo_2_2").transform.position.x, 3);
		Assert.Equal(recorrido / 80, GameObject.Find("Fondo_3_2").transform.position.x, 3);
	}
}
