/*
 * Checks single game components, each built on new objects and run by Host.Frame so per-frame
 * updates and coroutines move in step with the assertions. Tests that place scene objects start
 * with Host.Clear so nothing from an earlier test is still being updated; the buffer and
 * line-graph tests build plain objects only and skip it. The assertions pin exact per-frame
 * amounts, so a changed step size shows up as a changed number here.
 */
using CALNELIA.Glow;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Runs the host for the given number of frames with no key held; zero or less runs none.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }

    [Fact]
    public void BounceBobsSizePulsesAndLightFades()
    {
        Host.Clear();
        Transform bouncer = new GameObject("Bouncer").AddComponent<BounceScript>().transform;
        Transform pulser = new GameObject("Pulser").AddComponent<SizeChanger>().transform;
        pulser.localScale = new Vector3(1, 3, 1);
        pulser.GetComponent<SizeChanger>().bottomScale = 1;
        pulser.GetComponent<SizeChanger>().topScale = 1.03f;
        pulser.GetComponent<SizeChanger>().speed = 0.01f;
        Light light = new GameObject("Lamp").AddComponent<Light>();
        light.gameObject.AddComponent<LightTimer>().lifetime = 2;
        float high = 0;
        float low = 0;
        float wide = 1;
        // Sixty frames, tracking the bouncer's highest and lowest y and the widest x scale, with
        // the pulse checked against its band on every frame.
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
            high = System.Math.Max(high, bouncer.position.y);
            low = System.Math.Min(low, bouncer.position.y);
            wide = System.Math.Max(wide, pulser.localScale.x);
            Assert.InRange(pulser.localScale.x, 0.98f, 1.05f);
        }
        // The bob is even about zero: about 0.02 up and 0.02 down within sixty frames.
        Assert.Equal(0.02f, high, 2);
        Assert.Equal(-0.02f, low, 2);
        Assert.True(wide > 1.02f);
        // Only the x scale pulses; the y of 3 set above is left alone.
        Assert.Equal(3, pulser.localScale.y);
        // With a lifetime of 2 the light reads 0.5 after sixty frames.
        Assert.Equal(0.5f, light.intensity, 2);
    }

    [Fact]
    public void AgentIsSentToTheFirstWaypoint()
    {
        Host.Clear();
        GameObject waypoint = new GameObject("Waypoint");
        waypoint.transform.position = new Vector3(3, 0, 4);
        GameObject go = new GameObject("Agent");
        NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
        // The second waypoint is there only to show the agent is sent to the first.
        go.AddComponent<AgentController>().waypoints = new GameObject[] { waypoint, new GameObject("Other") };
        Host.Frame();
        Assert.Equal(new Vector3(3, 0, 4), agent.destination);
    }

    [Fact]
    public void AudioFadesAndImageFades()
    {
        Host.Clear();
        GameObject go = new GameObject("Audio");
        GameManager runner = go.AddComponent<GameManager>();
        AudioSource music = go.AddComponent<AudioSource>();
        AudioSource rising = go.AddComponent<AudioSource>();
        AudioSource played = go.AddComponent<AudioSource>();
        Image image = go.AddComponent<Image>();
        image.color = new Color(0, 0, 0, 0);
        music.Play();
        runner.StartCoroutine(AudioController.FadeOut(music, 1));
        runner.StartCoroutine(AudioController.FadeIn(rising, 1, 0.5f));
        runner.StartCoroutine(AudioController.FadeInPlay(played, 2, 1));
        runner.StartCoroutine(AudioController.FadeImage(image, 0.05f));
        Frames(30);
        // each fade takes its first step at once, then one a frame
        Assert.Equal(1 - 31 / 60f, music.volume, 3);
        Assert.True(music.isPlaying);
        // The image alpha rises from 0 by the same 1/60 a step.
        Assert.Equal(31 / 60f, image.color.a, 3);
        Frames(40);
        // By frame 70 the fade-out has reached zero and stopped the source.
        Assert.Equal(0, music.volume);
        Assert.False(music.isPlaying);
        // The rising fade stops at its target of 0.5, not at 1.
        Assert.Equal(0.5f, rising.volume, 2);
        Assert.True(rising.isPlaying);
        // The two-second fade rises half as fast: 71 steps of 1/120 give 71/120 ≈ 0.592.
        Assert.Equal(71 / 120f, played.volume, 3);
        Assert.True(image.color.a >= 1);
    }

    [Fact]
    public void MipBufferKeepsATextureAndAnIdPerLevel()
    {
        RenderContext[] levels = { new RenderContext(new RenderDimension(64, 32)), new RenderContext(new RenderDimension(32, 16)) };
        MipBuffer buffer = new MipBuffer("_Glow");
        Assert.Equal(PipelineProperties.renderBufferSize, buffer.identifiers.Length);
        // Each level's id is the id of the base name plus the level number, so level 1 uses the id
        // of "_Glow1".
        Assert.Equal(Shader.PropertyToID("_Glow1"), buffer.identifiers[1]);
        Assert.NotEqual(buffer.identifiers[0], buffer.identifiers[1]);
        buffer.CreateTemporary(levels, 1, Compatibility.CheckSupportedRenderTextureFormat());
        RenderTexture texture = buffer.renderTargets[1];
        // The level-1 texture takes that level's size, 32 by 16, and the HDR format.
        Assert.Equal((32, 16, RenderTextureFormat.DefaultHDR), (texture.width, texture.height, texture.format));
        // Clearing hands the texture back to the pool, so the next request for the same size and
        // format returns that very object.
        buffer.ClearTemporary(1);
        Assert.Same(texture, levels[1].GetTemporary(RenderTextureFormat.DefaultHDR));
        Assert.Equal(32, new RenderDimension(32, 16).renderDimension.width);
        Assert.Equal(2, new MinMaxRange(1, 2).maxValue);
        Assert.Equal(-1, new MinMaxRangeAttribute(-1, 1).minLimit);
    }

    [Fact]
    public void LinesBuildAGraph()
    {
        ConversationSystem.Lines.Line end = new ConversationSystem.Lines.Line("Bye.");
        ConversationSystem.Lines.Line start = new ConversationSystem.Lines.Line("Hi.", new[] { new ConversationSystem.Lines.Line("Hello.", end), end });
        // The conversation is built only for its effect on the lines; the links are checked
        // afterwards.
        new ConversationSystem.Lines.Conversation(new[] { start, end });
        // The first choice leads to the same end object passed in, and the end line has no
        // successor.
        Assert.Same(end, start.playerNextLine[0].nextLine);
        Assert.Null(end.nextLine);
    }
}
