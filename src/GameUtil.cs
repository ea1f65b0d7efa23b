/*
 * Static math and drawing helpers. angleToRadian is a pure conversion that uses no Unity state.
 */
using UnityEngine;

public class GameUtil
{
    public static void DrawSector(Transform trans, float radius, float angle, Color color)
    {
    }

    //角度转弧度
    public static float angleToRadian(float angle)
    {
        // Multiplies by π/180, so 180 degrees gives about 3.14159 and 90 gives about 1.5708.
        return angle * 0.017453292f;
    }

    public static void DrawVerticleCircle(float radius)
    {
    }


    public static void DrawHorizontalCircle(float radius)
    {
    }

    private static GameObject CreateTriangle(bool isVeticle, float radius)
    {
        GameObject triangle = new GameObject("Triangle");
        triangle.AddComponent<MeshFilter>();
        triangle.AddComponent<MeshRenderer>();
        Mesh mesh = triangle.transform.GetComponent<MeshFilter>().mesh;
        mesh.Clear();
        Vector3[] vertices = new Vector3[3];
        Vector2[] uv = new Vector2[3];
        vertices[0] = Vector3.zero;
        vertices[1] = Vector3.left * radius;
        if (isVeticle)
        {
            vertices[2] = new Vector3(-radius * Mathf.Cos(0.17453292f), -radius * Mathf.Sin(0.17453292f));
        }
        else
        {
            vertices[2] = new Vector3(-radius * Mathf.Cos(0.17453292f), 0f, radius * Mathf.Sin(0.17453292f));
        }
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = new int[]
        {
            0,1,2
        };
        return triangle;
    }
}
