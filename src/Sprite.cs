using UnityEngine;

public class Sprite : MonoBehaviour {
	public MeshRenderer m_mr;
	protected Mesh m_mesh;
	
	/// <summary>
	/// Puts a quad on the object's MeshFilter, its corners in the order of
	/// AnimatingSprite.AnimationData.GetUVCoordsForFrame: top left, top right, bottom right,
	/// bottom left, showing the whole texture.
	/// </summary>
	protected virtual void Awake() {
		if(m_mr == null) {
			m_mr = GetComponent<MeshRenderer>();
		}
		
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		if(meshFilter == null) {
			meshFilter = gameObject.AddComponent<MeshFilter>();
		}
		
		m_mesh = new Mesh();
		m_mesh.vertices = new Vector3[] {
			new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, -0.5f, 0)
		};
		m_mesh.uv = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };
		m_mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		meshFilter.mesh = m_mesh;
	}
}
