/*
 * Builds the arena at scene start. It picks one of three background sprite sets for six named
 * background objects, then picks one of five hard-coded layouts and instantiates it twice, once
 * with each floor prefab. Each layout is a grid of strings read row by row from PuntoInicial: 'A'
 * places a tile and any other character leaves the cell empty. Crear picks a tile style that
 * differs from the previous call's and stores it, so the two passes never share a style. Start has
 * to run before Crear, because it sets puntoInicial, num_nivel and the first previous style.
 */
using System;
using UnityEngine;

public class GeneradorNivel : MonoBehaviour
{
  /// <summary>
  /// Must be 20: ElegirNivel writes rows 0 to 19 into an array of this size, and Crear reads every
  /// row.
  /// </summary>
  public int cantidadFilas;
  /// <summary>
  /// Limited by the length of the layout strings, since Crear indexes each row by column.
  /// </summary>
  public int cantidadColumnas;
  public GameObject piso_1;
  public GameObject piso_2;
  private Transform puntoInicial;
  private string[] nivel;
  private int estilo_lvl;
  private int num_nivel;
  public Sprite estilo_1_fondo_1;
  public Sprite estilo_1_fondo_2;
  public Sprite estilo_1_fondo_3;
  public Sprite estilo_2_fondo_1;
  public Sprite estilo_2_fondo_2;
  public Sprite estilo_2_fondo_3;
  public Sprite estilo_3_fondo_1;
  public Sprite estilo_3_fondo_2;
  public Sprite estilo_3_fondo_3;
  private int num_nivel_old;
  private int estilo_lvl_old;
  public Sprite sprite_1;
  public Sprite sprite_2;
  public Sprite sprite_3;
  public Sprite sprite_4;
  public int cant_players = 2;

  private void Start()
  {
    // Random.Range with ints excludes its upper bound, giving 1–3 to match the three cases. Each
    // background layer's sprite goes to both of its objects, for example Fondo_2_1 and Fondo_2_2.
    int estilo_fondos = UnityEngine.Random.Range(1, 4);
    switch (estilo_fondos)
    {
      case 1:
        GameObject.Find("Fondo_1_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_1_fondo_1;
        GameObject.Find("Fondo_1_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_1_fondo_1;
        GameObject.Find("Fondo_2_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_1_fondo_2;
        GameObject.Find("Fondo_2_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_1_fondo_2;
        GameObject.Find("Fondo_3_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_1_fondo_3;
        GameObject.Find("Fondo_3_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_1_fondo_3;
        break;
      case 2:
        GameObject.Find("Fondo_1_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_2_fondo_1;
        GameObject.Find("Fondo_1_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_2_fondo_1;
        GameObject.Find("Fondo_2_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_2_fondo_2;
        GameObject.Find("Fondo_2_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_2_fondo_2;
        GameObject.Find("Fondo_3_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_2_fondo_3;
        GameObject.Find("Fondo_3_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_2_fondo_3;
        break;
      case 3:
        GameObject.Find("Fondo_1_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_3_fondo_1;
        GameObject.Find("Fondo_1_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_3_fondo_1;
        GameObject.Find("Fondo_2_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_3_fondo_2;
        GameObject.Find("Fondo_2_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_3_fondo_2;
        GameObject.Find("Fondo_3_1").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_3_fondo_3;
        GameObject.Find("Fondo_3_2").gameObject.GetComponent<SpriteRenderer>().sprite = this.estilo_3_fondo_3;
        break;
    }
    this.puntoInicial = GameObject.Find("PuntoInicial").transform;
    // Crear replaces this array with ElegirNivel's result on each call.
    this.nivel = new string[this.cantidadFilas];
    // Seeds the previous tile style with 0–3, so the first Crear call already avoids one value.
    this.estilo_lvl_old = UnityEngine.Random.Range(0, 4);
    // Chosen once, so both Crear calls place the same layout.
    this.num_nivel = UnityEngine.Random.Range(1, 6);
    // Two passes over the same layout, one per floor prefab, each with its own tile style.
    this.Crear(this.piso_1);
    this.Crear(this.piso_2);
  }

  public void Crear(GameObject piso)
  {
    // Each case rolls three values and remaps the one equal to the previous style, so the result
    // is always one of the other three. Old 0 gives 1–3, old 1 gives 0, 2 or 3, old 2 gives 0, 1
    // or 3, and old 3 gives 0–2. Example: old 2, roll 2, remapped to 3, which selects sprite_4.
    switch (this.estilo_lvl_old)
    {
      case 0:
        this.estilo_lvl = UnityEngine.Random.Range(0, 3);
        this.estilo_lvl = this.estilo_lvl == 0 ? 3 : this.estilo_lvl;
        break;
      case 1:
        this.estilo_lvl = UnityEngine.Random.Range(0, 3);
        this.estilo_lvl = this.estilo_lvl == 1 ? 3 : this.estilo_lvl;
        break;
      case 2:
        this.estilo_lvl = UnityEngine.Random.Range(0, 3);
        this.estilo_lvl = this.estilo_lvl == 2 ? 3 : this.estilo_lvl;
        break;
      case 3:
        this.estilo_lvl = UnityEngine.Random.Range(1, 4);
        this.estilo_lvl = this.estilo_lvl == 3 ? 0 : this.estilo_lvl;
        break;
    }
    float x = this.puntoInicial.position.x;
    float y = this.puntoInicial.position.y;
    // Rebuilt on each call, but num_nivel does not change between calls, so the content is the
    // same both times.
    this.nivel = this.ElegirNivel();
    for (int fila = 0; fila < this.cantidadFilas; ++fila)
    {
      for (int columna = 0; columna < this.cantidadColumnas; ++columna)
      {
        char ch = this.nivel[fila][columna];
        if (ch.Equals('A'))
        {
          // Cells are spaced by the prefab's collider size times its scale, with columns going
          // right and rows going down from PuntoInicial. For example, a collider 1 wide at scale
          // 0.5 puts column 4 at x + 2.
          GameObject baldosa = UnityEngine.Object.Instantiate(piso, new Vector3(x + columna * piso.GetComponent<BoxCollider2D>().size.x * piso.transform.localScale.x, y - fila * piso.GetComponent<BoxCollider2D>().size.y * piso.transform.localScale.y, 0.0f), Quaternion.identity) as GameObject;
          // Tile sprite by style: 0 uses sprite_1, 1 uses sprite_2, 2 uses sprite_3 and 3 uses
          // sprite_4.
          switch (this.estilo_lvl)
          {
            case 0:
              baldosa.GetComponent<SpriteRenderer>().sprite = this.sprite_1;
              break;
            case 1:
              baldosa.GetComponent<SpriteRenderer>().sprite = this.sprite_2;
              break;
            case 2:
              baldosa.GetComponent<SpriteRenderer>().sprite = this.sprite_3;
              break;
            case 3:
              baldosa.GetComponent<SpriteRenderer>().sprite = this.sprite_4;
              break;
          }
        }
      }
    }
    // Stored so the next call picks a different style.
    this.estilo_lvl_old = this.estilo_lvl;
  }

  /// <summary>
  /// Returns a new array filled with the layout chosen by num_nivel. In every layout, rows 0 and 19
  /// are solid and each row starts and ends with 'A', which closes the arena on all sides. Crear
  /// places higher row indices lower on screen, so a smaller index means a higher platform.
  /// </summary>
  private string[] ElegirNivel()
  {
    string[] strArray = new string[this.cantidadFilas];
    switch (this.num_nivel)
    {
      // Layout 1 rises toward the middle: a long center platform in row 14, two mid-side platforms
      // in row 15 and three-tile ledges near the walls in row 16.
      case 1:
        strArray[0] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        strArray[1] = "A0000000000000000000000000000000000A";
        strArray[2] = "A0000000000000000000000000000000000A";
        strArray[3] = "A0000000000000000000000000000000000A";
        strArray[4] = "A0000000000000000000000000000000000A";
        strArray[5] = "A0000000000000000000000000000000000A";
        strArray[6] = "A0000000000000000000000000000000000A";
        strArray[7] = "A0000000000000000000000000000000000A";
        strArray[8] = "A0000000000000000000000000000000000A";
        strArray[9] = "A0000000000000000000000000000000000A";
        strArray[10] = "A0000000000000000000000000000000000A";
        strArray[11] = "A0000000000000000000000000000000000A";
        strArray[12] = "A0000000000000000000000000000000000A";
        strArray[13] = "A0000000000000000000000000000000000A";
        strArray[14] = "A0000000000000AAAAAAAA0000000000000A";
        strArray[15] = "A0000000AAAA000000000000AAAA0000000A";
        strArray[16] = "A00AAA000000000000000000000000AAA00A";
        strArray[17] = "A0000000000000000000000000000000000A";
        strArray[18] = "A0000000000000000000000000000000000A";
        strArray[19] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        break;
      // Layout 2: a center platform in row 16 above a row 17 of ledges extending from the walls,
      // plus two short blocks.
      case 2:
        strArray[0] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        strArray[1] = "A0000000000000000000000000000000000A";
        strArray[2] = "A0000000000000000000000000000000000A";
        strArray[3] = "A0000000000000000000000000000000000A";
        strArray[4] = "A0000000000000000000000000000000000A";
        strArray[5] = "A0000000000000000000000000000000000A";
        strArray[6] = "A0000000000000000000000000000000000A";
        strArray[7] = "A0000000000000000000000000000000000A";
        strArray[8] = "A0000000000000000000000000000000000A";
        strArray[9] = "A0000000000000000000000000000000000A";
        strArray[10] = "A0000000000000000000000000000000000A";
        strArray[11] = "A0000000000000000000000000000000000A";
        strArray[12] = "A0000000000000000000000000000000000A";
        strArray[13] = "A0000000000000000000000000000000000A";
        strArray[14] = "A0000000000000000000000000000000000A";
        strArray[15] = "A0000000000000000000000000000000000A";
        strArray[16] = "A00000000000000AAAAAA00000000000000A";
        strArray[17] = "AAAAAA0000AA0000000000000AA0000AAAAA";
        strArray[18] = "A0000000000000000000000000000000000A";
        strArray[19] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        break;
      // Layout 3: a center platform in row 14, two two-tile blocks in row 16 and two four-tile
      // platforms in row 17.
      case 3:
        strArray[0] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        strArray[1] = "A0000000000000000000000000000000000A";
        strArray[2] = "A0000000000000000000000000000000000A";
        strArray[3] = "A0000000000000000000000000000000000A";
        strArray[4] = "A0000000000000000000000000000000000A";
        strArray[5] = "A0000000000000000000000000000000000A";
        strArray[6] = "A0000000000000000000000000000000000A";
        strArray[7] = "A0000000000000000000000000000000000A";
        strArray[8] = "A0000000000000000000000000000000000A";
        strArray[9] = "A0000000000000000000000000000000000A";
        strArray[10] = "A0000000000000000000000000000000000A";
        strArray[11] = "A0000000000000000000000000000000000A";
        strArray[12] = "A0000000000000000000000000000000000A";
        strArray[13] = "A0000000000000000000000000000000000A";
        strArray[14] = "A000000000000AAAAAAAAA0000000000000A";
        strArray[15] = "A0000000000000000000000000000000000A";
        strArray[16] = "A0000000000AA0000000000AA0000000000A";
        strArray[17] = "A0000AAAA000000000000000000AAAA0000A";
        strArray[18] = "A0000000000000000000000000000000000A";
        strArray[19] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        break;
      // Layout 4: four-tile platforms near each side in row 15, a center platform in row 16 and
      // ledges extending from the walls in row 17.
      case 4:
        strArray[0] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        strArray[1] = "A0000000000000000000000000000000000A";
        strArray[2] = "A0000000000000000000000000000000000A";
        strArray[3] = "A0000000000000000000000000000000000A";
        strArray[4] = "A0000000000000000000000000000000000A";
        strArray[5] = "A0000000000000000000000000000000000A";
        strArray[6] = "A0000000000000000000000000000000000A";
        strArray[7] = "A0000000000000000000000000000000000A";
        strArray[8] = "A0000000000000000000000000000000000A";
        strArray[9] = "A0000000000000000000000000000000000A";
        strArray[10] = "A0000000000000000000000000000000000A";
        strArray[11] = "A0000000000000000000000000000000000A";
        strArray[12] = "A0000000000000000000000000000000000A";
        strArray[13] = "A0000000000000000000000000000000000A";
        strArray[14] = "A0000000000000000000000000000000000A";
        strArray[15] = "A000AAAA00000000000000000000AAAA000A";
        strArray[16] = "A00000000000000AAAAAA00000000000000A";
        strArray[17] = "AAA000000000000000000000000000000AAA";
        strArray[18] = "A0000000000000000000000000000000000A";
        strArray[19] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        break;
      // Layout 5 has the highest platforms: two four-tile pieces in row 12, single-tile wall
      // ledges in row 14, then two-tile and four-tile pairs in rows 16 and 17.
      case 5:
        strArray[0] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        strArray[1] = "A0000000000000000000000000000000000A";
        strArray[2] = "A0000000000000000000000000000000000A";
        strArray[3] = "A0000000000000000000000000000000000A";
        strArray[4] = "A0000000000000000000000000000000000A";
        strArray[5] = "A0000000000000000000000000000000000A";
        strArray[6] = "A0000000000000000000000000000000000A";
        strArray[7] = "A0000000000000000000000000000000000A";
        strArray[8] = "A0000000000000000000000000000000000A";
        strArray[9] = "A0000000000000000000000000000000000A";
        strArray[10] = "A0000000000000000000000000000000000A";
        strArray[11] = "A0000000000000000000000000000000000A";
        strArray[12] = "A000AAAA00000000000000000000AAAA000A";
        strArray[13] = "A0000000000000000000000000000000000A";
        strArray[14] = "AA00000000000000000000000000000000AA";
        strArray[15] = "A0000000000000000000000000000000000A";
        strArray[16] = "A000AA000000000000000000000000AA000A";
        strArray[17] = "A00000000AAAA0000000000AAAA00000000A";
        strArray[18] = "A0000000000000000000000000000000000A";
        strArray[19] = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
        break;
    }
    // Start only sets num_nivel to 1–5, so one of the cases always fills the rows.
    return strArray;
  }
}
