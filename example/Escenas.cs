// Las dos escenas del juego armadas en código, con arte en blanco: hace la parte del reproductor de Unity,
// que las carga de sus archivos. La configuración de Unity que el código supone está toda aquí.
using System.Reflection;
using UnityEngine;

public static class Escenas {

	public const int capa_piso = 8;
	public const int capa_onda = 22;
	const float lado = 1.5f; // lado de una baldosa

	static GameObject hueso;
	static GameObject humo;
	static GameObject bala;
	static GameObject bomba;
	static GameObject casquillo;

	public static void Registrar () {
		Application.levels = new System.Action[] { Menu, Arena };

		// Qué capas se tocan (en Unity, en la configuración del proyecto)
		for (int a = 0; a < 32; a++) {
			for (int b = 0; b < 32; b++) Physics2D.IgnoreLayerCollision(a, b, false);
		}
		// un jugador nunca toca sus balas ni sus bombas
		Physics2D.IgnoreLayerCollision(10, 12);
		Physics2D.IgnoreLayerCollision(10, 20);
		Physics2D.IgnoreLayerCollision(11, 13);
		Physics2D.IgnoreLayerCollision(11, 21);
		// el jugador 1 y sus balas tocan al cuerpo 14 de un malo, el jugador 2 y las suyas al 15
		Physics2D.IgnoreLayerCollision(10, 15);
		Physics2D.IgnoreLayerCollision(12, 15);
		Physics2D.IgnoreLayerCollision(11, 14);
		Physics2D.IgnoreLayerCollision(13, 14);
		Physics2D.IgnoreLayerCollision(14, 15);
		// la onda expansiva toca un solo cuerpo de cada malo: un punto por malo, como las balas
		Physics2D.IgnoreLayerCollision(capa_onda, 15);
	}

	static void Menu () {
		GameObject camara = new GameObject("Main Camera");
		camara.AddComponent<Camera>();
		camara.AddComponent<Controlador_Main_Menu>();
	}

	static void Arena () {
		Objeto("tiempo", 0, 0).AddComponent<TextMesh>();
		Objeto("puntos_jugador_1", 0, 0).AddComponent<TextMesh>();
		Objeto("puntos_jugador_2", 0, 0).AddComponent<TextMesh>();
		GameObject controlador = Objeto("Controlador", 0, 0);
		controlador.AddComponent<AudioSource>();
		controlador.AddComponent<Controlador>();

		hueso = GameObject.CreatePrefab("hueso");
		hueso.AddComponent<SpriteRenderer>();
		hueso.AddComponent<Rigidbody2D>();
		Arte(hueso.AddComponent<Huesos>());
		humo = GameObject.CreatePrefab("anim_salto");
		humo.AddComponent<SpriteRenderer>();
		casquillo = GameObject.CreatePrefab("casquillo");
		casquillo.AddComponent<SpriteRenderer>();
		casquillo.AddComponent<Rigidbody2D>();
		Arte(casquillo.AddComponent<Casquillo>());
		bala = GameObject.CreatePrefab("bullet");
		bala.AddComponent<SpriteRenderer>();
		BoxCollider2D caja_bala = bala.AddComponent<BoxCollider2D>();
		caja_bala.size = new Vector2(0.3f, 0.3f);
		caja_bala.isTrigger = true;
		bala.AddComponent<Bullet>().vel_bullet = 20;
		GameObject onda = GameObject.CreatePrefab("onda_expansiva");
		onda.layer = capa_onda;
		onda.AddComponent<BoxCollider2D>().isTrigger = true;
		onda.AddComponent<Onda_Expansiva>().anchoOnda = 6;
		bomba = GameObject.CreatePrefab("bomba_tiempo");
		bomba.AddComponent<SpriteRenderer>();
		bomba.AddComponent<Rigidbody2D>();
		bomba.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		bomba.AddComponent<Bomba_Tiempo>().onda_expansiva = onda;

		Objeto("PuntoInicial", 0, 0);
		GeneradorNivel nivel = Objeto("GeneradorNivel", 0, 0).AddComponent<GeneradorNivel>();
		nivel.cantidadFilas = 20;
		nivel.cantidadColumnas = 36;
		nivel.piso_1 = Piso("piso_1");
		nivel.piso_2 = Piso("piso_2");
		Arte(nivel);

		GameObject jug_1 = Jugador(1);
		GameObject jug_2 = Jugador(2);
		GameObject jugador1 = (GameObject) Object.Instantiate(jug_1, new Vector3(4 * lado, -4 * lado), Quaternion.identity);
		jugador1.name = "Jugador1";
		GameObject jugador2 = (GameObject) Object.Instantiate(jug_2, new Vector3(31 * lado, -4 * lado), Quaternion.identity);
		jugador2.name = "Jugador2";
		Camara(jugador1, 1);
		Camara(jugador2, 2);

		Generador_Malos malos = Objeto("Generador_Malos", 17.5f * lado, -3 * lado).AddComponent<Generador_Malos>();
		malos.malo = Malo();
		malos.jug_1 = jug_1;
		malos.jug_2 = jug_2;
		malos.tiempo_generacion = 5;

		GameObject power_up = GameObject.CreatePrefab("power_up");
		GameObject caja = Hijo(power_up, "caja", 0, 0);
		caja.tag = "Coleccionable";
		caja.AddComponent<SpriteRenderer>();
		caja.AddComponent<BoxCollider2D>();
		GameObject generador = Objeto("Generador_Power_ups", 0, 0);
		generador.AddComponent<Generador_Power_ups>().power_up = power_up;
		// en el piso, donde ningún nivel tiene plataformas bajas
		Hijo(generador, "pto_1", 13 * lado, -27.25f);
		Hijo(generador, "pto_2", 17.5f * lado, -27.25f);
		Hijo(generador, "pto_3", 22 * lado, -27.25f);
	}

	static GameObject Objeto (string nombre, float x, float y) {
		GameObject objeto = new GameObject(nombre);
		objeto.transform.position = new Vector3(x, y);
		return objeto;
	}

	static GameObject Hijo (GameObject padre, string nombre, float x, float y) {
		GameObject hijo = new GameObject(nombre);
		hijo.transform.parent = padre.transform;
		hijo.transform.localPosition = new Vector3(x, y);
		return hijo;
	}

	// Arte en blanco: cada campo Sprite del script recibe un sprite con el nombre del campo
	static void Arte (MonoBehaviour script) {
		foreach (FieldInfo campo in script.GetType().GetFields()) {
			if (campo.FieldType == typeof(Sprite)) campo.SetValue(script, new Sprite(campo.Name));
		}
	}

	static GameObject Piso (string nombre) {
		GameObject piso = GameObject.CreatePrefab(nombre);
		piso.layer = capa_piso;
		piso.AddComponent<SpriteRenderer>();
		piso.AddComponent<BoxCollider2D>().size = new Vector2(lado, lado);
		return piso;
	}

	static GameObject Jugador (int num) {
		GameObject jug = GameObject.CreatePrefab("jug_" + num);
		jug.tag = "Player";
		jug.layer = 9 + num;
		// el arma alcanza el piso, al otro jugador y al cuerpo del malo que este jugador toca
		Cuerpo(jug, num, 6, 1 << capa_piso | 1 << (12 - num) | 1 << (13 + num));
		Hijo(jug, "pistola", 0.6f, 0).AddComponent<SpriteRenderer>();
		Hijo(jug, "bomba", 0.6f, 0).AddComponent<SpriteRenderer>();
		Hijo(jug, "rasho", 0.6f, 0).AddComponent<SpriteRenderer>();
		Hijo(jug, "melee", 0.6f, 0).AddComponent<SpriteRenderer>();
		Hijo(jug, "punto_disparo", 1.2f, 0);
		return jug;
	}

	static GameObject Malo () {
		GameObject malo = GameObject.CreatePrefab("malo");
		malo.AddComponent<Malos>();
		for (int i = 1; i <= 2; i++) {
			GameObject cuerpo = Hijo(malo, "Malo" + i, 0, 0);
			cuerpo.tag = "Malo";
			cuerpo.layer = 13 + i;
			Cuerpo(cuerpo, 0, 3, 0);
		}
		return malo;
	}

	// Lo que tienen un jugador y cada cuerpo de un malo
	static void Cuerpo (GameObject cuerpo, int num, float velocidad, int capas_arma) {
		cuerpo.AddComponent<SpriteRenderer>();
		cuerpo.AddComponent<Animator>();
		cuerpo.AddComponent<Rigidbody2D>();
		cuerpo.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 2.4f);
		cuerpo.AddComponent<LineRenderer>();
		Fisica_Jugador fisica = cuerpo.AddComponent<Fisica_Jugador>();
		fisica.num_player = num;
		fisica.direccion_h = num == 2 ? -1 : 1; // mirando al centro
		fisica.layers = 1 << capa_piso;
		Jugador_Control control = cuerpo.AddComponent<Jugador_Control>();
		control.num_player = num;
		control.velocidad_x = velocidad;
		control.altura_salto = 10;
		control.hueso = hueso;
		control.anim_salto = humo;
		ControlArma arma = cuerpo.AddComponent<ControlArma>();
		arma.num_jugador = num;
		arma.layers = capas_arma;
		arma.bullet = bala;
		arma.bomba_tiempo = bomba;
		arma.casquillo = casquillo;
		Arte(arma);
	}

	static void Camara (GameObject jugador, int num) {
		GameObject camara = Objeto("Camera_P" + num, jugador.transform.position.x, jugador.transform.position.y);
		camara.AddComponent<Camera>();
		camara.AddComponent<Shake>();
		Seguimiento_Camara seguimiento = camara.AddComponent<Seguimiento_Camara>();
		seguimiento.target = jugador.transform;
		seguimiento.vel = 15;
		seguimiento.camara = true;
		seguimiento.fondo_1 = Objeto("Fondo_1_" + num, 0, 0);
		seguimiento.fondo_2 = Objeto("Fondo_2_" + num, 0, 0);
		seguimiento.fondo_3 = Objeto("Fondo_3_" + num, 0, 0);
		seguimiento.fondo_1.AddComponent<SpriteRenderer>();
		seguimiento.fondo_2.AddComponent<SpriteRenderer>();
		seguimiento.fondo_3.AddComponent<SpriteRenderer>();
	}
}
