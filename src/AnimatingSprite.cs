/*
 * Plays frame animations from a sprite sheet by rewriting the mesh UVs every frame. Awake puts the
 * sheet material on the renderer. In play mode it also works out the frame grid, indexes the
 * animations by name and starts on the first one. Update advances the current animation's timer
 * and turns its frame into four UV corners. Play switches animations by name, and PlayLoop and
 * PlayOnce then set the loop flag on whichever animation is current.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatingSprite : Sprite 
{
	[System.Serializable]
	public class AnimationData {
		public Vector2 m_frameSizeInPixels;
		
		private Vector2 m_sheetSize;
		private Vector2 m_numFrames;
		private Vector2 m_uvCoordsPerFrame;
		
		public Material m_spriteSheet;
		
		public Vector2[] GetUVCoordsForFrame(int frame, bool flipHorizontal, bool flipVertical) {
			// Turns the frame index into a grid column and row counted from the top-left. With 4
			// columns, frame 6 gives (2, 1).
			Vector2 frameCoords = new Vector2(frame % m_numFrames.x, Mathf.FloorToInt(frame / m_numFrames.x));
			
			// uvCoords is the frame's right/bottom edge and uvCoords2 its left/top edge, since v
			// runs upward from 1. With 0.25 x 0.5 per frame, cell (2, 1) gives (0.75, 0) and (0.5,
			// 0.5).
			Vector2 uvCoords = new Vector2(m_uvCoordsPerFrame.x * (frameCoords.x + 1), 
				                           (1 - m_uvCoordsPerFrame.y * (frameCoords.y + 1)));
			Vector2 uvCoords2 = new Vector2(m_uvCoordsPerFrame.x * frameCoords.x, 
				                            (1 - m_uvCoordsPerFrame.y * frameCoords.y));
			
			// Swapping the two edges mirrors the image without moving it to another cell.
			if(flipHorizontal) {
				float temp = uvCoords.x;
				uvCoords.x = uvCoords2.x;
				uvCoords2.x = temp;
			}
			
			if(flipVertical) {
				float temp = uvCoords.y;
				uvCoords.y = uvCoords2.y;
				uvCoords2.y = temp;
			}
			
			// Unflipped corner order is left-top, right-top, right-bottom, left-bottom.
			return new Vector2[]  {
				new Vector2(uvCoords2.x, uvCoords2.y),
				new Vector2(uvCoords.x, uvCoords2.y),
				new Vector2(uvCoords.x, uvCoords.y),
				new Vector2(uvCoords2.x, uvCoords.y),
			};
		}
		
		public void Init() {
			Texture tex = m_spriteSheet.mainTexture;
			m_sheetSize = new Vector2(tex.width, tex.height);
			
			m_numFrames = new Vector2(m_sheetSize.x / m_frameSizeInPixels.x, 
									m_sheetSize.y / m_frameSizeInPixels.y);
			// The UV step uses the unfloored count, so leftover pixels are never sampled. A 100px
			// sheet with 32px frames gives a step of 0.32 and 3 whole columns.
			m_uvCoordsPerFrame = new Vector2(1.0f / m_numFrames.x, 1.0f / m_numFrames.y);
			
			m_numFrames = new Vector2(Mathf.Floor(m_numFrames.x), Mathf.Floor(m_numFrames.y));
		}
	}

	[System.Serializable]
	public class Animation2D {
		public string m_animationName;
		public int m_startFrame;
		public int m_endFrame;
		public bool m_loop = true;
		public float m_duration;
		
		private float m_animationTimer;
		
		private int m_currentFrame;
		public int Frame {
			get{ return m_currentFrame; }
		}
		
		public void Reset() {
			m_animationTimer = 0.0f;
			m_currentFrame = 0;
		}
		
		public void UpdateAnimation() {
			m_animationTimer += Time.deltaTime;
			// A non-looping animation holds on its end frame once the duration has passed, because
			// the timer keeps growing.
			if(m_animationTimer >= m_duration) {	
				if(m_loop) {
					m_animationTimer = m_animationTimer - m_duration;				
				}
				else {
					m_currentFrame = m_endFrame;
					return;
				}
			}
			
			int numFrames = (m_endFrame + 1 - m_startFrame);
			// With start 4, end 7, duration 1 and timer 0.6, this gives floor(2.4) + 4 = 6.
			m_currentFrame = Mathf.FloorToInt(((m_animationTimer / m_duration) * numFrames)) + m_startFrame;
		}
		
	}

	public bool m_flipHorizontal = false;
	public bool m_flipVertical = false;
	
	public AnimationData m_animationData;
	public Animation2D[] m_animations;
	
	protected Dictionary<string, Animation2D> m_animationNameToAnimation;
	protected Animation2D m_currentAnimation;
	public Animation2D CurrentAnimation {
		get {
			return m_currentAnimation;
		}
	}
	
	public bool IsInThisAnimation(string animationToCheck) {
		if(m_animationNameToAnimation.ContainsKey(animationToCheck))
			return m_animationNameToAnimation[animationToCheck] == m_currentAnimation;
		return false;
	}

	protected override void Awake () {
		base.Awake();
		
		if(Application.isPlaying) {
			// Play mode assigns the instance material, while edit mode sets sharedMaterial and
			// checks for nulls first.
			if(m_mr.material != m_animationData.m_spriteSheet) {
				m_mr.material = m_animationData.m_spriteSheet;
			}
		}
		else {		
			if(m_mr != null && m_animationData.m_spriteSheet != null) {
				if(m_mr.sharedMaterial != m_animationData.m_spriteSheet) {
					m_mr.sharedMaterial = m_animationData.m_spriteSheet;
				}
			}
		}
		
		if(Application.isPlaying) {
			m_animationData.Init();
			m_animationNameToAnimation = new Dictionary<string, Animation2D>();
			foreach(Animation2D anim in m_animations) {
				// If two animations share a name, the later one replaces the earlier one.
				m_animationNameToAnimation[anim.m_animationName] = anim;
			}
			
			if(m_animations.Length > 0)
				m_currentAnimation = m_animations[0];
		}
		
	}
	
	
	protected void Update () {
		if(Application.isPlaying && m_currentAnimation != null) {
			m_currentAnimation.UpdateAnimation();
			m_mesh.uv = m_animationData.GetUVCoordsForFrame(m_currentAnimation.Frame, m_flipHorizontal, m_flipVertical);
		}
	}

	public void Play(string animation){
		try {
			Animation2D newAnim = m_animationNameToAnimation[animation];
			// Only the outgoing animation is reset, so playing the current one again carries on
			// without restarting.
			if(newAnim != m_currentAnimation) {
                m_currentAnimation.Reset();
            }
            m_currentAnimation = m_animationNameToAnimation[animation];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			if(e != null){
				Debug.LogWarning(this.gameObject.name + " needs to have animation " + animation);
			}
		}
	}
	
	public void PlayLoop(string animation) {
		Play(animation);
		// The flag goes on whatever is current after Play, which is the old animation if the name
		// was not found.
		m_currentAnimation.m_loop = true;
	}
	
	public void PlayOnce(string animation) {
		Play(animation);
		m_currentAnimation.m_loop = false;
	}
}
