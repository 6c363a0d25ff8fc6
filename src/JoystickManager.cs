using UnityEngine;

public class JoystickManager : MonoBehaviour
{

    /*Script que contiene el joystic, en el que luego
      se le aplica la fuerza a las pelotas*/

    public static JoystickManager JM;

    /// <summary>
    /// Assigned in the inspector.
    /// </summary>
    [SerializeField] private Joystick Joys;

    public Joystick joystick
    {
        get { return Joys; }
    }
    

    private void Awake()
    {
        JM = this;
    }

   

}
