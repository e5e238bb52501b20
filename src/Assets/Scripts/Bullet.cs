/*
 * Projectile that moves every frame along a set direction and is destroyed on its first trigger
 * contact or after five seconds. Hitting an enemy destroys the enemy's parent and credits the
 * shooter, chosen by layer (12 is player one, 13 is player two). Hitting a vulnerable player
 * destroys them, flags the death on Generador_Malos and takes two points from the other player if
 * that player still exists.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	//variables constantes
	public float vel_bullet;

	//variables publicas
	[HideInInspector]
	public Vector2 direccion;
	
	// Use this for initialization
	void Start () {
		Invoke ("Destruir", 5f);
	}

	void OnTriggerEnter2D(Collider2D col){
		//si choco con un enemigo
		if (col.gameObject.tag == "Malo" ){		
			if (col.transform.parent )
			{
				Destroy(col.transform.parent.gameObject);
				if (gameObject.layer == 12 && GameObject.Find("Jugador1")){
					Jugador_Control.puntaje_1 ++;	
				}
				if (gameObject.layer == 13 && GameObject.Find("Jugador2")){
					Jugador_Control.puntaje_2 ++;
				}
			}
		}
		
		if (col.gameObject.tag == "Player" ){
			//choco contra el jugador 1
			if( col.gameObject.GetComponent<Jugador_Control>().num_player == 1 && col.gameObject.GetComponent<Fisica_Jugador>().es_vulnerable){
				Destroy(col.gameObject);
				Generador_Malos.murio_jugador_1 = true;
				if (GameObject.Find("Jugador2")){
					Jugador_Control.puntaje_2 -= 2;
				}
			}
			//choco contra el jugador 2
			if( col.gameObject.GetComponent<Jugador_Control>().num_player == 2&& col.gameObject.GetComponent<Fisica_Jugador>().es_vulnerable){
				Destroy(col.gameObject);
				Generador_Malos.murio_jugador_2 = true;
				if (GameObject.Find("Jugador1")){
					Jugador_Control.puntaje_1 -= 2;
				}
			}
		}
		// Runs for every contact, so the bullet is removed even when it touches something that
		// scores nothing.
		Destruir ();
	}

	// Update is called once per frame
	void Update () {
		// direccion is set by the shooter right after Instantiate; its length scales the speed,
		// since it is not normalized here.
		transform.Translate( direccion * vel_bullet * Time.deltaTime);
		
	}

	void Destruir () {
		Destroy(gameObject);
	}
}
