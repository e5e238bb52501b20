/*
 * Moves the camera toward its target at a fixed speed per axis in LateUpdate, after the target has
 * moved for the frame, and can shift three background layers for parallax.
 */
using UnityEngine;

public class Seguimiento_Camara : MonoBehaviour {

	public GameObject fondo_1;
	public GameObject fondo_2;
	public GameObject fondo_3;

	public Transform target;
	private float offset = 20;
	public float vel;
	public bool camara = false;

	private Vector2 posicion_inicial_camara;

	public void setTarget(Transform target)
	{
		this.target = target;
	}

	void Start()
	{
		posicion_inicial_camara = transform.position;
	}

	void LateUpdate()
	{
		if(target != null)
		{
			float tarX = 0;
			float tarY = 0;
			
			tarX = dirigirse_a_target (transform.position.x,target.position.x, vel);
			tarY = dirigirse_a_target (transform.position.y,target.position.y, vel);

			transform.position = new Vector3(tarX, tarY, transform.position.z);
			
			if(camara)
			{
				// The layers move by 1/20, 1/40 and 1/80 of the camera's offset, so deeper layers
				// drift less.
				fondo_1.transform.position = new Vector2((transform.position.x - posicion_inicial_camara.x)/offset, (transform.position.y + posicion_inicial_camara.y)/offset);
				fondo_2.transform.position = new Vector2((transform.position.x - posicion_inicial_camara.x)/offset*0.5f, (transform.position.y + posicion_inicial_camara.y)/offset*0.5f);
				fondo_3.transform.position = new Vector2((transform.position.x - posicion_inicial_camara.x)/offset*0.25f, (transform.position.y + posicion_inicial_camara.y)/offset*0.25f);
			}
		}
	}

	float dirigirse_a_target(float a, float target, float vel)
	{
		if(a == target)
			return(a);
		
		float dir = Mathf.Sign(target - 	a);
		a += vel * Time.deltaTime * dir;
		
		// If the step flips the sign of the remaining distance, it overshot, so it snaps to
		// target: a=0, target=1, vel 10 and deltaTime 0.2 give a=2, so 1 is returned.
		return (dir == Mathf.Sign(target - a) ? a : target);
	}

}
