/*
 * Copies the skinned mesh so the edits apply to this renderer's own mesh, then logs each UV and
 * shifts it up by 0.5.
 */
using UnityEngine;

public class messhUVTest : MonoBehaviour {

	
	void Start()
	{
		SkinnedMeshRenderer skinMeshRenderer = GetComponent<SkinnedMeshRenderer>();
		Mesh mesh = (Mesh)Instantiate(skinMeshRenderer.sharedMesh);
		skinMeshRenderer.sharedMesh = mesh;
		// This reads the UVs of the copied mesh.
		Vector2[] uv = mesh.uv;
		for (var i = 0; i < uv.Length; i++) {
			Debug.Log(uv[i].x+"_"+uv[i].y);
			uv[i] = new Vector2(uv[i].x,uv[i].y+0.5f);
		}
		mesh.uv = uv;
	}
	
	void Update () {
		
	}
}
