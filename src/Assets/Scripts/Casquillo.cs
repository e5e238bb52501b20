using UnityEngine;

public class Casquillo : MonoBehaviour {

	public Sprite sp_1;
	public Sprite sp_2;

	// Use this for initialization
	void Start () {
		// Casings are only visual and vanish after five seconds.
		Invoke ("Destruir", 5f);
	}

	public void AsignarSprite(int num_j){
		// Any number other than 1 or 2 keeps the prefab's sprite.
		if(num_j == 1 ){
			gameObject.GetComponent<SpriteRenderer>().sprite = sp_1;
		} 
		if(num_j == 2 ){
			gameObject.GetComponent<SpriteRenderer>().sprite = sp_2;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Destruir () {
		Destroy(gameObject);
	}
}
