using UnityEngine;

public class GradientBackground : MonoBehaviour
{

    /*Script del degradado del fondo: un quad cuyos vertices
  de abajo y de arriba toman los colores del gradiente*/

    public Gradient Gradient { get; } = new Gradient();

    private Mesh mesh;

    private void Awake()
    {
        mesh = new Mesh();

        mesh.vertices = new Vector3[] { new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(-1, 1, 0), new Vector3(1, 1, 0) };
        // Vertices 0 and 1 are the bottom edge, 2 and 3 the top; these two triangles cover the
        // quad.
        mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };

        GetComponent<MeshFilter>().mesh = mesh;
    }

    public void ResetearGradiente()
    {
        Color abajo = Gradient.Evaluate(0);
        Color arriba = Gradient.Evaluate(1);

        // Order follows the vertices: bottom pair first, then top pair. Needs Awake to have made
        // the mesh.
        mesh.colors = new Color[] { abajo, abajo, arriba, arriba };
    }
}
