/*
 * Sets up a spinning pivot that carries one ball as child 0. It gives the ball a random material
 * with a matching tag and trail colour, and on release hands the ball over to physics.
 */
using UnityEngine;

public class PelotaController : MonoBehaviour
{
    /*Script del molinete de las pelotas que van girando en sentido horario*/

    private void Start()
    {

        // The upper bound is exclusive and grows with ScoreManager.Nivel, so level 0 gives index 0
        // or 1. Mat and Tag use the same index, which makes the colour and tag match.
        int random = Random.Range(0, 2 + ScoreManager.Nivel);

        Transform child = transform.GetChild(0);


        child.GetComponent<Renderer>().material = GameManager.GM.Mat[random];

        child.tag = GameManager.GM.Tag[random];



        Color colorMat = child.GetComponent<Renderer>().material.color;
        Debug.Log("Color material: " + colorMat);


        Gradient miGradiente = new Gradient()
        {
            alphaKeys = new GradientAlphaKey[]
            {
                new GradientAlphaKey(0.4f, 0f),
                new GradientAlphaKey(0.05f, 1f),

            },

            colorKeys = new GradientColorKey[]
            {
                new GradientColorKey(colorMat, 0f),
                new GradientColorKey(colorMat, 1f),
            }
        };

        TrailRenderer tR = child.GetComponent<TrailRenderer>();

        tR.colorGradient = miGradiente;
    }

    void FixedUpdate()
    {

        transform.Rotate(new Vector3(0, -2 - GameManager.GM.Velocidad, 0));

    }

    public void SoltarPelota()
    {

        GameManager.GM.SigBola = false;
        Transform child = transform.GetChild(0);
        child.GetComponent<Rigidbody>().useGravity = true;
        child.GetComponent<Rigidbody>().isKinematic = false;
        child.GetComponent<BolaManager>().JoysActivo = true;

        // The ball is detached first so that it survives when the pivot is destroyed.
        transform.DetachChildren();
        Destroy(gameObject);
    }
}
