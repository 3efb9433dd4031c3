/*
 * Checks two lobby pieces after Play.ToLobby. The first is the Music singleton: it stays silent
 * while GameData.yinyue and yinxiao are off, and once they are 1 it plays the named clip and
 * spreads sounds over the AudioSources on music.ss's object. The second is the mask Animator's
 * state after repeated open and close presses, followed by a hit strategy being set and an
 * instantiated paditx copy being gone between 0.9 and 1.1 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void MusicAndSoundsPlayByNameThroughFifteenSourcesAndStaySilentWhileSwitchedOff()
    {
        Play.ToLobby();
        Music music = Music.Instance();
        AudioSource[] sources = music.ss.gameObject.components.OfType<AudioSource>().ToArray();

        music.playMusic("sd_fh");
        music.playSound("Audio_Jump");
        Assert.False(music.MusicSource.isPlaying);
        Assert.DoesNotContain(sources, s => s.isPlaying);

        GameData.yinyue = GameData.yinxiao = 1;
        music.playMusic("sd_fh");
        Assert.Same(music.sd_fh, music.MusicSource.clip);
        Assert.True(music.MusicSource.isPlaying);
        music.PauseMusic();
        Assert.False(music.MusicSource.isPlaying);
        // Sixteen calls are made but fifteen sources are expected to play that clip, so the count
        // tops out at fifteen.
        for (int i = 0; i < 16; i++) music.playSound("Audio_Jump");
        Assert.Equal(15, sources.Count(s => s.isPlaying && s.clip == music.Audio_Jump));
    }

    [Fact]
    public void SmallPartsTriggerTheMaskAnimationsStrategyAndSelfDestroy()
    {
        Play.ToLobby();
        Animator mask = Host.Find("MaskAnimation").GetComponent<Animator>();
        // Maps the current state's full-path hash back to one of three names under "Base Layer.",
        // or null when none matches.
        string State() => new[] { "open", "closetoopen", "close" }.FirstOrDefault(s =>
            mask.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer." + s));
        Host.Press<EffectBase>(e => e.open());
        Assert.Equal("open", State());
        Host.Press<EffectBase>(e => e.open());
        Assert.Equal("closetoopen", State());
        Host.Press<EffectBase>(e => e.close());
        Assert.Equal("close", State());

        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        Assert.IsType<Hit_1>(Host.Live<RoleHit>().Strategy(0));
        GameObject padi = Object.Instantiate(MyPlayer.myPlayer.paditx);
        Host.Seconds(0.9f);
        // Relies on Unity's Object equality, where a destroyed object compares equal to null.
        Assert.True(padi != null);
        Host.Seconds(0.2f);
        Assert.True(padi == null);
        Assert.Empty(StandIn.Errors);
    }
}
