using UnityEngine;
using Xunit;

public class ArrastrarTests : Juego
{
    [Fact]
    public void AgarrarHangsTheBoxFromThePlayerAndGivesItsAxis()
    {
        Cargar(3);
        GameObject jugador = GameObject.Find("Jugador");

        Vector3 eje = De<ArrastrableObject>("Cajon").Agarrar(jugador);

        Assert.Equal(jugador.transform, GameObject.Find("Cajon").transform.parent);
        Assert.Equal(new Vector3(1, 0, 0), eje);
    }
}
