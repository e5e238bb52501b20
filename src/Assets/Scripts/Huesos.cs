/*
 * Bone debris that picks one of three sprites at random (Random.Range 1 to 3) on Start and
 * destroys itself after five seconds.
 */
using UnityEngine;

public class Huesos : MonoBehaviour {

	public Sprite hueso_1;
	public Sprite hueso_2;
	public Sprite hueso_3;
	
	
	
	// Use this for initialization
	void Start () {
		int num_random= Random.Range(1,4);

		GetComponent<SpriteRenderer>().sprite = (num_random == 1) ? hueso_1 : ( (num_random == 2) ? hueso_2 : hueso_3 );

		Invoke("Destruir",5f);
	}
	
	void Destruir () {
		Destroy(gameObject);
	}
}
