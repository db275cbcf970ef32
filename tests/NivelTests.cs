/*
 * Level tests that load scene 3, then drive it by placing the player with Llevar, pressing keys
 * with Tecla and stepping time on Engine. They check lights, animator flags, which objects are
 * active, and the log entries that Veces counts and Visto looks for. Route progress is read
 * through Ruta, which several interactions raise or lower. xUnit builds a new instance for every
 * test, so the constructor reloads the scene before each one.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using Xunit;

/// <summary>
/// The things of the level: lamps, the box, the ball triggers, cutscenes, the train, the final music,
/// the ending, the pause, the cubes and the mask.
/// </summary>
public class NivelTests : Juego
{
    public NivelTests()
    {
        // Runs once per test, because xUnit creates a fresh class instance for every test method.
        Cargar(3);
    }

    /// <summary>
    /// An expression-bodied property, so each assertion reads the Oso's current route index rather
    /// than a cached one.
    /// </summary>
    private static int Ruta => De<EnemigoBase>("Oso").rutaActual;

    [Fact]
    public void EInALampsTriggerLightsItOnceWithItsSoundAndTheFirstLampMovesTheOsoOn()
    {
        Light luz = Objeto("Lampara").GetComponentInChildren<Light>();
        Llevar(0, 0, 4.5f);
        Tecla(KeyCode.E);
        // The second E checks the once-only rule: the switch sound count stays at 1 and Ruta stays
        // at 1 instead of reaching 2.
        Tecla(KeyCode.E);

        Assert.True(luz.enabled);
        Assert.Equal(1, Veces("Lampara plays once interruptor"));
        Assert.Equal(1, Ruta);

        // Lighting the second lamp at z 9.5 leaves Ruta at 1, so only the first lamp advances the
        // route.
        Llevar(0, 0, 9.5f);
        Tecla(KeyCode.E);
        Assert.True(Objeto("LamparaSencilla").GetComponentInChildren<Light>().enabled);
        Assert.Equal(1, Ruta);
    }

    [Fact]
    public void LeavingALampsTriggerStopsE()
    {
        Llevar(0, 0, 9.5f);
        // Returning to the origin leaves the trigger before E is pressed, so the press must leave
        // the light off.
        Llevar(0, 0, 0);
        Tecla(KeyCode.E);

        Assert.False(Objeto("LamparaSencilla").GetComponentInChildren<Light>().enabled);
    }

    [Fact]
    public void EAtTheSurpriseBoxAnimatesItPlaysTensionAndMakesANearNoise()
    {
        Llevar(0, 0, 14.5f);
        Tecla(KeyCode.E);
        Llevar(0, 0, 0);

        Visto("CajaAnim anim Sorpresa");
        Visto("Caja plays once sorpresa");
        Visto("Musica plays once tension");
        Assert.True(De<Animator>("Oso").GetBool("Alerta"));
        // Veces sees two starts of the loop by 10.5 s and three by 11.1 s, which pins the next
        // return to the loop inside that 0.6 s window.
        Engine.Run(10.5f);
        Assert.Equal(2, Veces("Musica plays loop"));
        Engine.Run(0.6f);
        Assert.Equal(3, Veces("Musica plays loop"));
    }

    [Fact]
    public void TheBallIntoTriggerPelotaRingsMovesTheRouteOnAndMakesANoiseAndIntoTriggerPelotaDosMovesItBack()
    {
        // The ball is moved directly and one Engine.Frame lets the trigger callbacks run; x 3 and
        // x -3 at z 30 select the two triggers.
        Objeto("Pelota").transform.position = new Vector3(3, 0, 30);
        Engine.Frame();
        Visto("TriggerPelota plays once campana");
        Assert.Equal(1, Ruta);
        Assert.True(De<Animator>("Oso").GetBool("Alerta"));

        Objeto("Pelota").transform.position = new Vector3(-3, 0, 30);
        Engine.Frame();
        // The second trigger takes Ruta from 1 back to 0.
        Assert.Equal(0, Ruta);
    }

    [Fact]
    public void TheStatueStartsACutsceneOnceAndItsEndGivesTheFreeLookBack()
    {
        CinemachineVirtualCamera camara = De<CinemachineVirtualCamera>("Cinematica1");
        Llevar(0, 0, 44.2f);
        Assert.False(De<CinemachineFreeLook>("CamaraLibre").enabled);
        Assert.True(camara.enabled);
        Assert.Equal(Objeto("Estatua").transform, camara.LookAt);
        Visto("Musica plays cinematica1");
        Visto("Cinematica1 anim Cinematica");

        // Stepping out to z 40 and back to 44.2 must not restart the cutscene, which the count of
        // 1 below confirms.
        Llevar(0, 0, 40);
        Llevar(0, 0, 44.2f);
        // After 3 s the free look is enabled again and the music is the loop. The virtual camera
        // compares equal to null, which under Unity's overloaded == means it was destroyed.
        Engine.Run(3);

        Assert.Equal(1, Veces("Musica plays cinematica1"));
        Assert.True(De<CinemachineFreeLook>("CamaraLibre").enabled);
        Assert.Equal("loop", De<AudioSource>("Musica").clip.name);
        Assert.True(camara == null);
    }

    [Fact]
    public void PulpoPlaysItsCutsceneTheFirstTimeOnly()
    {
        // Enter at z 49, step back to 46.5, then re-enter: cinematica2 still plays only once, and
        // the log shows the Pulpo BoxCollider destroyed.
        Llevar(0, 0, 49);
        Llevar(0, 0, 46.5f);
        Llevar(0, 0, 49);

        Assert.Equal(1, Veces("Musica plays cinematica2"));
        Visto("Pulpo BoxCollider destroyed");
    }

    [Fact]
    public void TheKeyInTheHoleArmsTheButtonWhichRunsTheTrainRemovesTheBarrierAndStartsTheCutscene()
    {
        // Pressing E at z 53.7 and then walking to (3,0,56) arms the button: BotonVisual becomes
        // active and Llave is deactivated.
        Llevar(0, 0, 53.7f);
        Tecla(KeyCode.E);
        Llevar(3, 0, 56);
        Assert.True(Objeto("BotonVisual").activeSelf);
        Assert.False(Objeto("Llave").activeSelf);

        Llevar(0, 0, 59.5f);
        Tecla(KeyCode.E);
        Assert.True(De<Animator>("Tren").GetBool("Activo"));
        Assert.False(Objeto("Barrera").activeSelf);
        Assert.Equal(1, Ruta);
        Visto("Musica plays cinematica3");

        // At 0.5 s the train sound has played and the train is still active; by 5 s in total it
        // has been deactivated.
        Engine.Run(0.5f);
        Visto("Tren plays once tren");
        Assert.True(Objeto("Tren").activeSelf);
        Engine.Run(4.5f);
        Assert.False(Objeto("Tren").activeSelf);
    }

    [Fact]
    public void TheButtonDoesNothingBeforeItIsArmed()
    {
        // This is the same press as the armed test but without the key step, so the Activo flag
        // and the barrier keep their loaded state.
        Llevar(0, 0, 59.5f);
        Tecla(KeyCode.E);

        Assert.False(De<Animator>("Tren").GetBool("Activo"));
        Assert.True(Objeto("Barrera").activeSelf);
    }

    [Fact]
    public void EnteringMusicaFinalPlaysTheBitsOnce()
    {
        Llevar(0, 0, 64.5f);
        // Leaving and re-entering the trigger checks that the bits cue plays only once.
        Llevar(0, 0, 60);
        Llevar(0, 0, 64.5f);

        Assert.Equal(1, Veces("Musica plays bits"));
    }

    [Fact]
    public void TheExitFreezesThePlayerFadesAndGoesBackToTheMenu()
    {
        Llevar(0, 0, 69.5f);
        Assert.Equal(PlayerController.EstadosJugador.Quieto, Estado);
        Visto("FundidoFinal anim Muerta");

        // Scene 0 has not loaded at 1.2 s but has at 1.4 s, so the return to the menu fires inside
        // that window.
        Engine.Run(1.2f);
        Assert.Equal(0, Veces("scene 0"));
        Engine.Run(0.2f);
        Visto("scene 0");
    }

    [Fact]
    public void EscapePausesAndGivesTimeAndCursorBackAndSalirQuits()
    {
        // Escape toggles: the first press shows the panel, sets timeScale to 0 and frees the
        // cursor, and the second press reverses all three, ending with the cursor Locked.
        Tecla(KeyCode.Escape);
        Assert.True(Objeto("PanelPausa").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        Tecla(KeyCode.Escape);
        Assert.False(Objeto("PanelPausa").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Unity's SendMessage calls Salir by name on the Pausa object's components; the result
        // shows up as Engine.quit.
        Objeto("Pausa").SendMessage("Salir");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ResetearFromThePauseGoesThroughTheDeathFlow()
    {
        // The player moves first, so the final position check shows a real return to the origin
        // after the 7.1 s death flow.
        Andar("Vertical", 1, 1);
        Tecla(KeyCode.Escape);

        Objeto("Pausa").SendMessage("Resetear");
        Engine.Run(7.1f);

        Visto("Musica plays osoTePilla");
        Visto("Muerte anim Muerta");
        Assert.Equal(new Vector3(0, 0, 0), Posicion("Jugador"));
    }

    [Fact]
    public void EachCubeGetsItsOwnMaterialWithAColourFromTheList()
    {
        Color[] colores = { new Color(1, 0, 0), new Color(0, 1, 0), Color.blue };
        // Reading Renderer.material gives each renderer its own instance. So three distinct
        // materials are expected, each with a listed colour, while sharedMaterial keeps its
        // default colour.
        Renderer[] cubos = GameObject.FindGameObjectsWithTag("CubosDeColores").Select(c => c.GetComponent<Renderer>()).ToArray();

        Assert.Equal(3, cubos.Select(c => c.material).Distinct().Count());
        Assert.All(cubos, c => Assert.Contains(c.material.GetColor("_Color"), colores));
        Assert.Equal(default, cubos[0].sharedMaterial.GetColor("_Color"));
    }

    [Fact]
    public void TheMaskDrawsWithTheStencilTestNotEqualAndLeavesItsBaseMaterialAlone()
    {
        CutuotMask mascara = De<CutuotMask>("Mascara");

        // materialForRendering is the material the mask draws with; its _StencilComp must equal
        // NotEqual cast to int, while the base material still reads 0.
        Assert.Equal((int)UnityEngine.Rendering.CompareFunction.NotEqual, mascara.materialForRendering.GetInt("_StencilComp"));
        Assert.Equal(0, mascara.material.GetInt("_StencilComp"));
    }

    [Fact]
    public void DirFromAngleTurnsZeroToZAndNinetyToXAndALocalAngleAddsTheYaw()
    {
        FieldOfView vista = De<FieldOfView>("Oso");

        // With true the angle is used as given: 0 gives +Z and 90 gives +X.
        Assert.Equal(new Vector3(0, 0, 1), vista.DirFromAngle(0, true));
        Assert.Equal(new Vector3(1, 0, 0), vista.DirFromAngle(90, true));
        vista.transform.rotation = Quaternion.Euler(0, 90, 0);
        // With false the yaw is added: 90 + 90 = 180 degrees, which points along -Z.
        Assert.Equal(new Vector3(0, 0, -1), vista.DirFromAngle(90, false));
    }
}
