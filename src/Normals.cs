/*
 * Makes the mesh double-sided at Start by adding a second copy of every vertex with its normal
 * flipped, plus a mirrored triangle for each original one.
 */
using UnityEngine;

public class Normals : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // MeshFilter.mesh hands back this object's own mesh instance, so the shared asset is left
        // untouched.
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        Vector2[] uvs = mesh.uv;
        Vector3[] normals = mesh.normals;
        int meshVertexCount = vertices.Length;

        // The first half of each array keeps the original data and the second half is the back
        // face. With 24 vertices the arrays hold 48, and vertex 5's back copy sits at 29.
        Vector3[] verts = new Vector3[meshVertexCount * 2];
        Vector2[] UVs = new Vector2[meshVertexCount * 2];
        Vector3[] norms = new Vector3[meshVertexCount * 2];

        for (int i = 0; i < meshVertexCount; i++)
        {
            verts[i] = verts[i + meshVertexCount] = vertices[i];
            UVs[i] = UVs[i + meshVertexCount] = uvs[i];
            norms[i] = normals[i];
            norms[i + meshVertexCount] = -normals[i];
        }

        int[] triangles = mesh.triangles;
        int meshTriangleCount = triangles.Length;
        int[] tris = new int[meshTriangleCount * 2];


        for (int i = 0; i < meshTriangleCount; i += 3)
        {
            tris[i] = triangles[i];
            tris[i + 1] = triangles[i + 1];
            tris[i + 2] = triangles[i + 2];
            int a = i + meshTriangleCount;

            // The indices are shifted by meshVertexCount to reach the flipped copies. Swapping the
            // second and third corners reverses the winding, so these triangles face the other
            // way.
            tris[a] = triangles[i] + meshVertexCount;
            tris[a + 2] = triangles[i + 1] + meshVertexCount;
            tris[a + 1] = triangles[i + 2] + meshVertexCount;
        }
        // Vertices are assigned before triangles because Unity rejects triangle indices beyond the
        // current vertex count.
        mesh.vertices = verts;
        mesh.uv = UVs;
        mesh.normals = norms;
        mesh.triangles = tris;
    }
}
