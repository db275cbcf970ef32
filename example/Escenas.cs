using System;
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds the game's four scenes in code, as the Unity player loads them from its scene files.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Slot numbers are the scene indexes SceneManager.LoadScene takes. Carga's nextscene of 2
    /// points at the Video slot here.
    /// </summary>
    public static void Registrar()
    {
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Carga;
        Engine.scenes[2] = Video;
        Engine.scenes[3] = Nivel;
    }

    static void Menu()
    {
        GameObject menu = Objeto("Menu");
        GameObject fundido = Objeto("Fundido");
        Animator fade = fundido.AddComponent<Animator>();
        // A Fade trigger sends CambiarEscena, with 1 as its argument, to this object one game
        // second later. That is why CambiadorEscena sits on Fundido, next to the animator.
        fade.AddEvent("Fade", 1, "CambiarEscena", 1);
        fundido.AddComponent<CambiadorEscena>();
        menu.AddComponent<AudioSource>();
        Poner<MenuManager>(menu, "animFade", fade, "loopMenu", Clip("loopMenu"), "tambores", Clip("tambores"));
    }

    static void Carga()
    {
        Image barra = Objeto("Barra").AddComponent<Image>();
        Poner<ControladorCarga>(Objeto("Carga"), "barraCarga", barra, "speed", 0.5f, "nextscene", 2);
    }

    static void Video()
    {
        Poner<VideoController>(Objeto("Video"), "video", new VideoClip { name = "intro", length = 3 });
    }

    static void Nivel()
    {
        Objeto("Eventos").AddComponent<Eventos>();
        GameObject muerte = Objeto("Muerte");
        // CheckPointOso is at x 40, where the bear starts.
        Poner<GameManager>(Objeto("GameManager"), "animMuerte", muerte.AddComponent<RevivirJugador>(), "checkPoint", Objeto("CheckPoint").transform, "checkPointOso", Objeto("CheckPointOso", 40).transform);
        // Resetear goes to Muerte three seconds after Muerta is set, so RevivirJugador has to stay
        // on this object.
        muerte.AddComponent<Animator>().AddEvent("Muerta", 3, "Resetear");
        Objeto("Mascara", padre: muerte).AddComponent<CutuotMask>();
        GameObject musica = Objeto("Musica");
        musica.AddComponent<AudioSource>();
        Poner<AudioManager>(musica, "loop", Clip("loop"), "osoTePilla", Clip("osoTePilla"), "osoAlerta", Clip("osoAlerta"), "bits", Clip("bits"), "tension", Clip("tension"));

        GameObject jugador = Objeto("Jugador", tag: "Player");
        // Layer 8 is the layer FieldOfView's ly_target mask (1 << 8 = 256) looks for.
        jugador.layer = 8;
        Colisionador(jugador, false, 1, 2, 1);
        jugador.AddComponent<Rigidbody>();
        jugador.AddComponent<Animator>();
        jugador.AddComponent<AudioSource>();
        Poner<AudiosJugador>(jugador, "agacharse", Clip("agacharse"), "caminar", Clip("caminar"), "correr", Clip("correr"), "arrastrar", Clip("arrastrar"));
        Poner<PlayerController>(jugador, "velocidadMaxima", 6f, "multiplicadorCorrer", 2f, "divisorVelocidad", 0.5f, "aceleracion", 500, "suavizadoRotacion", 0.1f);
        Poner<PickUpObject>(jugador, "manos", Objeto("Manos", 0, 1, 1, jugador).transform);
        jugador.AddComponent<Target>();
        Colisionador(Objeto("AreaInteraccion", 0, 0, 0.5f, jugador, "AreaInteraccion"), true, 2, 2, 2);

        // Starts at (0, 3, -5), the same offsets CameraController gets as zDelay and yDelay.
        GameObject camara = Objeto("Main Camera", 0, 3, -5, tag: "MainCamera");
        camara.AddComponent<Camera>();
        Poner<CameraController>(camara, "zDelay", -5f, "yDelay", 3f);
        CinemachineFreeLook libre = Objeto("CamaraLibre").AddComponent<CinemachineFreeLook>();
        CinemachineVirtualCamera[] camaras = new CinemachineVirtualCamera[3];
        Animator[] animaciones = new Animator[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject cinematica = Objeto("Cinematica" + (i + 1));
            camaras[i] = cinematica.AddComponent<CinemachineVirtualCamera>();
            animaciones[i] = cinematica.AddComponent<Animator>();
            // Each cinematic's event calls FinalizarCinematica on its own object, where
            // TerminarCinematica sits. camaras[i] and animaciones[i] belong to that same object.
            animaciones[i].AddEvent("Cinematica", 3, "FinalizarCinematica");
            Poner<TerminarCinematica>(cinematica, "cam3dPerson", libre);
        }
        Poner<ControladorCamara>(Objeto("Camaras"), "cam3dPerson", libre, "vCamCinematica", camaras, "anim", animaciones);
        Animator fundidoFinal = Objeto("FundidoFinal").AddComponent<Animator>();
        GameObject pausa = Objeto("Pausa");
        Poner<ControladorPausa>(pausa, "panel", Objeto("PanelPausa", padre: pausa));

        PonerLampara("Lampara", 5, true);
        PonerLampara("LamparaSencilla", 10, false);
        GameObject caja = Objeto("Caja", 0, 0, 15, tag: "Trampa");
        Colisionador(caja, true, 2, 2, 2);
        caja.AddComponent<AudioSource>();
        Poner<CajaSorpresa>(caja, "clip", Clip("sorpresa"));
        Objeto("CajaAnim", padre: caja).AddComponent<Animator>();
        GameObject cajon = Objeto("Cajon", 0, 0, 20);
        Colisionador(cajon);
        // The grab area is a 3 by 3 trigger around a 1 by 1 box, so it reaches past the box on
        // every side.
        Colisionador(Objeto("AreaAgarre", padre: cajon, tag: "AreaAgarre"), true, 3, 2, 3);
        Poner<ArrastrableObject>(cajon, "ejeMovible", ArrastrableObject.Eje.X, "canvas", Objeto("AvisoArrastrar", padre: cajon));
        GameObject pelota = Objeto("Pelota", 0, 0, 25, tag: "Pelota");
        Colisionador(pelota, false, 0.5f, 0.5f, 0.5f);
        pelota.AddComponent<Rigidbody>();
        pelota.AddComponent<PIckeableObject>();
        GameObject triggerPelota = Objeto("TriggerPelota", 3, 0, 30);
        Colisionador(triggerPelota, true, 2, 2, 2);
        triggerPelota.AddComponent<AudioSource>();
        Poner<TriggerPelota>(triggerPelota, "clip", Clip("campana"));
        GameObject triggerPelotaDos = Objeto("TriggerPelotaDos", -3, 0, 30);
        Colisionador(triggerPelotaDos, true, 2, 2, 2);
        triggerPelotaDos.AddComponent<TriggerPelotaDos>();
        GameObject tambores = Objeto("Tambores", 0, 0, 35);
        Colisionador(tambores);
        tambores.AddComponent<AudioSource>();
        Poner<HacerRuido>(tambores, "tambores", Clip("tambores"));
        GameObject escalable = Objeto("Escalable", 0, 0, 40);
        Colisionador(escalable, true, 2, 2, 2);
        Poner<EscalableObject>(escalable, "target", Objeto("Cima", 0, 2, 41).transform, "velocidadEscalar", 3f);
        GameObject estatua = Objeto("Estatua", 0, 0, 45);
        Colisionador(estatua, false, 1, 2, 1);
        Poner<ActivarCinematica>(estatua, "lookAt", estatua.transform, "audio", Clip("cinematica1"));
        GameObject pulpo = Objeto("Pulpo", 0, 0, 50);
        Colisionador(pulpo, true, 2, 2, 2);
        Poner<ActivarCinematicaPulpo>(pulpo, "target", pulpo.transform, "clip", Clip("cinematica2"));

        GameObject boton = Objeto("Boton", 0, 0, 60);
        GameObject botonVisual = Objeto("BotonVisual", padre: boton);
        // Hidden from the start. BotonController on the key is given this child.
        botonVisual.SetActive(false);
        GameObject llave = Objeto("Llave", 0, 0, 55);
        Colisionador(llave, false, 0.5f, 0.5f, 0.5f);
        llave.AddComponent<Rigidbody>();
        llave.AddComponent<PIckeableObject>();
        Poner<BotonController>(llave, "boton", botonVisual);
        Colisionador(Objeto("Hueco", 3, 0, 57, tag: "Boton"), true, 1, 2, 1);
        GameObject barrera = Objeto("Barrera", 0, 0, 62);
        Colisionador(barrera, false, 4, 2, 0.5f);
        GameObject tren = Objeto("Tren", 6, 0, 62);
        Animator animTren = tren.AddComponent<Animator>();
        // Both events go to Tren, so MusicaTren and BarreraController must be on it. ActivarAudio
        // comes 0.5 s after Activo, and QuitarBarrera comes 5 s after.
        animTren.AddEvent("Activo", 0.5f, "ActivarAudio");
        animTren.AddEvent("Activo", 5, "QuitarBarrera");
        tren.AddComponent<AudioSource>();
        Poner<MusicaTren>(tren, "clip", Clip("tren"));
        tren.AddComponent<BarreraController>();
        Colisionador(boton, true, 2, 2, 2);
        Poner<ActivarBoton>(boton, "animTren", animTren, "barrera", barrera, "target", tren.transform, "clip", Clip("cinematica3"));
        GameObject musicaFinal = Objeto("MusicaFinal", 0, 0, 65);
        Colisionador(musicaFinal, true, 2, 2, 2);
        musicaFinal.AddComponent<TiggerFinal>();
        GameObject salida = Objeto("Salida", 0, 0, 70);
        Colisionador(salida, true, 2, 2, 2);
        Poner<TerminadarJuego>(salida, "anim", fundidoFinal);

        // One material shared by the three cubes. A script reading Renderer.material gets that
        // cube's own copy, so only changes to sharedMaterial reach all three.
        Material material = new Material { name = "Cubo" };
        for (int i = 1; i <= 3; i++)
        {
            // Cubes sit at x -5 and z 5, 10 and 15.
            Objeto("Cubo" + i, -5, 0, 5 * i, tag: "CubosDeColores").AddComponent<Renderer>().sharedMaterial = material;
        }
        Poner<CubosDeColores>(Objeto("Cubos"), "colores", new[] { new Color(1, 0, 0), new Color(0, 1, 0), Color.blue });

        GameObject oso = Objeto("Oso", 40);
        oso.AddComponent<Animator>();
        oso.AddComponent<NavMeshAgent>();
        RutasScript[] rutas = new RutasScript[4];
        for (int i = 0; i < 4; i++)
        {
            // Route i lies at z 20·i (0, 20, 40, 60). Route 0 runs from x 40 to 25 and waits 2 s
            // at each point; the others run to x 30 and wait 1 s.
            float z = 20 * i, espera = i == 0 ? 2 : 1;
            rutas[i] = Poner<RutasScript>(Objeto("Ruta" + i), "ruta", new[] { Punto(i, 0, 40, z, espera), Punto(i, 1, i == 0 ? 25 : 30, z, espera) });
        }
        Poner<EnemigoBase>(oso, "oido", 10f, "velocidadCaminar", 2f, "velocidadCorrer", 5f, "rutas", rutas);
        // visibleTarget starts as an empty list, not null.
        Poner<FieldOfView>(oso, "viewRadius", 8f, "viewAngle", 90f, "ly_target", (LayerMask)(1 << 8), "ly_Obstaculo", (LayerMask)(1 << 9), "visibleTarget", new List<Transform>());
        GameObject muro = Objeto("Muro", 20, 1, 0);
        // Layer 9 matches ly_Obstaculo (1 << 9 = 512).
        muro.layer = 9;
        Colisionador(muro, false, 1, 3, 6);
    }

    /// <summary>
    /// A lamp with its light and its tagged trigger; with siguienteRuta off it is the lamp without a
    /// route change.
    /// </summary>
    static void PonerLampara(string nombre, float z, bool siguienteRuta)
    {
        GameObject lampara = Objeto(nombre, 0, 0, z);
        lampara.AddComponent<AudioSource>();
        Objeto("Luz", padre: lampara).AddComponent<Light>();
        // The trigger is a child tagged Lampara; the lamp itself gets no collider.
        BoxCollider area = Colisionador(Objeto("AreaLampara", padre: lampara, tag: "Lampara"), true, 2, 2, 2);
        Poner<Lampara>(lampara, "trigger", area, "siguienteRuta", siguienteRuta, "clip", Clip("interruptor"));
    }

    static Ruta Punto(int ruta, int indice, float x, float z, float espera)
    {
        return new Ruta { checkPoint = Objeto($"Ruta{ruta}_{indice}", x, 0, z).transform, tiempoEspera = espera };
    }

    /// <summary>
    /// A new object; with a parent, the position is taken from the parent's.
    /// </summary>
    static GameObject Objeto(string nombre, float x = 0, float y = 0, float z = 0, GameObject padre = null, string tag = "Untagged")
    {
        // Objects not given a tag keep Untagged.
        GameObject objeto = new GameObject(nombre) { tag = tag };
        Vector3 posicion = new Vector3(x, y, z);
        // With a parent, x, y and z are an offset added to the parent's position in world axes;
        // the parent's rotation is not applied.
        if (padre != null)
        {
            // The parent is set first, so the world position written below is turned into a local
            // one against it.
            objeto.transform.parent = padre.transform;
            posicion += padre.transform.position;
        }
        objeto.transform.position = posicion;
        return objeto;
    }

    static BoxCollider Colisionador(GameObject objeto, bool trigger = false, float x = 1, float y = 1, float z = 1)
    {
        BoxCollider caja = objeto.AddComponent<BoxCollider>();
        caja.isTrigger = trigger;
        caja.size = new Vector3(x, y, z);
        return caja;
    }

    /// <summary>
    /// A clip that holds only a name.
    /// </summary>
    static AudioClip Clip(string nombre) => new AudioClip { name = nombre };

    /// <summary>
    /// Adds a script and sets its fields by name, as scene data does: public and [SerializeField]
    /// fields only, any other is refused.
    /// </summary>
    static T Poner<T>(GameObject objeto, params object[] campos) where T : Component, new()
    {
        T componente = objeto.AddComponent<T>();
        // campos is read as name, value pairs. An odd count throws IndexOutOfRangeException at the
        // last name.
        for (int i = 0; i < campos.Length; i += 2)
        {
            // A private field declared on a base class of T is not found, so it is refused.
            FieldInfo campo = typeof(T).GetField((string)campos[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (campo == null || !(campo.IsPublic || campo.IsDefined(typeof(SerializeField))))
            {
                throw new InvalidOperationException($"{typeof(T).Name}.{campos[i]} is not a serialized field");
            }
            // A value the field's type cannot take makes SetValue throw.
            campo.SetValue(componente, campos[i + 1]);
        }
        return componente;
    }
}
