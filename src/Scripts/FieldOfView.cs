/*
 * Builds a fan-shaped view mesh once at start. It casts 51 rays across 90 degrees from the point
 * (0,0), and each ray ends at its first 2D hit or at 50 units. Each pair of neighbouring ray ends
 * forms a triangle with the origin vertex.
 */
using CodeMonkey.Utils;
using UnityEngine;

public class FieldOfView : MonoBehaviour
{
    private void Start()
    {
        Mesh mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;

        float fov = 90;
        Vector3 origin = Vector3.zero;
        int rayCount = 50;

        float angle = 0f; 
        // 90 / 50 = 1.8 degrees per step; angle decreases each ray, so the sweep goes from 0 to
        // -90.
        float angleIncrease = fov / rayCount;
        float viewDis = 50f;

        // The loop runs rayCount + 1 times (i = 0 to 50), plus one origin vertex, for 52 vertices.
        Vector3[] vertices = new Vector3[rayCount + 1 + 1];
        Vector2[] uv = new Vector2[vertices.Length];
        // One triangle fills each gap between neighbouring rays, giving 50 triangles; the first
        // ray has no predecessor, hence the i > 0 check.
        int[] triangles = new int[rayCount * 3];

        vertices[0] = origin;
        int vertexIndex = 1;
        int triangleIndex= 0;
        for (int i = 0; i <= rayCount; i++)
        {
            RaycastHit2D raycastHit2D= Physics2D.Raycast(origin, UtilsClass.GetVectorFromAngle(angle), viewDis);
            Vector3 vertex;

            if (raycastHit2D.collider == null)
            {
                vertex = origin + UtilsClass.GetVectorFromAngle(angle) * viewDis;

            }
            else
            {
                vertex = raycastHit2D.point;

            }
            vertices[vertexIndex] = vertex;
            if (i > 0)
            {
                triangles[triangleIndex+0] = 0;
                triangles[triangleIndex+1] = vertexIndex - 1;
                triangles[triangleIndex+2] = vertexIndex;
                triangleIndex += 3;
            }
            vertexIndex ++;

            angle -= angleIncrease;
        }

       mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
    }
}
