using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds scene 0 through the example's code and steps the stand-in's loop.</summary>
public abstract class Zaklad
{
    protected Scena s;

    protected Zaklad()
    {
        Array.Clear(Input.held);
        Input.keys.Clear();
        Input.mousePosition = default;
        Nacti("");
    }

    protected void Nacti(string phpLink)
    {
        Scena.Nacti(phpLink);
        s = Scena.aktualni;
    }

    protected static void Krok(float seconds) => EngineLoop.Run(seconds);

    protected static void Kroky(int n)
    {
        for (int i = 0; i < n; i++) EngineLoop.Step();
    }

    /// <summary>Releases the left button for one step: the valve toggles.</summary>
    protected static void Klik()
    {
        Input.released[0] = true;
        EngineLoop.Step();
    }

    /// <summary>Starts training mode, then opens the water.</summary>
    protected void VodaVTreninku()
    {
        s.sut.startTrenink();
        EngineLoop.Step();
        Klik();
    }

    /// <summary>Puts a jet's ray 2 units in front of the target, pointing along +z at it.</summary>
    protected static void Mir(Transform smer, GameObject cil)
    {
        smer.position = cil.transform.position - new Vector3(0f, 0f, 2f);
        smer.localEulerAngles = default;
    }

    protected static string Vystup(Action akce)
    {
        var puvodni = Console.Out;
        var vystup = new StringWriter();
        Console.SetOut(vystup);
        try { akce(); } finally { Console.SetOut(puvodni); }
        return vystup.ToString();
    }

    protected static int VolnyPort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
