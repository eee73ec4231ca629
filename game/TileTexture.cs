/*
 * Runs once at start to rewrite a box mesh's UVs so its texture repeats once per unit of local
 * scale on every face, whatever the box's proportions.
 */
using UnityEngine;

public class TileTexture : MonoBehaviour
{
	void Start ()
	{
		float x = transform.localScale.x;
		float y = transform.localScale.y;
		float z = transform.localScale.z;
		// tiling is the largest scale axis: scale (4,2,1) gives 4, so an x-by-y face spans UV 0..1
		// by 0..0.5.
		float tiling = x > y ? x : y;
		tiling = tiling > z ? tiling : z;
		var mesh = transform.GetComponent<MeshFilter>().mesh;
		Vector2[] uvs = new Vector2 [mesh.uv.Length];
		uvs = mesh.uv;
		// Indices reach 23, so the mesh needs at least 24 UVs. Each group of four sets one face
		// from the two axes it spans.
		uvs[ 2] = new Vector2(0, y/tiling);
		uvs[ 3] = new Vector2(x/tiling, y/tiling);
		uvs[ 0] = new Vector2(0, 0);
		uvs[ 1] = new Vector2(x/tiling, 0);
		uvs[11] = new Vector2(0, y/tiling);
		uvs[10] = new Vector2(x/tiling, y/tiling);
		uvs[ 7] = new Vector2(0, 0);
		uvs[ 6] = new Vector2(x/tiling, 0);
		uvs[19] = new Vector2(0, y/tiling);
		uvs[17] = new Vector2(z/tiling, y/tiling);
		uvs[16] = new Vector2(0, 0);
		uvs[18] = new Vector2(z/tiling, 0);
		uvs[23] = new Vector2(0, y/tiling);
		uvs[21] = new Vector2(z/tiling, y/tiling);
		uvs[20] = new Vector2(0, 0);
		uvs[22] = new Vector2(z/tiling, 0);
		uvs[ 4] = new Vector2(0, z/tiling);
		uvs[ 5] = new Vector2(x/tiling, z/tiling);
		uvs[ 8] = new Vector2(0, 0);
		uvs[ 9] = new Vector2(x/tiling, 0);
		uvs[15] = new Vector2(z/tiling, 0);
		uvs[13] = new Vector2(z/tiling, x/tiling);
		uvs[12] = new Vector2(0, 0);
		uvs[14] = new Vector2(0, x/tiling);
		mesh.uv = uvs;
		// With the scale-(4,2,1) example, texture scale 4 makes that face repeat 4 times by 2.
		renderer.material.SetTextureScale ("_MainTex", new Vector2 (tiling, tiling));
	}
}
