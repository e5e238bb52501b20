/*
 * Spawns one power-up at a random one of three child spawn points every 10 seconds.
 */
using System.Collections;
using UnityEngine;

public class Generador_Power_ups : MonoBehaviour
{
  public GameObject power_up;
  private Transform pto_rpw_1;
  private Transform pto_rpw_2;
  private Transform pto_rpw_3;
  private bool llamar;

  private void Start()
  {
    this.llamar = true;
    this.pto_rpw_1 = this.transform.FindChild("pto_1");
    this.pto_rpw_2 = this.transform.FindChild("pto_2");
    this.pto_rpw_3 = this.transform.FindChild("pto_3");
  }

  private IEnumerator Crear_Cosas()
  {
    // Gives 1–3, one value per child point pto_1 to pto_3.
    switch (Random.Range(1, 4))
    {
      case 1:
        Object.Instantiate(this.power_up, this.pto_rpw_1.position, Quaternion.identity);
        break;
      case 2:
        Object.Instantiate(this.power_up, this.pto_rpw_2.position, Quaternion.identity);
        break;
      case 3:
        Object.Instantiate(this.power_up, this.pto_rpw_3.position, Quaternion.identity);
        break;
    }
    yield return new WaitForSeconds(10f);
    this.llamar = true;
  }

  private void Update()
  {
    // llamar is cleared before the coroutine starts and set again after its wait, so only one
    // spawn cycle runs at a time.
    if (!this.llamar)
      return;
    this.llamar = false;
    this.StartCoroutine("Crear_Cosas");
  }
}
