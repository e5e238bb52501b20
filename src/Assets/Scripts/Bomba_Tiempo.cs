/*
 * Thrown time bomb: Start puts it on layer 20 for player 1 or 21 for player 2, and Detonar waits
 * three seconds, spawns the blast with the owner number copied onto it, then destroys the bomb.
 */
using UnityEngine;
using System.Collections;

public class Bomba_Tiempo : MonoBehaviour {

	public GameObject onda_expansiva;
	Color color;
	float verde_inicial ;
	float azul_inicial ;
	public int jugador;

	// Use this for initialization
	void Start () {
		if(jugador == 1 ){
			gameObject.layer = 20;
		} 
		if(jugador == 2 ){
			gameObject.layer = 21;
		}	
	}
	
	public void Detonar () {
		StartCoroutine ("Detonar_Bomba");
	}
	
	IEnumerator Detonar_Bomba (){
		yield return new WaitForSeconds(3);

		GameObject cri = Instantiate( onda_expansiva , transform.position, Quaternion.identity) as GameObject;											
		Onda_Expansiva fisica = cri.GetComponent<Onda_Expansiva>();
		fisica.jugador = jugador;
		
		Destroy(gameObject);
	} 
}
