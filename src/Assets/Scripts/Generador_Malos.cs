/*
 * Spawns an enemy each time its timer passes the spawn interval, shortening the interval as
 * enemies accumulate. It also re-creates any player whose static death flag Fisica_Jugador has
 * set.
 */
using UnityEngine;

public class Generador_Malos : MonoBehaviour
{
  /// <summary>
  /// Set by Fisica_Jugador on death and cleared here once the player is re-created.
  /// </summary>
  public static bool murio_jugador_1;
  public static bool murio_jugador_2;
  public GameObject malo;
  public GameObject jug_1;
  public GameObject jug_2;
  public int direccion;
  public float tiempo_generacion;
  private float tiempo;
  private int contador_bichos;

  private void Update()
  {
    if (this.tiempo > this.tiempo_generacion)
    {
      this.tiempo = 0.0f;
      this.CrearBicho();
    }
    if (!Generador_Malos.murio_jugador_1 && !Generador_Malos.murio_jugador_2)
      return;
    this.Respawn();
  }

  private void Respawn()
  {
    if (Generador_Malos.murio_jugador_1)
    {
      Generador_Malos.murio_jugador_1 = false;
      // Respawns the player 10 units right of the generator and points that player's camera at the
      // new object.
      GameObject jugador_1 = Object.Instantiate(this.jug_1, new Vector2(this.transform.position.x + 10f, this.transform.position.y), Quaternion.identity) as GameObject;
      GameObject.Find("Camera_P1").GetComponent<Seguimiento_Camara>().setTarget(jugador_1.transform);
      jugador_1.name = "Jugador1";
    }
    if (!Generador_Malos.murio_jugador_2)
      return;
    Generador_Malos.murio_jugador_2 = false;
    GameObject jugador_2 = Object.Instantiate(this.jug_2, new Vector2(this.transform.position.x + 10f, this.transform.position.y), Quaternion.identity) as GameObject;
    GameObject.Find("Camera_P2").GetComponent<Seguimiento_Camara>().setTarget(jugador_2.transform);
    jugador_2.name = "Jugador2";
  }

  private void FixedUpdate()
  {
    this.tiempo += Time.deltaTime;
  }

  private void CrearBicho()
  {
    ++this.contador_bichos;
    Object.Instantiate(this.malo, this.transform.position, Quaternion.identity);
    // Every second enemy shortens the interval by one until it is 2 or less. Starting at 5, it
    // becomes 4 at spawn 2, 3 at spawn 4 and 2 at spawn 6.
    if (this.tiempo_generacion <= 2 || this.contador_bichos % 2 != 0)
      return;
    --this.tiempo_generacion;
  }
}
