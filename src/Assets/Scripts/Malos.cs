/*
 * Steers two child characters, Malo1 and Malo2, by writing the same values into their
 * Jugador_Control inputs. A repeating timer flips a coin every 2.5 seconds between patrolling and
 * following a player. Following lasts one second before DejarSeguimiento clears it. While
 * following, both copy a randomly chosen player's inputs, and choosing a target also schedules a
 * short jump.
 */
using UnityEngine;
using System.Collections;

public class Malos : MonoBehaviour {

	Fisica_Jugador fisica1;
	Fisica_Jugador fisica2;
	ControlArma arma1;
	ControlArma arma2;
	Jugador_Control jugador1;
	Jugador_Control jugador2;
	bool sigue_a_jugador = false;
	GameObject target = null;
	bool saltando = false;

	void Start()
	{
		fisica1 = transform.FindChild ("Malo1").gameObject.GetComponent<Fisica_Jugador> ();
		fisica2 = transform.FindChild ("Malo2").gameObject.GetComponent<Fisica_Jugador> ();
		arma1 = transform.FindChild ("Malo1").gameObject.GetComponent<ControlArma> ();
		arma2 = transform.FindChild ("Malo2").gameObject.GetComponent<ControlArma> ();
		jugador1 = transform.FindChild ("Malo1").gameObject.GetComponent<Jugador_Control> ();
		jugador2 = transform.FindChild ("Malo2").gameObject.GetComponent<Jugador_Control> ();

		InvokeRepeating ("CambiarSeguimiento", 0f, 2.5f);
	}

	void CambiarSeguimiento()
	{
		// Integer Range excludes the upper bound, so r is 0 or 1, giving even odds of following.
		int r = Random.Range (0, 2);
		if (r == 0)
			sigue_a_jugador = true;
		else
			sigue_a_jugador = false;

		if (sigue_a_jugador)
		{
			Invoke("DejarSeguimiento", 1f);
		}
	}

	void DejarSeguimiento()
	{
		sigue_a_jugador = false;
		target = null;
	}

	void Update()
	{
		if (sigue_a_jugador == false)
		{
			// Both characters turn on Malo1's right-side collision only: they walk right until
			// Malo1 touches something, then left while that contact lasts.
			if (fisica1.colision_a_derecha == true)
			{	
				jugador1.input_x = -1;
				jugador2.input_x = -1;
			}
			else
			{
				jugador1.input_x = 1;
				jugador2.input_x = 1;
			}
		}
		else if (target != null)
		{
			jugador1.input_x = target.GetComponent<Jugador_Control> ().input_x;
			jugador2.input_x = target.GetComponent<Jugador_Control> ().input_x;

			jugador1.input_salto = target.GetComponent<Jugador_Control> ().input_salto;
			jugador2.input_salto = target.GetComponent<Jugador_Control> ().input_salto;
		}
		//por si muere el target
		else
		{
			// With no target, a new one is picked every frame; if the chosen player no longer
			// exists, target stays null and the pick repeats next frame.
			AsignarTarget();
		}
	}

	void AsignarTarget()
	{
		int r = Random.Range (0, 2);
		if (r == 0)
		{
			if (GameObject.Find ("Jugador1"))
				target = GameObject.Find ("Jugador1");
		}
		else
		{
			if (GameObject.Find ("Jugador2"))
				target = GameObject.Find ("Jugador2");
		}

		if (saltando == false)
		{
			float func_time = Random.Range (1, 2f);
			// The float overload of Range makes the jump fire after 1 to 2 seconds.
			Invoke ("Saltar", func_time);
		}

	}	

	void Saltar()
	{
		saltando = true;

		jugador1.input_salto = true;
		jugador2.input_salto = true;
		StartCoroutine ("Dejar_Salto");
	}

	IEnumerator Dejar_Salto()
	{
		yield return new WaitForSeconds (0.01f);

		saltando = false;
		jugador1.input_salto = false;
		jugador2.input_salto = false;
	}
}
