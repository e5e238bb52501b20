/*
 * Jitters the object's rotation for a few frames after DoShake, then resets it.
 */
using UnityEngine;

public class Shake : MonoBehaviour {
	
	private float ShakeIntensity;
	private float ShakeDecay;
	private bool Shaking;
	private Quaternion OriginalRot;
	
	void Start () 
	{
		Shaking = false;
	}
	
	void Update () 
	{	
		if (ShakeIntensity > 0)
		{
			transform.rotation = new Quaternion(
				OriginalRot.x + Random.Range(-ShakeIntensity, ShakeIntensity) *.2f,
				OriginalRot.y + Random.Range(-ShakeIntensity, ShakeIntensity) *.2f,
				OriginalRot.z + Random.Range(-ShakeIntensity, ShakeIntensity) *.2f,
				OriginalRot.w + Random.Range(-ShakeIntensity, ShakeIntensity) *.2f);
			
			// Starting at 0.1 and dropping 0.02 per frame, the shake lasts about five frames, with
			// each quaternion component offset by at most 0.02.
			ShakeIntensity -= ShakeDecay;
		}
		else if (Shaking)
		{
			Shaking = false;
			// An angle of 0 gives the identity rotation, not the rotation saved in DoShake.
			transform.rotation = Quaternion.AngleAxis(0, new Vector3(0, 1, 0));
		}
	}
	
	public void DoShake()
	{
		OriginalRot = transform.rotation; 
		ShakeIntensity = 0.1f;
		ShakeDecay = 0.02f;
		Shaking = true;
	}
}
