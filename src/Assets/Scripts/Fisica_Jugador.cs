/*
 * Detects the player's contacts and surroundings and reports them through public flags that
 * Jugador_Control reads to move the player. Touching a collectible awards 3 points and rerolls the
 * weapon in ControlArma. Touching an enemy costs a life, applies knockback and starts a blink
 * coroutine that ignores some layer collisions and keeps the player invulnerable for a while. Each
 * frame, Update sets animator parameters from the rigidbody velocity and mirrors the sprite. It
 * then raycasts down for ground and sideways for walls to refresh grounded, stop and wall_jump. It
 * needs a Jugador_Control on the same object for input_x and vida.
 */
using System.Collections;
using UnityEngine;

public class Fisica_Jugador : MonoBehaviour
{
  public bool es_vulnerable = true;
  public LayerMask layers;
  public bool colision_a_derecha;
  public float direccion_h;
  [HideInInspector]
  public bool grounded;
  [HideInInspector]
  public bool wall_jump;
  [HideInInspector]
  public bool stop;
  /// <summary>
  /// Number of downward ground rays and sideways wall rays cast each frame in Update.
  /// </summary>
  private int divisiones_en_x = 3;
  private int divisiones_en_y = 12;
  private Jugador_Control jugador;
  private Animator anim;
  private Ray2D ray;
  private RaycastHit2D hit;
  public int num_player;
  private float escala_inicial;

  private void Start()
  {
    // The coroutine runs synchronously up to its first yield, so the layer-collision exemptions
    // are already active when the player spawns.
    this.StartCoroutine("player_blink");
    this.anim = this.GetComponent<Animator>();
    this.escala_inicial = this.transform.localScale.x;
    this.es_vulnerable = true;
    this.jugador = this.GetComponent<Jugador_Control>();
  }

  private void OnCollisionEnter2D(Collision2D col)
  {
    if (col.gameObject.tag == "Coleccionable" && col.transform.parent != null)
    {
      Object.Destroy(col.transform.parent.gameObject);
      if (this.num_player == 1)
        Jugador_Control.puntaje_1 += 3;
      if (this.num_player == 2)
        Jugador_Control.puntaje_2 += 3;
      // Rerolls the weapon mode to 1–4, since Random.Range with ints excludes its upper bound. A
      // repeat of the previous mode falls back to 1: previous 3, roll 3, gives mode 1.
      // Asignar_Arma then applies the new mode.
      int modo_anterior = this.GetComponent<ControlArma>().modo_disparo;
      this.GetComponent<ControlArma>().modo_disparo = Random.Range(1, 5);
      if (this.GetComponent<ControlArma>().modo_disparo == modo_anterior)
        this.GetComponent<ControlArma>().modo_disparo = 1;
      this.GetComponent<ControlArma>().Asignar_Arma();
    }
    // Damage only applies to a numbered player hit by a "Malo" while vulnerable and still alive.
    if (this.num_player == 0 || !(col.gameObject.tag == "Malo") || (!this.es_vulnerable || this.jugador.vida <= 0))
      return;
    --this.jugador.vida;
    // At zero health the object is destroyed and the static flag tells Generador_Malos to respawn
    // that player. Destroy takes effect at the end of the frame, so the knockback and blink below
    // still run.
    if (this.jugador.vida == 0)
    {
      if (this.num_player == 1)
      {
        Object.Destroy(this.gameObject);
        Generador_Malos.murio_jugador_1 = true;
      }
      if (this.num_player == 2)
      {
        Object.Destroy(this.gameObject);
        Generador_Malos.murio_jugador_2 = true;
      }
    }
    // Knockback goes opposite to the other object's facing: a direccion_h of 1 adds (-3, 5) to the
    // velocity.
    this.rigidbody2D.velocity += new Vector2(col.gameObject.GetComponent<Fisica_Jugador>().direccion_h * -3f, 5f);
    this.StartCoroutine("player_blink");
    // player_blink sets this back to true once its ten toggles finish.
    this.es_vulnerable = false;
  }

  private IEnumerator player_blink()
  {
    if (this.num_player == 1)
    {
      Physics2D.IgnoreLayerCollision(10, 14, true);
      Physics2D.IgnoreLayerCollision(10, 15, true);
    }
    else if (this.num_player == 2)
    {
      Physics2D.IgnoreLayerCollision(11, 14, true);
      Physics2D.IgnoreLayerCollision(11, 15, true);
    }
    // Ten toggles 0.05 s apart give about half a second of blinking, and the even count leaves the
    // renderer as it started.
    for (int index = 0; index < 10; ++index)
    {
      this.renderer.enabled = !this.renderer.enabled;
      yield return new WaitForSeconds(0.05f);
    }
    this.es_vulnerable = true;
    if (this.num_player == 1)
      Physics2D.IgnoreLayerCollision(10, 14, false);
    else if (this.num_player == 2)
      Physics2D.IgnoreLayerCollision(11, 15, false);
  }

  private void Update()
  {
    // The animator flags use grounded from the previous frame, because the raycasts that refresh
    // it run further down.
    if (this.grounded)
    {
      this.anim.SetBool("Grounded", true);
      this.anim.SetBool("Salto", false);
      this.anim.SetBool("Cayendo", false);
    }
    else
    {
      this.anim.SetBool("Grounded", false);
      if (this.rigidbody2D.velocity.y < 0)
        this.anim.SetBool("Cayendo", true);
      if (this.rigidbody2D.velocity.y > 0)
        this.anim.SetBool("Salto", true);
    }
    if (this.rigidbody2D.velocity.x > 0 || this.rigidbody2D.velocity.x < 0)
      this.anim.SetBool("Caminando", true);
    else
      this.anim.SetBool("Caminando", false);
    this.Flip();
    // direccion_h keeps its last value while input_x is zero, so the facing persists when standing
    // still.
    if (this.jugador.input_x > 0)
      this.direccion_h = 1f;
    else if (this.jugador.input_x < 0)
      this.direccion_h = -1f;
    float x = this.transform.position.x;
    float y = this.transform.position.y;
    this.grounded = false;
    // Three rays of length 0.25 point down from 1.2 below the pivot, at x − 0.4, x and x + 0.4. A
    // hit on any of the chosen layers counts as grounded.
    for (int index = 0; index < this.divisiones_en_x; ++index)
    {
      float origen_x = x - 0.4f + 0.4f * index;
      float origen_y = y - 1.2f;
      this.ray = new Ray2D(new Vector2(origen_x, origen_y), new Vector2(0.0f, -1f));
      Debug.DrawRay(this.ray.origin, this.ray.direction * 0.25f);
      if (Physics2D.Raycast(this.ray.origin, this.ray.direction, 0.25f, this.layers))
        this.grounded = true;
    }
    this.stop = false;
    this.wall_jump = false;
    // Twelve rays of length 0.2 point in the facing direction, starting 1 unit out and stepping
    // 0.2 up from y − 1 to y + 1.2. Any hit stops horizontal movement and, when airborne, allows a
    // wall jump.
    for (int index = 0; index < this.divisiones_en_y; ++index)
    {
      float direccion = this.direccion_h;
      float origen_x = x + 1f * direccion;
      float origen_y = y - 1f + 0.2f * index;
      this.ray = new Ray2D(new Vector2(origen_x, origen_y), new Vector2(direccion, 0.0f));
      Debug.DrawRay(this.ray.origin, this.ray.direction * 0.2f);
      if (Physics2D.Raycast(this.ray.origin, this.ray.direction, 0.2f, this.layers))
      {
        this.wall_jump = this.grounded ? false : true;
        this.colision_a_derecha = Mathf.Sign(direccion) > 0;
        this.stop = true;
      }
    }
    // When airborne and not against a wall, one short ray along the velocity, cast from the
    // leading corner, also counts as ground. Mathf.Sign treats a zero velocity component as
    // positive here.
    if (this.grounded || this.stop)
      return;
    Vector3 velocity = this.rigidbody2D.velocity;
    Vector3 origin = new Vector2(x + 0.4f * Mathf.Sign(velocity.x), y + 0.4f * Mathf.Sign(velocity.y));
    this.ray = new Ray2D(origin, velocity.normalized);
    Debug.DrawRay(this.ray.origin, this.ray.direction * 0.1f);
    if (!Physics2D.Raycast(this.ray.origin, this.ray.direction, 0.1f, this.layers))
      return;
    this.grounded = true;
  }

  private void Flip()
  {
    // Any direccion_h other than 1, including the initial 0, mirrors the sprite.
    if (this.direccion_h == 1)
      this.transform.localScale = new Vector2(this.escala_inicial, this.transform.localScale.y);
    else
      this.transform.localScale = new Vector2(-this.escala_inicial, this.transform.localScale.y);
  }
}
