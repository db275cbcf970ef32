/*
 * Puts the player through scene 3, which the constructor loads before each test, at fixed spots
 * along z: 18 by the box Cajon, 23.7 by the ball, 39.5 at the climbable, 53.7 near another object.
 * Tests set the player there with Llevar, press keys with Tecla and hold axes with Engine.SetAxis
 * or Andar, then read the Jugador position, its Rigidbody velocity and the PlayerController state.
 */
using UnityEngine;
using Xunit;
using Estados = PlayerController.EstadosJugador;

/// <summary>
/// The player: walking, running and sneaking, dragging, carrying, climbing, and the camera.
/// </summary>
public class JugadorTests : Juego
{
    public JugadorTests()
    {
        Cargar(3);
    }

    private static Rigidbody Cuerpo => De<Rigidbody>("Jugador");

    [Fact]
    public void AxesWalkRelativeToTheCameraTurnThePlayerCapTheSpeedAndStopOnRelease()
    {
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1);
        // Precision 0 rounds both sides to whole units, so any z from 3.5 to under 4.5 passes,
        // while the speed must hold at 6 to three decimals.
        Assert.Equal(4.2f, Posicion("Jugador").z, 0);
        Assert.Equal(6, Cuerpo.velocity.magnitude, 3);

        Engine.SetAxis("Vertical", 0);
        Engine.Frame();
        // Letting go of the axis must stop the body within one frame, to exactly zero.
        Assert.Equal(0, Cuerpo.velocity.magnitude);

        // Euler(0, 90, 0) turns forward (0, 0, 1) into (1, 0, 0), so the same Vertical push now
        // moves the player along x and turns it to face yaw 90.
        Objeto("Main Camera").transform.rotation = Quaternion.Euler(0, 90, 0);
        Andar("Vertical", 1, 1);
        Assert.Equal(4.2f, Posicion("Jugador").x, 0);
        Assert.Equal(90, Objeto("Jugador").transform.eulerAngles.y, 0);
    }

    [Fact]
    public void RunGoesFasterWithItsSoundAndSigiloSneaksSlowerUntilReleased()
    {
        Engine.SetAxis("Vertical", 1);
        Engine.SetAxis("Run", 1);
        Engine.Run(2);
        Assert.Equal(Estados.Corriendo, Estado);
        // Running holds 12, twice the walking 6, and sneaking below holds 3, half of it.
        Assert.Equal(12, Cuerpo.velocity.magnitude, 3);
        Visto("Jugador plays correr");

        Engine.SetAxis("Run", 0);
        Engine.SetAxis("Sigilo", 1);
        Engine.Run(1);
        Assert.Equal(Estados.Sigilo, Estado);
        Assert.Equal(3, Cuerpo.velocity.magnitude, 3);
        Visto("Jugador plays agacharse");

        Engine.SetAxis("Sigilo", 0);
        Engine.Run(1);
        Assert.Equal(Estados.Andando, Estado);
        Assert.Equal(6, Cuerpo.velocity.magnitude, 3);
    }

    [Fact]
    public void InTheGrabAreaThePromptShowsAndEDragsTheBoxAlongItsAxisOnly()
    {
        Llevar(0, 0, 18);
        Assert.True(Objeto("AvisoArrastrar").activeSelf);

        Tecla(KeyCode.E);
        Assert.Equal(Estados.Arrastrando, Estado);
        Andar("Vertical", 1, 0.5f);
        // Vertical input against a box that moves along x leaves z at 18 to three decimals, while
        // Horizontal input moves player and box together.
        Assert.Equal(18, Posicion("Jugador").z, 3);
        Andar("Horizontal", 1, 1);
        Assert.Equal(Posicion("Jugador").x, Posicion("Cajon").x, 3);
        Assert.True(Posicion("Cajon").x > 3);

        Tecla(KeyCode.E);
        Assert.Equal(Estados.Andando, Estado);
        // After the second E the box has no parent transform, so moving the player no longer
        // carries it.
        Assert.Null(Objeto("Cajon").transform.parent);
    }

    [Fact]
    public void ADragAxisOfXZLeavesMovementFree()
    {
        De<ArrastrableObject>("Cajon").ejeMovible = ArrastrableObject.Eje.XZ;
        Llevar(0, 0, 18);
        Tecla(KeyCode.E);

        Andar("Vertical", -1, 0.5f);

        Assert.True(Posicion("Jugador").z < 17);
        // With the XZ axis, backward input moves the player more than a unit in half a second and
        // turns it to face 180.
        Assert.Equal(180, Objeto("Jugador").transform.eulerAngles.y, 0);
    }

    [Fact]
    public void EPicksTheBallIntoTheHandsSlowsThePlayerAndDropsIt()
    {
        Llevar(0, 0, 23.7f);
        Tecla(KeyCode.E);
        Rigidbody pelota = De<Rigidbody>("Pelota");
        // Being kinematic keeps Physics.Step from moving the ball by its velocity, and the Manos
        // parent makes it follow the hands.
        Assert.True(pelota.isKinematic);
        Assert.Equal(Objeto("Manos").transform, pelota.transform.parent);
        Assert.Equal(Estados.Cargado, Estado);

        Engine.SetAxis("Vertical", 1);
        Engine.Run(1);
        // Vector3 == allows 1e-5, so the ball must sit on the hands after a second of walking,
        // while carrying holds the speed at 3.
        Assert.Equal(Posicion("Manos"), Posicion("Pelota"));
        Assert.Equal(3, Cuerpo.velocity.magnitude, 3);
        Engine.SetAxis("Vertical", 0);

        Tecla(KeyCode.E);
        Assert.False(pelota.isKinematic);
        Assert.Null(pelota.transform.parent);
        Assert.Equal(Estados.Andando, Estado);
    }

    [Fact]
    public void LeavingThePickAreaWhileCarryingKeepsTheThingToDrop()
    {
        Llevar(0, 0, 23.7f);
        Tecla(KeyCode.E);

        // The ball is moved out of the pick area before E, so dropping must use the object held,
        // not one found in the area.
        Objeto("Pelota").transform.position = new Vector3(0, 1, 30);
        Engine.Frame();
        Tecla(KeyCode.E);

        Assert.Null(Objeto("Pelota").transform.parent);
        Assert.Equal(Estados.Andando, Estado);
    }

    [Fact]
    public void AnotherThingComingNearWhileCarryingIsNotTheOneDropped()
    {
        Llevar(0, 0, 23.7f);
        Tecla(KeyCode.E);
        Llevar(0, 0, 53.7f);
        Tecla(KeyCode.E);

        Assert.Null(Objeto("Pelota").transform.parent);
        Assert.False(De<Rigidbody>("Pelota").isKinematic);
    }

    [Fact]
    public void SigiloDoesNotEndCarryingOrDragging()
    {
        Llevar(0, 0, 23.7f);
        Tecla(KeyCode.E);
        Andar("Sigilo", 1, 0.2f);
        Assert.Equal(Estados.Cargado, Estado);

        Tecla(KeyCode.E);
        Llevar(0, 0, 18);
        Tecla(KeyCode.E);
        Andar("Sigilo", 1, 0.2f);
        Assert.Equal(Estados.Arrastrando, Estado);
    }

    [Fact]
    public void SpaceInTheClimbableLiftsThePlayerToItsTargetThenWalkingAgain()
    {
        Llevar(0, 0, 39.5f);
        Tecla(KeyCode.Space);
        Assert.Equal(Estados.Escalando, Estado);

        Engine.Run(2);

        Assert.Equal(Posicion("Cima"), Posicion("Jugador"));
        Assert.Equal(Estados.Andando, Estado);
        // The Rigidbody is no longer kinematic after the climb, so physics moves the player again.
        Assert.False(Cuerpo.isKinematic);
    }

    [Fact]
    public void NoClimbingWhileDragging()
    {
        Llevar(0, 0, 18);
        Tecla(KeyCode.E);
        Llevar(0, 0, 39.5f);

        Tecla(KeyCode.Space);
        Engine.Run(2);

        Assert.Equal(Estados.Arrastrando, Estado);
        // Space is ignored while dragging: the state holds and the player stays at height 0.
        Assert.Equal(0, Posicion("Jugador").y);
    }

    [Fact]
    public void TheCameraKeepsItsOffsetFromThePlayer()
    {
        Llevar(3, 2, 7);

        // Player at (3, 2, 7) gives the camera (3, 5, 2), an offset of (0, 3, -5) reached within
        // the one frame Llevar runs.
        Assert.Equal(new Vector3(3, 5, 2), Posicion("Main Camera"));
    }
}
