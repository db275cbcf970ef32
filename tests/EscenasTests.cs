/*
 * Drives each scene through the Juego helpers: Cargar loads a scene by index and runs one frame,
 * Engine.Run advances time, and results are read from the engine log, where Visto needs at least
 * one line ending in a text and Veces counts them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Menu, loading screen, intro video and the managers that live across scene loads.
/// </summary>
public class EscenasTests : Juego
{
    [Fact]
    public void MenuPlaysItsMusicFreesTheCursorAndStartGoesThroughTheFadeToTheLoadingScene()
    {
        Cargar(0);
        Visto("Menu plays loopMenu");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        Objeto("Menu").SendMessage("StartButton");
        Engine.Run(1.1f);

        Visto("Menu plays tambores");
        Visto("Fundido anim Fade");
        Visto("scene 1");
    }

    [Fact]
    public void LoadingBarFillsAtItsSpeedThenLoadsTheVideo()
    {
        Cargar(1);
        Engine.Run(1);
        // Precision 1 rounds both sides to one decimal, so a bar near half full after one second
        // passes; scene 2 must come after this check but within 2.1 seconds.
        Assert.Equal(0.5f, De<Image>("Barra").fillAmount, 1);
        Assert.Equal(0, Veces("scene 2"));

        Engine.Run(1.1f);
        Visto("scene 2");
    }

    [Fact]
    public void VideoLocksTheCursorAndLoadsTheLevelAfterTheClip()
    {
        Cargar(2);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // The level must load after 2.9 seconds and by 3.1, which pins the clip's end between
        // them.
        Engine.Run(2.9f);
        Assert.Equal(0, Veces("scene 3"));

        Engine.Run(0.2f);
        Visto("scene 3");
    }

    [Fact]
    public void AudioAndGameManagersOutliveASceneLoadAndASecondCopyRemovesItself()
    {
        Cargar(3);
        AudioManager audio = AudioManager.instance;
        GameManager juego = GameManager.instance;

        Cargar(3);

        Assert.Same(audio, AudioManager.instance);
        Assert.Same(juego, GameManager.instance);
        // Assert.Same checks only the references; the engine's == also treats a destroyed object
        // as null, so this checks the kept managers were not the copies destroyed.
        Assert.True(audio != null && juego != null);
        Visto("Musica destroyed");
        Visto("GameManager destroyed");
    }
}
