using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{

    /*Script del score: lo muestra en el UI, suma el total guardado
  y sube o baja el nivel*/

    public static int Nivel;

    [SerializeField] private Text textoScore;

    private int score;

    private void Awake()
    {
        Nivel = 0;
    }

    public void SumarScore()
    {
        score++;
        textoScore.text = score.ToString();

        PlayerPrefs.SetInt("puntuaciontotal", PlayerPrefs.GetInt("puntuaciontotal", 0) + 1);

        AudioController.AC.SonidoEmbocarBola();

        // Cada 5 puntos se sube de nivel mientras haya tags para el color nuevo.
        if (score % 5 == 0 && 2 + Nivel < GameManager.GM.Tag.Length)
        {
            Nivel++;
            GameManager.GM.Velocidad = Nivel * 0.5f;

            FondoController.Inst.CambiarFondo();
            GameManager.GM.ReiniciarColorGM();
        }
    }

    public void PerderNivel()
    {
        if (Nivel > 0)
        {
            Nivel--;
            GameManager.GM.Velocidad = Nivel * 0.5f;

            AudioController.AC.SonidoPerderNivel();
        }
        else
        {
            // Game over: vuelve a la portada.
            AudioController.AC.SonidoGameOver();

            score = 0;
            textoScore.text = score.ToString();

            PortadaManager.PortMan.EstadoPortada();
        }
    }
}
