/*
 * Builds and caches meshes with one triangle per cell of a width-by-height grid. The triangles are
 * split across several meshes to stay under the per-mesh vertex limit. A triangle's three vertices
 * share the cell position in the -1 to 1 range and differ only in UV, while uv2 carries the cell's
 * normalized coordinate. The static cache is rebuilt only when the triangle count changes or a
 * cached mesh has been destroyed.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	internal class Triangles
	{
		public Triangles () { }

		private static Mesh[] meshes = null;
		private static int currentTris;

		private static bool HasMeshes ()
		{
			if (meshes == null)
				return false;
			for (int i = 0; i < meshes.Length; i++)
			{
				if (null == meshes[i])
					return false;
			}
			return true;
		}

		private static void Cleanup ()
		{
			if (meshes == null)
				return;
			for (int i = 0; i < meshes.Length; i++)
			{
				if (null != meshes[i])
				{
					Object.DestroyImmediate (meshes [i]);
					meshes[i] = null;
				}
			}
			meshes = null;
		}

		private static Mesh[] GetMeshes (int totalWidth, int totalHeight)
		{
			if (HasMeshes () && currentTris == (totalWidth * totalHeight))
				return meshes;

			// we need to generate meshes
			// unity can only handle 65000 verts per mesh
			// we use around 3 verts per tri (each vertex unique due to discrete indices for uvs and so on)
			// +some extra buffer we actually can go until about 21845 tris (*3 = 65535)
			const int maxTris = 21666;
			int totalTris = totalWidth * totalHeight;

			currentTris = totalTris;
			
			// For example, 100 by 300 gives 30000 triangles, and 30000 / 21666 rounds up to 2
			// meshes. The first holds 21666 triangles and the second holds 8334.
			int meshCount = Mathf.CeilToInt (1.0f * totalTris / (1.0f * maxTris));
			// Old meshes are destroyed before the array is replaced, so they do not linger.
			Cleanup ();
			meshes = new Mesh [meshCount];

			// tris that need to be build
			int tris = 0;
			int currentMesh = 0;

			for (tris = 0; tris < totalTris; tris += maxTris)
			{
				int trisCount = Mathf.FloorToInt (Mathf.Clamp (totalTris - tris, 0, maxTris));
				meshes [currentMesh] = GetMesh (trisCount, tris, totalWidth, totalHeight);

				currentMesh++;
			}

			return meshes;
		}

		private static Mesh GetMesh (int triCount, int triOffset, int totalWidth, int totalHeight)
		{
			Mesh m = new Mesh ();
			// DontSave keeps the generated meshes out of saved scenes.
			m.hideFlags = HideFlags.DontSave;
			
			Vector3[] vertices = new Vector3 [triCount * 3];
			Vector2[] uvs = new Vector2 [triCount * 3];
			Vector2[] uv2s = new Vector2 [triCount * 3];
			int[] triangles = new int[triCount * 3];
			
			for (int i = 0; i < triCount; i++)
			{
				int i3 = i * 3;
				
				int id = triOffset + i;

				// Both divisions are integer divisions. For example, with width 4, height 2 and id
				// 5, x = 1/4 = 0.25 and y = 1/2 = 0.5, so the center is (-0.5, 0, 1).
				float x = Mathf.Floor (id % totalWidth) / totalWidth;
				float y = Mathf.Floor (id / totalWidth) / totalHeight;
				
				Vector3 center = new Vector3 (x * 2.0f - 1.0f, y * 2.0f - 1.0f, 1.0f);
				vertices [i3] = center;
				vertices [i3 + 1] = center;
				vertices [i3 + 2] = center;

				uvs [i3] = new Vector2 (0.0f, 0.0f);
				uvs [i3 + 1] = new Vector2 (1.0f, 0.0f);
				uvs [i3 + 2] = new Vector2 (0.0f, 1.0f);

				uv2s [i3] = new Vector2 (x, y);
				uv2s [i3 + 1] = new Vector2 (x, y);
				uv2s [i3 + 2] = new Vector2 (x, y);

				// No vertices are shared, so the indices simply run in order.
				triangles [i3] = i3;
				triangles [i3 + 1] = i3 + 1;
				triangles [i3 + 2] = i3 + 2;
			}
			
			m.vertices = vertices;
			m.triangles = triangles;
			m.uv = uvs;
			m.uv2 = uv2s;
			
			return m;
		}
	}
}
