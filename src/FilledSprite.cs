using UnityEngine;

public class FilledSprite : Sprite
{
	public Material m_referenceMaterial;
	public Texture2D m_texture;
	public Texture2D DisplayTexture {
		set {
			// A copy is made so the new texture doesn't change other renderers that use the
			// reference material.
			Material newMat = new Material(m_referenceMaterial);
			m_referenceMaterial = newMat;
			m_mr.material = newMat;
				
			m_texture = value;
			m_mr.sharedMaterial.mainTexture = m_texture;
			m_referenceMaterial.mainTexture = m_texture;	
		}
		get {
			return m_texture;
		}
	}
	
	protected override void Awake () {
		
		if(Application.isPlaying) {
			if(m_mr == null) {
				m_mr = GetComponent<MeshRenderer>();
			}
		
			if(m_mr.material != m_referenceMaterial) {
				m_mr.material = m_referenceMaterial;
			}
		
			// A separate material instance is made only when the texture differs.
			if(m_texture != null && m_mr.sharedMaterial.mainTexture != m_texture) {
				//since this is a runtime only script, we can safely access the material to 
				//make an instance with only this texture different from the shared material
				m_mr.material = new Material(m_referenceMaterial);
				m_mr.sharedMaterial.mainTexture = m_texture;
			}
		}
		
		base.Awake();
	}
}
