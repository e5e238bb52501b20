/*
 * Per-player weapon with four modes, one picked at random in Start: 1 fires a bullet and ejects a
 * shell, 2 throws a time bomb, 3 fires a laser beam, 4 swings a melee attack checked with
 * raycasts. Asignar_Arma shows the child sprite for the current mode, and Disparar branches on
 * that mode. The disparando flag blocks modes 2 to 4 from firing again until an Invoke or the
 * laser coroutine clears it. Laser and melee hits score like bullets: an enemy's parent is
 * destroyed and the owner gains a point; a vulnerable player is destroyed, flagged dead, and the
 * other player loses two.
 */
using UnityEngine;
using System.Collections;

public class ControlArma : MonoBehaviour {

	public Sprite bullet_1;
    public Sprite bullet_2;
	public Sprite bomba_1;
	public Sprite bomba_2;
	public Sprite melee_1;
	public Sprite melee_2;
	public Sprite laser_1;
	public Sprite laser_2;
	public Sprite casquillo_1;
	public Sprite casquillo_2;


	public GameObject bullet;
	public GameObject bomba_tiempo;
	public GameObject casquillo;
	/// <summary>
	/// Recoil speed, overwritten by each mode before use; it is applied against direccion_h, so
	/// positive values push back and the melee's -5 lunges forward.
	/// </summary>
	public float retroceso;
	/// <summary>
	/// 1 bullet, 2 bomb, 3 laser, 4 melee; Start replaces this initial value with a random pick.
	/// </summary>
	public int modo_disparo=4;
	public int num_jugador;
	/// <summary>
	/// True while a bomb, laser or melee action is cooling down; the bullet mode ignores it.
	/// </summary>
	bool disparando;
	/// <summary>
	/// Shared by the melee sweep and actualizarLargoBeam, so each call overwrites the last ray and
	/// hit.
	/// </summary>
	Ray2D ray;
	RaycastHit2D hit;
	
	LineRenderer lineRenderer;
	public LayerMask layers;

	/// <summary>
	/// The player's own camera, found by name; the bullet mode calls Shake on it.
	/// </summary>
	GameObject camara;

	// Use this for initialization
	void Start () {
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.SetVertexCount (2);
		// The beam starts collapsed to a single point, so nothing shows until Disparar_Rasho moves
		// its end.
		lineRenderer.SetPosition (0, transform.position);
		lineRenderer.SetPosition (1, transform.position);
		lineRenderer.SetWidth(0.1f,0.1f);

		// Only player numbers 1 and 2 get a camera; any other value leaves camara null.
		if(num_jugador == 1 ){
			camara = GameObject.Find("Camera_P1");
		} 
		if(num_jugador == 2){
			camara = GameObject.Find("Camera_P2");
		}

		// With int arguments Random.Range excludes the upper bound, so this yields 1 to 4, one
		// value per mode.
		modo_disparo = Random.Range(1,5);
		Asignar_Arma();

	}

	/// <summary>
	/// Enables just the child sprite matching modo_disparo among pistola, bomba, rasho and melee.
	/// Both player branches do the same thing, and a player number other than 1 or 2, or a mode
	/// outside 1 to 4, changes nothing.
	/// </summary>
	public void Asignar_Arma(){
		if(num_jugador == 1 ){
			switch (modo_disparo)
			{
				case 1:
					transform.FindChild("melee").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("rasho").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("pistola").gameObject.GetComponent<SpriteRenderer>().enabled = true;
					break;
				case 2:
					transform.FindChild("melee").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("pistola").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("rasho").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = true;
					break;
				case 3:
					transform.FindChild("pistola").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("rasho").gameObject.GetComponent<SpriteRenderer>().enabled = true;
					transform.FindChild("melee").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					break;
				case 4:
					transform.FindChild("pistola").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("rasho").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("melee").gameObject.GetComponent<SpriteRenderer>().enabled = true;
					break;
			}
		}
		if(num_jugador == 2 ) {
			switch (modo_disparo)
			{
				case 1:
					transform.FindChild("melee").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("rasho").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("pistola").gameObject.GetComponent<SpriteRenderer>().enabled = true;
					break;
				case 2:
					transform.FindChild("melee").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("pistola").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("rasho").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = true;
					break;
				case 3:
					transform.FindChild("pistola").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("rasho").gameObject.GetComponent<SpriteRenderer>().enabled = true;
					transform.FindChild("melee").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					break;
				case 4:
					transform.FindChild("pistola").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("rasho").gameObject.GetComponent<SpriteRenderer>().enabled = false;
					transform.FindChild("melee").gameObject.GetComponent<SpriteRenderer>().enabled = true;
					break;
			}

		}
	}

	void CambiarSprites(GameObject obj, Sprite nuevo_sprite){
		SpriteRenderer sp = obj.GetComponent<SpriteRenderer>();
        sp.sprite = nuevo_sprite;
	}

	/// <summary>
	/// Fires the current weapon from pto_inicio toward direccion. The bullet mode fires on every
	/// call; the others act only while disparando is false and set it themselves.
	/// </summary>
	public void Disparar (Vector2 direccion, Vector2 pto_inicio){
        //Bala:
		if(modo_disparo == 1){
			Shake cr = camara.GetComponent<Shake>();
			cr.DoShake();
			retroceso = 5;
			// Example: facing right (direccion_h 1) at x velocity 2 with recoil 5 gives 2 + 5·1·-1
			// = -3, a push opposite the facing.
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x + retroceso * GetComponent<Fisica_Jugador>().direccion_h * -1f, GetComponent<Rigidbody2D>().velocity.y  ); 
			
			GameObject ca = Instantiate( casquillo , pto_inicio, Quaternion.identity) as GameObject;					
			ca.GetComponent<Casquillo>().AsignarSprite(num_jugador);
			// The shell flies back against the shot's x direction and upward, spinning.
			ca.GetComponent<Rigidbody2D>().velocity = new Vector2(direccion.x * -2f,10f);	
			ca.GetComponent<Rigidbody2D>().AddTorque(10f);									
			
			GameObject go = Instantiate( bullet , pto_inicio, Quaternion.identity) as GameObject;
					

			// Layer 12 or 13 marks the owner, which Bullet reads to decide whose score to raise.
			if( num_jugador == 1){
				go.gameObject.layer = 12;
			}
			else {
				go.gameObject.layer = 13;
			}
					
			Bullet fisica = go.GetComponent<Bullet>();
			fisica.direccion = direccion;
		}

        //Bomba:
		if(modo_disparo == 2){
			if(!disparando){
				disparando = true;
				retroceso = 0;
				
				GameObject go = Instantiate( bomba_tiempo , pto_inicio, Quaternion.identity) as GameObject;											
				// Hides the held bomb until Volver_a_poder_lanzar shows it again two seconds
				// later; the thrown bomb itself goes off three seconds after Detonar.
				transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = false;           

				Bomba_Tiempo fisica_bomba = go.GetComponent<Bomba_Tiempo>();
				fisica_bomba.jugador = num_jugador;
				
				// Lobbed at five times direccion.x with a small upward speed.
				go.GetComponent<Rigidbody2D>().velocity = new Vector2(direccion.x * 5f,2f);		
				go.GetComponent<Rigidbody2D>().AddTorque(10f);									
				fisica_bomba.Detonar();
				Invoke ("Volver_a_poder_lanzar", 2f);
			}
		}

        //Rashio:    
        if(modo_disparo == 3) {
            if(!disparando){
				disparando = true;
				retroceso = 10;
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x + retroceso * GetComponent<Fisica_Jugador>().direccion_h * -1f, GetComponent<Rigidbody2D>().velocity.y  ); 
				
				// The coroutine clears disparando itself once the beam has ended and its
				// one-second wait is over.
				StartCoroutine("Disparar_Rasho",direccion);
			}
		}
		
		//Melee:
		if (modo_disparo == 4) {
			if(!disparando){	
				// Tilts the melee sprite 40 degrees; Puede_volver_a_pegar turns it back 0.05
				// seconds later and allows the next swing.
				transform.FindChild("melee").Rotate(new Vector3(0 ,0, 40));
				disparando = true;
				retroceso = -5;
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x + retroceso * GetComponent<Fisica_Jugador>().direccion_h * -1f, GetComponent<Rigidbody2D>().velocity.y  );  
				
				// Twelve one-unit rays in the facing direction, starting half a unit ahead and
				// stacked 0.1 apart: for i = 0 the origin is at y - 0.5, for i = 11 at y + 0.6.
				for( int i = 0; i < 12; i ++) {
					float auxiliar = GetComponent<Fisica_Jugador>().direccion_h;
					float origen_x_cri = transform.position.x + 0.5f * auxiliar;
					float origen_y_cri = transform.position.y - 0.5f + 0.1f * i;

					ray = new Ray2D(new Vector2(origen_x_cri, origen_y_cri), new Vector2(auxiliar, 0));
					Debug.DrawRay(ray.origin, ray.direction*1f);
					hit = Physics2D.Raycast(ray.origin, ray.direction,1f ,layers);
					
					if(hit){
						// Only the first player or enemy struck counts: the break ends the sweep,
						// so one swing hits at most one target, while a hit on anything else lets
						// the next ray try.
						if(hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Malo"){
							if (hit.collider.gameObject.tag == "Malo" ){				
								// Enemies are destroyed through their parent; an enemy collider
								// with no parent is left untouched.
								if (hit.collider.transform.parent )
								{
									Destroy(hit.collider.transform.parent.gameObject);
									if(num_jugador == 1 ){
										Jugador_Control.puntaje_1 ++;
									} 
									if(num_jugador == 2){
										Jugador_Control.puntaje_2 ++;
									}
								}
							}
							
							if (hit.collider.gameObject.tag == "Player" ){
								//choco contra el jugador 1
								if( hit.collider.gameObject.GetComponent<Jugador_Control>().num_player == 1 && hit.collider.gameObject.GetComponent<Fisica_Jugador>().es_vulnerable){
									Destroy(hit.collider.gameObject);
									Generador_Malos.murio_jugador_1 = true;
									Jugador_Control.puntaje_2 -= 2;
								}
								//choco contra el jugador 2
								if( hit.collider.gameObject.GetComponent<Jugador_Control>().num_player == 2&& hit.collider.gameObject.GetComponent<Fisica_Jugador>().es_vulnerable){
									Destroy(hit.collider.gameObject);
									Generador_Malos.murio_jugador_2 = true;
									Jugador_Control.puntaje_1 -= 2;
								}
							}
							break;
						}
					}	
				}
				// Clears disparando and undoes the 40-degree tilt.
				Invoke ("Puede_volver_a_pegar", 0.05f);
			}	
		}		
	}

	void Puede_volver_a_pegar () {
		disparando = false;
		transform.FindChild("melee").Rotate(new Vector3(0 ,0, -40));
	}

	void Volver_a_poder_lanzar(){
		transform.FindChild("bomba").gameObject.GetComponent<SpriteRenderer>().enabled = true;        
		disparando = false;
	}

    //Rutina para hacer el disparo del laser:
	IEnumerator Disparar_Rasho (Vector2 direccion){
		// Draws the beam, then for eleven steps (i from 0 to 10) swaps its two colors and re-aims
		// it from the current position. Every re-aim calls actualizarLargoBeam, which can score
		// again.
		lineRenderer.SetPosition (0, transform.position);
		lineRenderer.SetPosition (1, actualizarLargoBeam(direccion));
		yield return new WaitForSeconds(0.1f);
		int i = 0;
		while (i <= 10) {
			if(i%2 == 0){
				lineRenderer.SetColors(Color.yellow, Color.red);
			}
			else{
				lineRenderer.SetColors(Color.red, Color.yellow);
			}
						
			yield return new WaitForSeconds(0.01f);
			lineRenderer.SetPosition (0, transform.position);
			lineRenderer.SetPosition (1, actualizarLargoBeam(direccion));
			i++;
		}	
		
		// Collapses the beam to hide it, then waits one more second before another shot is
		// allowed.
		lineRenderer.SetPosition (0, transform.position);
		lineRenderer.SetPosition (1, transform.position);
		yield return new WaitForSeconds(1);
		disparando = false;
	}

	/// <summary>
	/// Casts up to 80 units from the weapon and returns the beam's end: the hit point, or the
	/// full-length point when nothing is hit. A player or enemy hit also applies kills and score
	/// changes, so each call while the beam is shown can score.
	/// </summary>
	Vector3 actualizarLargoBeam (Vector2 direccion) {
		ray = new Ray2D (transform.position, direccion); 

		Debug.DrawRay (ray.origin, ray.direction*80f);												
		hit = Physics2D.Raycast (ray.origin, ray.direction,80f , layers);
		if(!hit){
			// Example: from (2,3) with direccion (1,0) and no hit, the beam ends at (82,3).
			return ray.origin + ray.direction * 80f;
		}
		if(hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Malo"){
			if (hit.collider.gameObject.tag == "Malo" ){				
				if (hit.collider.transform.parent ){
					Destroy(hit.collider.transform.parent.gameObject);
					if(num_jugador == 1 ){
						Jugador_Control.puntaje_1 ++;
					} 
					if(num_jugador == 2){
						Jugador_Control.puntaje_2 ++;
					}
				}
			}
							
			if (hit.collider.gameObject.tag == "Player" ){				 
				//choco contra el jugador 1
				if( hit.collider.gameObject.GetComponent<Jugador_Control>().num_player == 1 && hit.collider.gameObject.GetComponent<Fisica_Jugador>().es_vulnerable){
					Destroy(hit.collider.gameObject);
					Generador_Malos.murio_jugador_1 = true;
					Jugador_Control.puntaje_2 -= 2;
				}
				//choco contra el jugador 2
				if( hit.collider.gameObject.GetComponent<Jugador_Control>().num_player == 2&& hit.collider.gameObject.GetComponent<Fisica_Jugador>().es_vulnerable){
					Destroy(hit.collider.gameObject);
					Generador_Malos.murio_jugador_2 = true;
					Jugador_Control.puntaje_1 -= 2;
				}
			}
		}	
		
		return hit.point;
	}
}
