/*
 * Controls a released ball: the joystick pushes it until it enters a trigger, which scores or
 * loses the level by tag and spawns the next ball.
 */
using UnityEngine;

public class BolaManager : MonoBehaviour
{

    /*Script de los prefabs de las pelotas*/

    Rigidbody rb;

    public bool JoysActivo;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    private void OnTriggerEnter(Collider col)
    {
        GameManager.GM.SigBola = true;

        CreadorPelotas.CP.InstanciarPelota();

        // A matching tag scores and any other tag loses the level. An Untagged trigger does
        // neither, but the ball is still replaced and destroyed.
        if (col.tag == gameObject.tag)
        {
            GameManager.SM.SumarScore();
        }
        else if (col.tag != "Untagged")
        {
            GameManager.SM.PerderNivel();
        }
        Destroy(gameObject);
    }

    private void OnCollisionEnter(Collision col)
    {
        AudioController.AC.SonidoRebotarPelota();
    }

    private void FixedUpdate()
    {

        if (GameManager.GM.SigBola == false && JoysActivo)
        {
            rb.AddForce(new Vector3 (JoystickManager.JM.joystick.Horizontal * 5, rb.velocity.y, JoystickManager.JM.joystick.Vertical * 5), ForceMode.Force);
        }    
    }


}
