using UnityEngine;
using System.Collections;

public class Controlador_Main_Menu : MonoBehaviour {

	bool inicio;
	bool solo_una_vez;
	bool apagar;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		apagar = Input.GetKeyDown(KeyCode.Escape);
		inicio = Input.GetButtonDown("Start");
		
		// solo_una_vez stops further presses of Start from launching the coroutine again during
		// the five-second wait.
		if(inicio && !solo_una_vez){
			solo_una_vez = true;
			StartCoroutine("MostrarPantalla");
		}

		if(apagar)
		{
			Application.Quit(); // Salir de Juego
		}
	
	}

	IEnumerator MostrarPantalla (){
		// Only the Default layer is rendered for the five seconds before level 1 loads.
		GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("Default");

		yield return new WaitForSeconds(5f);	
		Application.LoadLevel(1);
	}
}
