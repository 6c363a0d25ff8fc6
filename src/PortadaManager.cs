using UnityEngine;

public class PortadaManager : MonoBehaviour
{

    /*Script de la portada: pasa de la portada al juego
  y vuelve a ella en el game over*/

    public static PortadaManager PortMan;

    public enum Estado { Portada, Playing }

    public static Estado estado;

    /// <summary>
    /// True while the cover shows and Play may start.
    /// </summary>
    public bool Permit { get; private set; }

    [SerializeField] private GameObject portada;
    [SerializeField] private GameObject creadorPelotas;

    private void Awake()
    {
        PortMan = this;

        estado = Estado.Portada;

        Permit = true;
    }

    public void EstadoPlaying()
    {
        estado = Estado.Playing;
        Permit = false;

        portada.SetActive(false);

        // Al activarse, el creador instancia la primera pelota.
        creadorPelotas.SetActive(true);
    }

    public void EstadoPortada()
    {
        estado = Estado.Portada;

        Destroy(CreadorPelotas.CP.ultPelota.gameObject);
        creadorPelotas.SetActive(false);

        portada.SetActive(true);
        Permit = true;

        // El intersticial aleatorio solo sale en la portada.
        AdmobController.Admob.RandomIntersticial();
    }
}
