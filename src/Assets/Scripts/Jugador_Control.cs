/*
 * Turns one player's buttons into movement, jumps, wall jumps and shots, using the ground and wall
 * flags that Fisica_Jugador computes. Update reads input for the player chosen by num_player,
 * refreshes that player's score text and sets one-shot flags. FixedUpdate consumes those flags and
 * writes the rigidbody velocity, so a button press seen in Update is kept until the next physics
 * step. When the object is destroyed outside application quit, it scatters three bone objects.
 */
using UnityEngine;

public class Jugador_Control : MonoBehaviour
{
  public float velocidad_x;
  private float velocidad_x_inicial;
  public float altura_salto;
  public GameObject esqueleto;
  public GameObject esqueleto_con;
  public GameObject anim_salto;
  public int num_player;
  public static int puntaje_1;
  public static int puntaje_2;
  [HideInInspector]
  public bool es_vulnerable = true;
  [HideInInspector]
  public bool input_salto;
  [HideInInspector]
  public bool input_disparo;
  [HideInInspector]
  public float input_x;
  private bool puede_moverse = true;
  public int vida = 3;
  public GameObject hueso;
  private GameObject anim_salto_inst;
  private bool saltando;
  private bool moverse;
  private bool wall_jumping;
  private bool puede_hacer_wall_jump;
  private bool disparando;
  private Fisica_Jugador fisica;
  private TextMesh texto;
  private ControlArma arma;

  /// <summary>
  /// Set on quit so OnDestroy skips spawning bones during shutdown; Start clears it again.
  /// </summary>
  public static bool saliendoApp = false;

  private void OnApplicationQuit()
  {
    Jugador_Control.saliendoApp = true;
  }

  private void Start()
  {
    Jugador_Control.saliendoApp = false;
    if (this.num_player == 1)
      this.texto = GameObject.Find("puntos_jugador_1").GetComponent<TextMesh>();
    if (this.num_player == 2)
      this.texto = GameObject.Find("puntos_jugador_2").GetComponent<TextMesh>();
    this.vida = 3;
    this.arma = this.GetComponent<ControlArma>();
    this.velocidad_x_inicial = this.velocidad_x;
    this.rigidbody2D.fixedAngle = true;
    this.fisica = this.GetComponent<Fisica_Jugador>();
  }

  private void OnDestroy()
  {
    if (Jugador_Control.saliendoApp)
      return;
    for (int index = 0; index < 3; ++index)
    {
      GameObject hueso_inst = Object.Instantiate(this.hueso, this.transform.position, Quaternion.identity) as GameObject;
      // Bone 0 goes straight up at (0, 10), bone 1 at (-2, 10) and bone 2 at (2, 10), each with
      // the same torque.
      Vector3 direccion = index == 1 ? Vector2.right : (index == 2 ? Vector2.right * -1f : Vector2.zero);
      hueso_inst.rigidbody2D.velocity = new Vector2(direccion.x * -2f, 10f);
      hueso_inst.rigidbody2D.AddTorque(10f);
    }
    if (!this.anim_salto_inst)
      return;
    Object.Destroy(this.anim_salto_inst);
  }

  private void Update()
  {
    if (this.num_player == 1)
    {
      // Scores are clamped at zero and padded to two digits: 7 shows as "07" and 12 as "12".
      Jugador_Control.puntaje_1 = Jugador_Control.puntaje_1 < 0 ? 0 : Jugador_Control.puntaje_1;
      this.texto.text = Jugador_Control.puntaje_1 < 10 ? "0" + Jugador_Control.puntaje_1 : Jugador_Control.puntaje_1.ToString();
      this.input_salto = Input.GetButtonDown("Jump1");
      this.input_disparo = Input.GetButtonDown("Disparo1");
    }
    if (this.num_player == 2)
    {
      Jugador_Control.puntaje_2 = Jugador_Control.puntaje_2 < 0 ? 0 : Jugador_Control.puntaje_2;
      this.texto.text = Jugador_Control.puntaje_2 < 10 ? "0" + Jugador_Control.puntaje_2 : Jugador_Control.puntaje_2.ToString();
      this.input_salto = Input.GetButtonDown("Jump2");
      this.input_disparo = Input.GetButtonDown("Disparo2");
    }
    // While a wall jump locks movement, horizontal input is forced to zero.
    if (this.puede_moverse)
    {
      if (this.num_player == 1)
        this.input_x = Input.GetAxisRaw("Horizontal1");
      if (this.num_player == 2)
        this.input_x = Input.GetAxisRaw("Horizontal2");
    }
    else
      this.input_x = 0.0f;
    if (this.input_x != 0 && !this.fisica.stop)
      this.moverse = true;
    else
      this.moverse = false;
    if (this.fisica.grounded)
    {
      // Full speed on the ground and 75% in the air: a velocidad_x of 8 becomes 6.
      this.velocidad_x = this.velocidad_x_inicial;
      // Only landing re-enables the wall jump, which allows one wall jump per time off the ground.
      this.puede_hacer_wall_jump = true;
      if (this.input_salto)
      {
        // The jump smoke appears half a unit below the player, and Borrar_Humo removes it after
        // 0.2 s.
        if (!this.anim_salto_inst)
          this.anim_salto_inst = Object.Instantiate(this.anim_salto, new Vector2(this.transform.position.x, this.transform.position.y - 0.5f), Quaternion.identity) as GameObject;
        this.Invoke("Borrar_Humo", 0.2f);
        this.saltando = true;
      }
    }
    else
      this.velocidad_x = this.velocidad_x_inicial * 0.75f;
    if (this.fisica.wall_jump && this.puede_hacer_wall_jump)
    {
      // Touching a wall in the air freezes horizontal input for 0.25 s; jumping then adds a second
      // Invoke that lifts the lock at 0.5 s.
      this.puede_moverse = false;
      this.Invoke("Volver_a_moverse", 0.25f);
      if (this.input_salto)
      {
        this.puede_hacer_wall_jump = false;
        this.wall_jumping = true;
        this.puede_moverse = false;
        this.Invoke("Volver_a_moverse", 0.5f);
      }
    }
    if (!this.input_disparo || !this.arma)
      return;
    this.disparando = true;
  }

  private void Borrar_Humo()
  {
    Object.Destroy(this.anim_salto_inst);
  }

  private void FixedUpdate()
  {
    if (this.disparando)
    {
      this.disparando = false;
      // Shots go right when direccion_h is 1 and left otherwise, starting from the punto_disparo
      // child.
      Vector2 direccion = this.fisica.direccion_h == 1 ? Vector2.right : Vector2.right * -1f;
      this.arma.Disparar(direccion, this.transform.FindChild("punto_disparo").transform.position);
    }
    if (this.moverse && !this.fisica.stop)
    {
      this.rigidbody2D.velocity = new Vector2(this.velocidad_x * this.input_x, this.rigidbody2D.velocity.y);
    }
    else
    {
      // Against a wall the horizontal velocity is zeroed. With no input and no wall, the current
      // velocity is kept.
      if (this.fisica.stop)
        this.rigidbody2D.velocity = new Vector2(0.0f, this.rigidbody2D.velocity.y);
    }
    if (this.saltando)
    {
      // altura_salto is a vertical speed, not a height.
      this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, this.altura_salto);
      this.saltando = false;
    }
    if (!this.wall_jumping)
      return;
    // The wall jump pushes away from the wall: a hit on the right gives (-velocidad_x,
    // altura_salto).
    this.rigidbody2D.velocity = this.fisica.colision_a_derecha ? new Vector2(this.velocidad_x * -1f, this.altura_salto) : new Vector2(this.velocidad_x, this.altura_salto);
    this.wall_jumping = false;
  }

  private void Volver_a_moverse()
  {
    this.puede_moverse = true;
  }
}
