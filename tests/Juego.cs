using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a reset engine with the example's scenes, and keeps what the game logs.
/// </summary>
public abstract class Juego
{
    protected readonly StringWriter log = new StringWriter();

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

    protected static T De<T>(string objeto) => GameObject.Find(objeto).GetComponent<T>();

    protected static Vector3 Posicion(string objeto) => GameObject.Find(objeto).transform.position;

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
}
