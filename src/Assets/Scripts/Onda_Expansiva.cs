/*
 * Expanding blast that shakes both player cameras on spawn and grows its scale each frame until it
 * passes anchoOnda, then destroys itself. It kills enemies and vulnerable players it touches.
 */
using UnityEngine;

public class Onda_Expansiva : MonoBehaviour {

	public float rap;
	public float anchoOnda;
	public int jugador;

	void Start () 
	{	
		Invoke ("Explotar", 5);
		GameObject aux = null;
		aux = GameObject.Find ("Camera_P1");
		Shake s1 = aux.GetComponent<Shake> ();
		s1.DoShake ();
		aux = GameObject.Find ("Camera_P2");
		Shake s2 = aux.GetComponent<Shake> ();
		s2.DoShake ();
		// Each step adds a tenth of the final width; for example, anchoOnda 10 gives rap 1, so a
		// wave starting at scale 1 is destroyed when x reaches 11.
		this.rap = 0.1f * anchoOnda;
	}
		
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Malo")
		{
			if(col.transform.parent != null)
			{
				// Removes the enemy's parent, taking the whole group, and scores for the owner
				// only while that player still exists.
				Destroy(col.transform.parent.gameObject);
				
				if (jugador == 1 && GameObject.Find ("Jugador1") != null)
				{
					Jugador_Control.puntaje_1++;
				}
				
				if (jugador == 2 && GameObject.Find ("Jugador2") != null)
				{
					Jugador_Control.puntaje_2++;    
				}
			}

				
				
		}


		if(col.gameObject.tag == "Player")
		{ 
			if(col.gameObject.GetComponent<Jugador_Control>().num_player == 1)
			{
				if(col.gameObject.GetComponent<Fisica_Jugador>().es_vulnerable == true)
				{

					Destroy(col.gameObject);
					Generador_Malos.murio_jugador_1 = true; 
				}
			}

			if(col.gameObject.GetComponent<Jugador_Control>().num_player == 2)
			{
				if(col.gameObject.GetComponent<Fisica_Jugador>().es_vulnerable == true)
				{

					Destroy(col.gameObject);
					Generador_Malos.murio_jugador_2 = true;
				}
			}
		}
	}

	void Update()
	{
		Explotar ();
	}
	
	void Explotar()
	{
		float x = transform.localScale.x + rap;
		float y = transform.localScale.y + rap;
		transform.localScale = new Vector3 (x, y);

		if(x > anchoOnda)
		{
			Destroy(this.gameObject);
		}
	}


}
