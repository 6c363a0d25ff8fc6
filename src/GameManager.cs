using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
[RequireComponent(typeof(ScoreManager))]
public class GameManager : MonoBehaviour
{

    //Aquí se guardan todos los elementos que se van a editar que tienen repercusión en el juego para facilitar el diseño
    //Por ejemplo, mediante el array de molinetes, puedo cambiar la velocidad de todos a la vez

    #region GameManager
    public static GameManager GM;



    //Guarda los molinetes de la escena
    [SerializeField] MolineteController[] molinetes;

    //Guarda los tags
    [SerializeField] string[] tags;

    //Guarda los materiales
    [SerializeField] Material[] materiales;

    [SerializeField] Color[] colores;

    //Guarda el molinete actual por género
    public MolineteController MolAct { get; set; }

    /// <summary>
    /// True while a ball waits on its spinner and can be dropped, false while a dropped ball is
    /// falling.
    /// </summary>
    public bool SigBola { get; set; }

    /// <summary>
    /// Extra speed added to the base rotation of the targets and ball spinners.
    /// </summary>
    public float Velocidad { get; set; }

    public bool Publicidad { get; set; }

    public string[] Tag
    {
        get { return tags; }
    }

    public Material[] Mat
    {
        get { return materiales; }
    }

    public MolineteController[] Mol
    {
        get { return molinetes; }
    }

    List<Color> ListaMat = new List<Color>();
    #endregion
    //Guarda el score para poder acceder a el desde otros scripts y el UI

    public static ScoreManager SM;



    private void Awake()
    {
        // Ads start enabled.
        Publicidad = true;

        GM = this;

        Velocidad = 0;
    }

    void Start()
    {
        SigBola = true;


        SM = GetComponent<ScoreManager>();
        MolAct = FindObjectOfType<MolineteController>();


        ReiniciarColorGM();
    }

    public void ReiniciarColorGM()
    {
        //LISTA
        for (int i = 0; i < colores.Length; i++)
        {
            Color temporalM = colores[i];
            // The upper bound of Random.Range is exclusive, so i is never picked. Index 0 stays in
            // place when i is 0.
            int randomIndex = Random.Range(0, i);
            colores[i] = colores[randomIndex];
            colores[randomIndex] = temporalM;
        }

        // Needs at least as many colours as materials, since materials are indexed by the same j.
        for (int j = 0; j < materiales.Length; j++)
        {
            // Writing to the shared materials recolours everything that uses them.
            materiales[j].color = colores[j];
        }
    }

}
