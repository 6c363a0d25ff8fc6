/*
 * Picks two random colours from coloresFondo for the background gradient and uses the same
 * gradient as the start colour of the particles.
 */
using UnityEngine;

public class FondoController : MonoBehaviour
{
    /*Script del fondo de la escena 
  (el que no tiene los molinetes)*/

    public static FondoController Inst;

    private Gradient gradiente;

    [SerializeField] private Color[] coloresFondo;
    [SerializeField] private ParticleSystem particulas;

    private GradientColorKey[] gCKeys;
    private GradientAlphaKey[] gAKeys;


    private void Awake()
    {
        Inst = this;
    }

    private void Start()
    {
        gradiente = GetComponent<GradientBackground>().Gradient;

        CambiarFondo();
    }

    public void CambiarFondo()
    {
        Debug.Log("CAMBIAR FONDO");
        gCKeys = new GradientColorKey[2];

        // The array is split in half, with the start key taken from the upper half and the end key
        // from the lower half. For example, with 6 colours posInicio is 3, which gives indices 3–5
        // and 0–2.
        int posInicio = (int)(coloresFondo.Length * 0.5f);
        Debug.Log(posInicio.ToString());

        gCKeys[0].color = coloresFondo[Random.Range(posInicio, coloresFondo.Length)];
        gCKeys[0].time = 0;

        Color coloring = coloresFondo[Random.Range(0, posInicio)];

        gCKeys[1].color = coloring;
        gCKeys[1].time = 1;

        gradiente.colorKeys = gCKeys;

        coloring.a = 1f;
        var gsm = particulas.main;

        gsm.startColor = gradiente;

        GetComponent<GradientBackground>().ResetearGradiente();
    }

   
}
