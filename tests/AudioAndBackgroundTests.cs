/*
 * Checks the audio and background managers of a freshly built scene. Each sound name should get
 * its own source carrying its clip, and saved volumes should reach the mixer. Menu, credits, pause
 * and game calls should switch which sources play. An unknown sound name should only print a
 * warning. A random background should paint the four walls one near-black colour, show a single
 * particle child with a faint start alpha and pull the camera colour away from white within a
 * second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioAndBackgroundTests : SceneTest
{
    [Fact]
    public void SoundsPlayByNameForTheGameTheMenuTheCreditsAndPause()
    {
        // Saved before the first frame runs; the mixer asserts below expect exactly these values,
        // so they must be read during that frame.
        PlayerPrefs.SetFloat("Sound", -10f);
        PlayerPrefs.SetFloat("Music", -20f);
        Engine.RunFrame();

        // Counts distinct sources rather than sounds, so two names sharing one source would fail
        // here.
        Assert.Equal(GameScene.soundNames.Length, scene.audioManager.sounds.Select(s => s.source).Distinct().Count());
        Assert.All(scene.audioManager.sounds, s => Assert.Same(s.clip, s.source.clip));
        Assert.True(scene.audioManager.audioMixerSound.GetFloat("Sound", out float sound) && sound == -10f);
        Assert.True(scene.audioManager.audioMixerSound.GetFloat("Music", out float music) && music == -20f);
        Assert.True(Source("music").isPlaying);
        Assert.Equal("Music", Source("music").outputAudioMixerGroup.name);

        // Each switch should start its own track and stop the previous one; pause then unpause
        // should stop and resume the credits track without bringing back the menu.
        scene.audioManager.menuSound();
        Assert.True(Source("menu").isPlaying);
        Assert.False(Source("music").isPlaying);
        scene.audioManager.creditsSound();
        Assert.True(Source("credits").isPlaying);
        Assert.False(Source("menu").isPlaying);
        scene.audioManager.PauseGame();
        Assert.False(Source("credits").isPlaying);
        scene.audioManager.UnPauseGame();
        Assert.True(Source("credits").isPlaying);
        Assert.False(Source("menu").isPlaying);
        scene.audioManager.startGame();
        Assert.True(Source("music").isPlaying && Source("Forrest").isPlaying);
        scene.audioManager.Stop("Forrest");
        Assert.False(Source("Forrest").isPlaying);
    }

    [Fact]
    public void ASoundThatIsNotThereWarnsAndChangesNothing()
    {
        Engine.RunFrame();
        // A snapshot of every source's playing state, compared after the bad calls to show that
        // nothing started or stopped.
        bool[] before = scene.audioManager.sounds.Select(s => s.source.isPlaying).ToArray();

        // The source is called "music" and only its mixer group is "Music", so Play("Music") must
        // miss: sound lookup is expected to be case-sensitive.
        string printed = Printed(() => { scene.audioManager.Play("Music"); scene.audioManager.Stop("nothing"); });

        Assert.Contains("Sound:Music not found!", printed);
        Assert.Contains("Sound:nothing not found!", printed);
        Assert.Equal(before, scene.audioManager.sounds.Select(s => s.source.isPlaying));
    }

    [Fact]
    public void RandomBackgroundPaintsTheWallsShowsOneParticleChildAndTheCameraEasesTowardIt()
    {
        Engine.RunFrame();
        scene.backgroundManager.randomBackground();

        Color wall = scene.backgroundManager.wallTop.color;
        Assert.All(new[] { scene.backgroundManager.wallBottom, scene.backgroundManager.wallLeft, scene.backgroundManager.wallRight }, w => Assert.Equal(wall, w.color));
        // With every channel at most 0.1 the walls must come out near black, whatever hue was
        // drawn.
        Assert.True(wall.r <= 0.1f && wall.g <= 0.1f && wall.b <= 0.1f);
        GameObject[] shown = scene.Children(scene.backgroundManager.BackgrpundParticels).Where(p => p.activeSelf).ToArray();
        Assert.Single(shown);
        // The particle system sits on the first child of the shown object, not on the object
        // itself.
        float alpha = shown[0].transform.GetChild(0).GetComponent<ParticleSystem>().main.startColor.a;
        Assert.InRange(alpha, 0.13f, 0.16f);

        // White is forced first, so the check after one second shows the camera actually moved
        // toward the darker colour.
        scene.camera.backgroundColor = Color.white;
        scene.RunSeconds(1f);
        Assert.True(scene.camera.backgroundColor.r < 0.5f);
    }
}
