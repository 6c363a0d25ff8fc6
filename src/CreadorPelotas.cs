/*
 * Spawns ball pivots at its own position with a random yaw and keeps the latest one in ultPelota.
 * It drops that ball on a click or tap while GameManager.GM.SigBola is true.
 */
using UnityEngine;

public class CreadorPelotas : MonoBehaviour
{

    /*Script de la pelotas*/

    public static CreadorPelotas CP;

    public PelotaController ultPelota { get; private set; }

    [SerializeField] private PelotaController pelota;

    private void Awake()
    {
        CP = this;
    }
    private void OnEnable()
    {
        Debug.Log("STARTTTT!!!");
        // The first ball is placed when this object is enabled, and BolaManager creates each later
        // one.
        InstanciarPelota();
    }

    private void Update()

    {

        if (Input.GetMouseButtonDown(0) && GameManager.GM.SigBola == true) // clic izquierdo || toque normal
        {
            SoltarPelota();
        }
    }

    public void InstanciarPelota()
    {
        ultPelota = Instantiate(pelota, transform.position, Quaternion.Euler(new Vector3(0, Random.Range(0f, 360f), 0)));
    }

    private void SoltarPelota()
    {
        ultPelota.SoltarPelota();
    }





}
