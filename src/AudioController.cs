/*
 * Holds the camera's AudioSource and the game's sound clips, and plays each clip by swapping it
 * into that one source, so a new sound cuts off any sound still playing. Whether sound is on is
 * saved in PlayerPrefs under "volumen" as 1 or 0 and applied in Start.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{

    /*Script AudioSource de la camara*/
    /*Aqui se guarda los distintos audios y se controla 
  el On Off de los sonidos de los botones mediante playerprefs*/

    //GENERAL AUDIOS
    #region general audios
    public static AudioController AC;

    public AudioSource AudioS { get; private set; }
    #endregion

    [SerializeField] private AudioClip boton,
                                       embocarBola,
                                       perderNivel,
                                       gameOver,
                                       startPlaying,
                                       rebotarPelota;


    private void Awake()
    {
        AC = this;
    }

    private void Start()
    {
        AudioS = GetComponent<AudioSource>();

        int i = PlayerPrefs.GetInt("volumen", 1);

        // A BotonesController must be on the same GameObject, because when the saved value is 0
        // its sound button sprite is flipped to show the muted state.
        if (i == 0)
        {
            GetComponent<BotonesController>().SonidoInicio();

            AudioS.volume = i;
        }
        else
        {
            AudioS.volume = i;
        }

    }

    public void ActivarDesactivarSonido()
    {

        // The volume is only ever set to 0 or 1 here, so this exact comparison switches between
        // the two and saves the new state.
        if (AudioS.volume == 1f)
        {
            AudioS.volume = 0f;
            PlayerPrefs.SetInt("volumen", 0);
        }
        else
        {
            AudioS.volume = 1f;

            PlayerPrefs.SetInt("volumen", 1);
        }
    }

    public void SonidoBtn()
    {
        AudioS.clip = boton;

        AudioS.Play();
    }

    public void SonidoEmbocarBola()
    {
        AudioS.clip = embocarBola;

        AudioS.Play();
    }

    public void SonidoPerderNivel()
    {
        AudioS.clip = perderNivel;

        AudioS.Play();
    }
    public void SonidoStartPlaying()
    {
        AudioS.clip = startPlaying;

        AudioS.Play();
    }
    public void SonidoGameOver()
    {
        AudioS.clip = gameOver;

        AudioS.Play();
    }

    public void SonidoRebotarPelota()
    {
        AudioS.clip = rebotarPelota;

        AudioS.Play();
    }

}
