/*
 * Enemy tests that reload scene 3 and advance Engine time to check the Oso's patrol, its sight of
 * the player, the catch and death sequence, the reset afterwards and its reaction to noises raised
 * through Eventos.instance. They sample positions, the Caminar and Alerta animator parameters, the
 * enemy's estados and the Musica clip name at chosen times. The time values used mark windows in
 * which the scene's timers fire. The last test builds a bare scene 9 holding only an Eventos
 * object.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The oso: patrol, sight and the death that follows, the restart, and noises.
/// </summary>
public class OsoTests : Juego
{
    public OsoTests()
    {
        Cargar(3);
    }

    /// <summary>
    /// Looked up on each access, so every assertion reads the current component.
    /// </summary>
    private static EnemigoBase Oso => De<EnemigoBase>("Oso");

    private static Animator AnimOso => De<Animator>("Oso");

    [Fact]
    public void TheOsoWalksItsRouteWaitsAtEachCheckpointAndLoops()
    {
        // By 2.1 s Caminar is 0.4 and x is below 40. By 9.6 s the Oso waits at (25,0,0) with
        // Caminar 0. By 19.2 s it is back at (40,0,0) and Quieto, which closes the loop.
        Engine.Run(2.1f);
        Assert.Equal(0.4f, AnimOso.GetFloat("Caminar"));
        Assert.True(Posicion("Oso").x < 40);

        Engine.Run(7.5f);
        Assert.Equal(new Vector3(25, 0, 0), Posicion("Oso"));
        Assert.Equal(0, AnimOso.GetFloat("Caminar"));

        Engine.Run(9.6f);
        Assert.Equal(new Vector3(40, 0, 0), Posicion("Oso"));
        Assert.Equal(EnemigoBase.EstadosEnemigo.Quieto, Oso.estados);
    }

    [Fact]
    public void ARouteChangeOnTheWayStartsTheNewRouteAtItsFirstCheckpoint()
    {
        Engine.Run(3);
        // The route changes 3 s in, mid-walk; after 21.5 s more the Oso stands at (40,0,20).
        Eventos.instance.SiguienteRuta();
        Engine.Run(21.5f);

        Assert.Equal(new Vector3(40, 0, 20), Posicion("Oso"));
    }

    [Fact]
    public void SeenThePlayerIsCaughtFrozenTurnedToTheOsoWhichAlertsThenChasesAndTheDeathScreenFollows()
    {
        // At (30,0,0) the player is in view. By 3.3 s the caught music has played, the player is
        // Quieto and Alerta is set.
        Llevar(30, 0, 0);
        Engine.Run(3.3f);
        Visto("Musica plays osoTePilla");
        Assert.Equal(PlayerController.EstadosJugador.Quieto, Estado);
        Assert.True(AnimOso.GetBool("Alerta"));

        // By 4.1 s Alerta has cleared, Caminar is 1 and the player faces yaw 90, but the death
        // animation comes only after 3 s more.
        Engine.Run(0.8f);
        Assert.False(AnimOso.GetBool("Alerta"));
        Assert.Equal(1, AnimOso.GetFloat("Caminar"));
        Assert.Equal(90, Objeto("Jugador").transform.eulerAngles.y, 0);
        Assert.Equal(0, Veces("Muerte anim Muerta"));

        Engine.Run(3);
        Visto("Muerte anim Muerta");
    }

    [Theory]
    [InlineData(18, 0, 0)]
    [InlineData(33, 0, -7)]
    [InlineData(30, 2, 0)]
    public void BehindTheWallOutsideTheConeOrClimbedAboveThePlayerIsNotSeen(float x, float y, float z)
    {
        // Each row is one hidden spot: x 18, the point (33,0,-7) and height y 2; ten seconds pass
        // with no catch.
        Llevar(x, y, z);

        Engine.Run(10);

        Assert.Equal(0, Veces("Musica plays osoTePilla"));
        Assert.NotEqual(PlayerController.EstadosJugador.Quieto, Estado);
    }

    [Fact]
    public void TheDeathScreenResetsPlayerAndOsoToTheirCheckpointsAndTheMusicLoops()
    {
        Llevar(30, 0, 0);
        Engine.Run(6);

        // 6 s covers the catch, and 4.1 s more reaches the reset, which returns both actors and
        // the music to their starting state.
        Engine.Run(4.1f);

        Assert.Equal(new Vector3(0, 0, 0), Posicion("Jugador"));
        Assert.Equal(new Vector3(40, 0, 0), Posicion("Oso"));
        Assert.Equal(PlayerController.EstadosJugador.Andando, Estado);
        Assert.Equal(Target.EstadosTarget.Tranquilo, De<Target>("Jugador").estados);
        Assert.Equal("loop", De<AudioSource>("Musica").clip.name);
    }

    [Fact]
    public void AResetWhileTheOsoWaitsOrGoesToANoiseLeavesItFreeToWalkAndToHear()
    {
        Llevar(0, 0, 4.5f);
        Tecla(KeyCode.E);
        // The first lamp moves the route on before the reset; z above 0 after 1 s shows the Oso
        // walks again.
        GameManager.instance.ResetearPartida();
        Engine.Run(1);
        Assert.True(Posicion("Oso").z > 0);

        Eventos.instance.HacerRuido(Objeto("Tambores").transform, false);
        Engine.Run(1);
        // This reset comes while the Oso heads to the drums. The box noise after it raises
        // osoAlerta a second time, so the reset cleared the target.
        GameManager.instance.ResetearPartida();
        Eventos.instance.HacerRuido(Objeto("Caja").transform, false);
        Assert.Equal(2, Veces("Musica plays osoAlerta"));
    }

    [Fact]
    public void HittingTheDrumsSoundsAlertsTheOsoWhichGoesToTheNoiseAndTheMusicComesBack()
    {
        Llevar(0, 0, 34.2f);
        Visto("Tambores plays tambores");
        Visto("Musica plays osoAlerta");
        Assert.True(AnimOso.GetBool("Alerta"));

        Engine.Run(0.8f);
        // At 0.8 s a speed of 5 and Caminando show the alert is over and the Oso is walking to the
        // noise.
        Assert.Equal(5, De<UnityEngine.AI.NavMeshAgent>("Oso").speed);
        Assert.Equal(EnemigoBase.EstadosEnemigo.Caminando, Oso.estados);

        Llevar(0, 0, 0);
        Engine.Run(3.3f);
        Assert.Equal("loop", De<AudioSource>("Musica").clip.name);
    }

    [Theory]
    [InlineData(35, -5, 1)]
    [InlineData(0, 0, 0)]
    public void ARunningPlayerIsHeardOnlyWithinOido(float x, float z, int alertas)
    {
        // Each row sets Run and Horizontal -1 for two frames: from (35,0,-5) Alerta is set once,
        // and from the origin not at all.
        Llevar(x, 0, z);
        Engine.SetAxis("Horizontal", -1);
        Engine.SetAxis("Run", 1);

        Engine.Frame();
        Engine.Frame();

        Assert.Equal(alertas, Veces("Oso anim Alerta = true"));
    }

    [Fact]
    public void ANearNoiseIsIgnoredWhileTheOsoHasATarget()
    {
        Eventos.instance.HacerRuido(Objeto("Tambores").transform, false);
        // The drums give the Oso a target first, so the box noise adds no second osoAlerta.
        Eventos.instance.HacerRuido(Objeto("Caja").transform, false);

        Assert.Equal(1, Veces("Musica plays osoAlerta"));
    }

    [Fact]
    public void BeingCaughtCancelsTheAlertsReturnToTheLoop()
    {
        Eventos.instance.HacerRuido(Objeto("Tambores").transform, false);
        // A catch right after the drums alert means that 4.5 s on the loop has still played only
        // once and the clip remains osoTePilla.
        Eventos.instance.MatarJugador(Objeto("Oso").transform);

        Engine.Run(4.5f);

        Assert.Equal(1, Veces("Musica plays loop"));
        Assert.Equal("osoTePilla", De<AudioSource>("Musica").clip.name);
    }

    [Fact]
    public void MatarJugadorWithNoListenerDoesNothing()
    {
        // Scene 9 is registered as a factory that builds only an Eventos object, so
        // MatarJugador(null) runs with no other objects in the scene.
        Engine.scenes[9] = () => new GameObject("Eventos").AddComponent<Eventos>();
        Cargar(9);

        Eventos.instance.MatarJugador(null);
        Engine.Run(8);

        Assert.Equal(0, Veces("Musica plays osoTePilla"));
        Assert.Equal(0, Veces("Muerte anim Muerta"));
    }
}
