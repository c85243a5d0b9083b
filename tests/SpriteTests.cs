using UnityEngine;
using Xunit;
using Clip = AnimatingSprite.Animation2D;

public class SpriteTests : SceneTest
{
    // Set up as a prefab is, then woken as a live copy.
    static T Wake<T>(T c) where T : Component
    {
        // The original leaves the scene, so only the copy gets Start and Update. The original ran
        // Awake at AddComponent with empty fields, and the copy's Awake runs after the fields are
        // copied.
        Object.Destroy(c.gameObject);
        return ((GameObject)Object.Instantiate(c.gameObject)).GetComponent<T>();
    }

    // 4 columns; 250 px high, so rows step 0.256.
    static AnimatingSprite MakeSprite()
    {
        var s = new GameObject("hero").AddComponent<AnimatingSprite>();
        s.gameObject.AddComponent<MeshRenderer>();
        s.m_animationData = new AnimatingSprite.AnimationData
        {
            m_frameSizeInPixels = new Vector2(64, 64),
            m_spriteSheet = new Material(Shader.Find("x")) { mainTexture = new Texture2D(256, 250) }
        };
        s.m_animations = new[]
        {
            new Clip { m_animationName = "walk", m_startFrame = 2, m_endFrame = 5, m_duration = 1 },
            new Clip { m_animationName = "hit", m_startFrame = 3, m_endFrame = 6, m_duration = 1 }
        };
        return Wake(s);
    }

    // Corners from top left, clockwise.
    static void AssertUv(Component s, float l, float t, float r, float b)
    {
        var uv = s.GetComponent<MeshFilter>().mesh.uv;
        float[] want = { l, t, r, t, r, b, l, b };
        for (int i = 0; i < 8; i++) Assert.Equal(want[i], i % 2 == 0 ? uv[i / 2].x : uv[i / 2].y, 4);
    }

    [Fact]
    public void AnimatingSpriteLoopsClipFramesOnTheSheet()
    {
        var s = MakeSprite();
        Assert.Same(s.m_animationData.m_spriteSheet, s.m_mr.sharedMaterial);
        RunFrames(1, 0.6f);
        // 0.6 s into a 1 s clip of frames 2 to 5 gives 0.25 s a frame, so frame 4, the first of
        // the second row: u 0 to 0.25, v 1 − 0.256 = 0.744 down to 0.488.
        AssertUv(s, 0, .744f, .25f, .488f);
        RunFrames(1, 0.2f);
        // 0.8 s is frame 5, the next column.
        AssertUv(s, .25f, .744f, .5f, .488f);
        RunFrames(1, 0.5f);
        // 1.3 s wraps to 0.3 s, frame 3, the last column of the top row, from v 1 to 0.744.
        AssertUv(s, .75f, 1, 1, .744f);
    }

    [Fact]
    public void OnceClipHoldsEndFrameAndFlipsSwapEdges()
    {
        var s = MakeSprite();
        s.PlayOnce("hit");
        RunFrames(2, 0.6f);
        // 1.2 s passes the 1 s clip, which holds its end frame 6: third column, second row.
        AssertUv(s, .5f, .744f, .75f, .488f);
        s.m_flipHorizontal = true;
        RunFrames(1);
        // Horizontal flip swaps left and right, and the vertical flip then swaps top and bottom.
        // The extra 0.1 s frames stay on the held frame.
        AssertUv(s, .75f, .744f, .5f, .488f);
        s.m_flipVertical = true;
        RunFrames(1);
        AssertUv(s, .75f, .488f, .5f, .744f);
    }

    [Fact]
    public void PlayKeepsTimerOfCurrentClipAndResetsTheClipLeft()
    {
        var s = MakeSprite();
        RunFrames(1, 0.6f);
        s.Play("walk");
        RunFrames(1, 0.2f);
        // Playing the clip already running keeps its timer, 0.6 + 0.2 = 0.8 s, so frame 5.
        Assert.Equal(5, s.CurrentAnimation.Frame);
        s.Play("hit");
        s.Play("walk");
        RunFrames(1, 0.3f);
        // Switching to hit and back restarts walk, so 0.3 s gives frame 2 + 1 = 3.
        Assert.Equal(3, s.CurrentAnimation.Frame);
        s.Play("fly");
        Assert.Contains("Warning: hero needs to have animation fly", Log.ToString());
    }

    [Fact]
    public void FilledSpriteShowsItsTextureOnACopyOfTheReferenceMaterial()
    {
        var s = new GameObject().AddComponent<MeshRenderer>().gameObject.AddComponent<FilledSprite>();
        var reference = s.m_referenceMaterial = new Material(Shader.Find("x"));
        s.m_texture = new Texture2D(2, 2);
        s = Wake(s);
        var mr = s.GetComponent<MeshRenderer>();
        Assert.Same(s.m_texture, mr.sharedMaterial.mainTexture);
        s.DisplayTexture = new Texture2D(4, 4);
        Assert.Same(s.DisplayTexture, mr.sharedMaterial.mainTexture);
        // The reference material keeps no texture, so the sprite is expected to show its textures
        // on a copy.
        Assert.Null(reference.mainTexture);
    }
}
