using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads a scene and plays it from the commands typed on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Set before the scene loads, so the load's own log reaches the console too.
        Engine.log = Console.Out;
        Escenas.Registrar();
        // The first argument picks the scene slot, 0 when absent. A non-number throws.
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        // One frame runs before any command is read.
        Engine.Frame();
        string linea;
        while (!Engine.quit && (linea = Console.ReadLine()) != null)
        {
            Ejecutar(linea.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    static void Ejecutar(string[] p)
    {
        if (p.Length == 0 || p[0].StartsWith("#"))
        {
            return;
        }
        float valor = 0;
        // Only a last word after the command can be the number, read with a dot decimal point
        // whatever the culture.
        bool numero = p.Length > 1 && float.TryParse(p[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out valor);
        // An object's name may hold spaces ("Main Camera"): it is all the words up to the method.
        int fin = p[0] == "click" ? p.Length - (p.Length > 3 && numero ? 2 : 1) : p.Length;
        string nombre = string.Join(" ", p.Skip(1).Take(fin - 1));
        GameObject objeto = GameObject.Find(nombre);
        // IsDefined refuses a number that TryParse accepts but that names no key.
        if (p[0] == "key" && p.Length == 2 && Enum.TryParse(p[1], out KeyCode tecla) && Enum.IsDefined(tecla))
        {
            Engine.PressKey(tecla);
            Engine.Frame();
        }
        else if (p[0] == "axis" && p.Length == 3 && numero)
        {
            Engine.SetAxis(p[1], valor);
        }
        else if (p[0] == "wait" && p.Length == 2 && numero)
        {
            Engine.Run(valor);
        }
        else if ((p[0] == "click" || p[0] == "show") && fin > 1 && objeto == null)
        {
            // This check runs before the click and show branches, so those always have an object.
            Console.WriteLine("unknown object: " + nombre);
        }
        else if (p[0] == "click" && fin > 1)
        {
            // The argument is the number after the method, cut to an int (2.7 gives 2), or null
            // without one.
            if (!objeto.SendMessage(p[fin], fin < p.Length - 1 ? (int)valor : null))
            {
                Console.WriteLine($"unknown method: {nombre} {p[fin]}");
            }
        }
        else if (p[0] == "show" && fin > 1)
        {
            Mostrar(objeto);
        }
        else if (p[0] == "quit" && p.Length == 1)
        {
            Engine.quit = true;
        }
        else
        {
            Console.WriteLine("unknown command: " + string.Join(" ", p));
        }
    }

    /// <summary>
    /// Position, yaw and active state, then each component's public fields and properties and its
    /// [SerializeField] fields, declared on its own class.
    /// </summary>
    static void Mostrar(GameObject objeto)
    {
        Transform t = objeto.transform;
        Console.WriteLine($"{objeto.name} at {t.position} yaw {Texto(t.eulerAngles.y)} active {(objeto.activeInHierarchy ? "on" : "off")}");
        foreach (Component c in objeto.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Members inherited from a base class are not shown.
            BindingFlags propios = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var campos = c.GetType().GetFields(propios).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))).Select(f => f.Name + " = " + Texto(f.GetValue(c)));
            var propiedades = c.GetType().GetProperties(propios).Where(pr => pr.GetMethod?.IsPublic == true && pr.GetIndexParameters().Length == 0).Select(pr => pr.Name + " = " + Texto(pr.GetValue(c)));
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(", ", campos.Concat(propiedades))}");
        }
    }

    static string Texto(object valor)
    {
        // Engine objects are checked first so that a destroyed one prints null through the
        // overloaded ==.
        if (valor is UnityEngine.Object u)
        {
            return u == null ? "null" : u.name;
        }
        if (valor is LayerMask mascara)
        {
            return mascara.value.ToString();
        }
        // Strings are enumerable too, but they must print whole.
        if (valor is IEnumerable lista && !(valor is string))
        {
            return "[" + string.Join(", ", lista.Cast<object>().Select(Texto)) + "]";
        }
        // Floats keep at most two decimals: 1/3 prints 0.33.
        return valor == null ? "null" : valor is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : Convert.ToString(valor, CultureInfo.InvariantCulture);
    }
}
