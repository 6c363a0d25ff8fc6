using UnityEngine;

public class MolineteController : MonoBehaviour
{

    /* Script de los molinetes */

    void FixedUpdate()
    {
        //Rota sumando a la velocidad base la velocidad que se puede
        //editar desde el elemento global GameManager

        transform.Rotate(new Vector3(0, 1.5f + GameManager.GM.Velocidad, 0));
    }
}
