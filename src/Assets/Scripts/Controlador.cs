/*
 * Match controller that starts the music and a 60-second clock shown as seconds:hundredths, and
 * handles pause, restart and quit input. Contador sets seg once per second and restarts the
 * Milisegundos counter at every tick. After second 60 it zeroes both static scores, sets
 * Jugador_Control.saliendoApp and loads scene 1. Pause freezes Time.timeScale and mutes the audio.
 */
using UnityEngine;
using System.Collections;

public class Controlador : MonoBehaviour {

	private bool pause;
	private bool apagar;
	private bool reiniciar;

	private int puntaje_1;
	private int puntaje_2;
	public AudioSource audio;
	
	int seg; 
	int mili;
	int tiempo; 
	int time_inicial; 
	TextMesh texto;


	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		audio.Play();
		Time.timeScale = 1;
		
		texto = GameObject.Find("tiempo").GetComponent<TextMesh>();
		StartCoroutine("Contador");
		StartCoroutine("Milisegundos");
		
	}

	IEnumerator Milisegundos (){
		for(int i = 0 ; i < 99;  i ++){
			mili = i;	
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	IEnumerator Contador(){
		for(int i = 0 ; i < 61;  i ++){
			seg = i;
			StartCoroutine("Milisegundos");
			yield return new WaitForSeconds(1f);
		}		
		Jugador_Control.puntaje_1 = 0;
		Jugador_Control.puntaje_2 = 0;
		Jugador_Control.saliendoApp = true;
		Application.LoadLevel(1);

	}

	void Awake () {
		time_inicial = ((int) Time.time); 	
	}
	
	// Update is called once per frame
	void Update () {
		// On the last second the hundredths are forced to 0, so the clock reads 60:0.
		if (seg == 60){
			mili = 0;
		}
		
		texto.text = seg + ":" + mili; 

		if (Input.GetButtonDown ("Start")) {
			pause = (pause ? false : true);
		}	
		
		reiniciar = Input.GetButtonDown ("Back");
		apagar = Input.GetKeyDown(KeyCode.Escape);

		if (pause)
		{
			Time.timeScale = 0;
			audio.mute = true;
		}
		else{
			Time.timeScale = 1;   
			audio.mute = false;
		}

		// Restart zeroes both scores before reloading scene 1.
		if (reiniciar)
		{ 
			Jugador_Control.puntaje_1 = 0;
			Jugador_Control.puntaje_2 = 0;
			Application.LoadLevel(1);
		}
		if (apagar)
		{
			Application.Quit(); 
		}
	}
}
