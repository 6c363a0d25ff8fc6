/*
 * Handles the UI buttons for starting play and for turning sound on and off, and keeps the sound
 * button's sprite in step with AudioController's volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotonesController : MonoBehaviour
{

    /*Script de los botones del UI, contiene 
  botones de reproducir y sonido*/

    [SerializeField] private Sprite SonidoOn;
    [SerializeField] private Sprite SonidoOff;
    [SerializeField] private Image BtnSon;

    public void BtnPlay()
    {
        if (PortadaManager.estado == PortadaManager.Estado.Portada && PortadaManager.PortMan.Permit == true)
        {
            PortadaManager.PortMan.EstadoPlaying();

            AudioController.AC.SonidoStartPlaying();
        }
    }

    public void BtnSonido()
    {
        if (BtnSon.sprite == SonidoOn)
        {

            BtnSon.sprite = SonidoOff;
            AudioController.AC.ActivarDesactivarSonido();
        }
        else
        {

            BtnSon.sprite = SonidoOn;
            AudioController.AC.ActivarDesactivarSonido();
        }

        // This plays after the switch, so it is heard only when sound has just been turned on.
        AudioController.AC.SonidoBtn();
    }

    /// <summary>
    /// Flips only the sprite and leaves the volume alone. AudioController calls it at start when
    /// the saved state is muted.
    /// </summary>
    public void SonidoInicio()
    {
        if (BtnSon.sprite == SonidoOn)
        {

            BtnSon.sprite = SonidoOff;
        }
        else
        {
            BtnSon.sprite = SonidoOn;
        }
    }
}
