using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a reset engine with the example's scenes, and keeps what the game logs.
/// </summary>
public abstract class Juego
{
    private readonly StringWriter log = new StringWriter();

    protected Juego()
    {
        Engine.Reset();
        Engine.log = log;
        Escenas.Registrar();
    }

    protected static void Cargar(int escena)
    {
        SceneManager.LoadScene(escena);
        Engine.Frame();
    }

    protected static GameObject Objeto(string nombre) => GameObject.Find(nombre);

    protected static T De<T>(string objeto) => Objeto(objeto).GetComponent<T>();

    protected static Vector3 Posicion(string objeto) => Objeto(objeto).transform.position;

    /// <summary>
    /// Sets the player down at that place and runs a frame there.
    /// </summary>
    protected static void Llevar(float x, float y, float z)
    {
        Objeto("Jugador").transform.position = new Vector3(x, y, z);
        Engine.Frame();
    }

    protected static void Tecla(KeyCode tecla)
    {
        Engine.PressKey(tecla);
        Engine.Frame();
    }

    /// <summary>
    /// Holds an axis for that many seconds, then lets it go.
    /// </summary>
    protected static void Andar(string eje, float valor, float segundos)
    {
        Engine.SetAxis(eje, valor);
        Engine.Run(segundos);
        Engine.SetAxis(eje, 0);
        Engine.Frame();
    }

    protected static PlayerController.EstadosJugador Estado => De<PlayerController>("Jugador").estado;

    /// <summary>
    /// How many log lines end with that text.
    /// </summary>
    protected int Veces(string texto) => Regex.Matches(log.ToString(), "] " + Regex.Escape(texto) + "\r?$", RegexOptions.Multiline).Count;

    protected void Visto(string texto) => Assert.True(Veces(texto) > 0, $"no log line '{texto}' in:\n{log}");
}
